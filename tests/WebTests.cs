using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class WebTests : GameTest
{
    // A server on a free local port: answer gets each request with its body and gives the reply
    // (null: a 500).
    static HttpListener Serve(Func<HttpListenerRequest, string, string> answer, out string url)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                var context = server.GetContext();
                string reply = answer(context.Request, new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.StatusCode = reply == null ? 500 : 200;
                using (var writer = new StreamWriter(context.Response.OutputStream))
                {
                    writer.Write(reply ?? "error");
                }
            }
        });
        return server;
    }

    [Fact]
    public void MainScenePostsTheRegistrationToTheServerSettingAndKeepsTheUser()
    {
        string json = null, type = null;
        using (Serve((request, body) => { type = request.ContentType; json = body; return "ok"; }, out string url))
        {
            Application.LoadLevel("MainScene");
            Host.Frame();
            Find<PushNotificationController>("PushNotification").serverUrl = url + "subscribe";
            Host.Frame();
            var deadline = DateTime.Now.AddSeconds(5);
            while (!PlayerPrefs.HasKey("PushUser") && DateTime.Now < deadline)
            {
                Host.Frame();
            }
        }
        string user = PlayerPrefs.GetString("PushUser");
        Assert.Equal("{ \"user\":\"" + user + "\", \"type\":\"android\", \"token\":\"" + GCM.GetRegistrationId() + "\" }", json);
        Assert.Equal("application/json", type);
        Host.PersistentDataPath = Host.PersistentDataPath;
        Assert.Equal(user, PlayerPrefs.GetString("PushUser"));
    }

    [Fact]
    public void SubSceneBackButtonLoadsMainScene()
    {
        Start("SubScene");
        Host.Tap(new Vector2(100, Screen.height - 100));
        Host.Frame();
        Assert.Equal("MainScene", Application.loadedLevelName);
    }

    [Fact]
    public void SendWebResponseHandsTheBodyToResponseAndTheErrorOnAFailure()
    {
        string header = null;
        var bodies = new List<string>();
        SemaphoreSlim answered = new SemaphoreSlim(0), raised = new SemaphoreSlim(0);
        using (Serve((request, body) => { header = request.Headers["X-Game"]; answered.Release(); return request.Url.AbsolutePath == "/ok" ? "hello" : null; }, out string url))
        {
            var web = new WebHelper();
            web.Response += (response, text) => { bodies.Add((int)response.StatusCode + " " + text); raised.Release(); };
            web.SendWebResponse(url + "fail", new WebHeaderCollection());
            Assert.True(answered.Wait(5000) && raised.Wait(5000));
            web.SendWebResponse(url + "ok", new WebHeaderCollection { { "X-Game", "horror" } });
            Assert.True(raised.Wait(5000));
        }
        Assert.Equal(new[] { "500 The remote server returned an error: (500) Internal Server Error.", "200 hello" }, bodies);
        Assert.Equal("horror", header);
    }

    [Theory]
    [InlineData("Facebook", "http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3a%2f%2fwww.horrorgame.example%2f&picture=http%3a%2f%2fwww.horrorgame.example%2fimages%2flogo.jpg&name=App+name&caption=Test+caption&redirect_uri=http%3a%2f%2fwww.horrorgame.example%2fredirect.html")]
    [InlineData("Twitter", "http://twitter.com/intent/tweet?text=Test+text&url=http%3a%2f%2fbit.ly%2fWJ34Qc&lang=en&original_referer=http%3a%2f%2fwww.horrorgame.example%2fredirect.html")]
    [InlineData("Email", "mailto:?to=&subject=Slender%20saga&body=Test%20body")]
    public void ShareButtonsOpenTheirEscapedLink(string button, string link)
    {
        Start("menu");
        Click("MainWindow/Share");
        Click("Share/" + button);
        Assert.Contains("OpenURL: " + link, Output.ToString().Split(Environment.NewLine));
    }

    [Fact]
    public void SiteTriesTheNextPageOnlyWhenNoAppOpenedThePageAndStartsAgainOnTheNextClick()
    {
        Start("menu");
        Click("Share/Site");
        Host.Run(1);
        Click("Share/Site");
        // An app opens the page: the game is paused for two seconds.
        var realtime = typeof(Time).GetField("realD", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        realtime.SetValue(null, (double)realtime.GetValue(null) + 2);
        Host.Run(1);
        string[] pages = { "OpenURL: http://www.horrorgame.example/", "OpenURL: http://www.horrorgame.example/games.html" };
        Assert.Equal(pages.Append(pages[0]), Output.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL")));
    }
}

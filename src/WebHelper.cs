/*
 * Sends asynchronous HTTP requests whose result arrives through the Response event. Also builds
 * share links for Facebook, Twitter and email and opens them with Application.OpenURL. Response
 * handlers are called from the BeginGetResponse callback, not from the method that sent the
 * request.
 */
using System;
using System.Net;
using System.Text;
using UnityEngine;

/// <summary>
/// webResponse may be null when a request fails without a response; response then holds the error
/// text instead of a body.
/// </summary>
public delegate void Response(HttpWebResponse webResponse, string response);

public class WebHelper
{
    const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";

    public event Response Response;    

    /// <summary>
    /// No method is set, so the request uses the HttpWebRequest default, GET; the given collection
    /// replaces the request's headers.
    /// </summary>
    public void SendWebResponse(string uri, WebHeaderCollection headers)
    {
        var request = (HttpWebRequest)WebRequest.Create(uri);
        request.Headers = headers;                
        request.BeginGetResponse(
            req =>
            {
                // Any other exception, including one thrown by a handler, is caught and dropped
                // without raising Response.
                try
                {
                    // The using declarations dispose the response, stream and reader when the
                    // block ends, after handlers return, so handlers must read what they need from
                    // webResponse before returning.
                    using var webResponse = (HttpWebResponse)request.EndGetResponse(req);
                    using var responseStream = webResponse.GetResponseStream();
                    using var streamReader = new System.IO.StreamReader(responseStream);
                    var response = streamReader.ReadToEnd();
                    // Raised only when a handler is attached and the response body was read.
                    if (Response != null)
                    {
                        Response(webResponse, response);
                    }
                }
                catch (WebException e)
                {
                    // A failed request (network error, error status, timeout) raises Response too:
                    // with the error status's response, or null when none came, and the error's text.
                    using var errorResponse = e.Response as HttpWebResponse;
                    if (Response != null)
                    {
                        Response(errorResponse, e.Message);
                    }
                }
                catch (Exception)
                {
                }
            }, request);       
    }
    
    public static void ShareFacebook(string link = "", string pictureLink = "", string name = "", string caption = "", string description = "", string redirectUri = "")
    {
        var sb = new StringBuilder();
        sb.Append("http://www.facebook.com/dialog/feed?app_id=" + FacebookAppId);
        if (link != string.Empty)
            sb.Append("&link=" + WWW.EscapeURL(link));
        if (pictureLink != string.Empty)
            sb.Append("&picture=" + WWW.EscapeURL(pictureLink));
        if (name != string.Empty)
            sb.Append("&name=" + WWW.EscapeURL(name));
        if (caption != string.Empty)
            sb.Append("&caption=" + WWW.EscapeURL(caption));
        if (description != string.Empty)
            sb.Append("&description=" + WWW.EscapeURL(description));
        if (redirectUri != string.Empty)
            sb.Append("&redirect_uri=" + WWW.EscapeURL(redirectUri));
        Application.OpenURL(sb.ToString());
    }

    /// <summary>
    /// text is always added, even when empty. lang defaults to "en", so "&amp;lang=en" is present
    /// unless an empty string is passed. referer is sent as original_referer. The URL is logged
    /// before it is opened.
    /// </summary>
    public static void ShareTwitter(string text = "", string url = "", string related = "", string lang = "en", string referer = "")
    {
        var sb = new StringBuilder();
        sb.Append("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text));
        if (url != string.Empty)
            sb.Append("&url=" + WWW.EscapeURL(url));
        if (related != string.Empty)
            sb.Append("&related=" + WWW.EscapeURL(related));
        if (lang != string.Empty)
            sb.Append("&lang=" + WWW.EscapeURL(lang));
        if (referer != string.Empty)
            sb.Append("&original_referer=" + WWW.EscapeURL(referer));
        Debug.Log(sb.ToString());
        Application.OpenURL(sb.ToString());
    }

    public static void ShareEmail(string addres = "", string subject = "", string body = "")
    {
        var sb = new StringBuilder();
        // Opens the default mail client. The address is always included and escaped; the subject and
        // body are escaped with %20 for a space, as mail links read them.
        sb.Append("mailto:?to=" + WWW.EscapeURL(addres));
        if (subject != string.Empty)
            sb.Append("&subject=" + Uri.EscapeDataString(subject));
        if (body != string.Empty)
            sb.Append("&body=" + Uri.EscapeDataString(body));
        Debug.Log(sb.ToString());
        Application.OpenURL(sb.ToString());
    }
}

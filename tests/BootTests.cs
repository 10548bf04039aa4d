using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootGoesStraightOnToTheHeadphonesScreenForFourSecondsThenTheMenu()
    {
        tk2dSystem.CurrentPlatform = "";
        Start(null);
        Host.Frame();
        Assert.Equal("HeadphonesScene", Application.loadedLevelName);
        Assert.Equal("2x", tk2dSystem.CurrentPlatform);
        Assert.Equal("Loading", LanguageManager.GetText("_loading"));
        Host.Run(3.9f);
        Assert.Equal("HeadphonesScene", Application.loadedLevelName);
        Host.Run(0.1f);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void OnADeviceBootFetchesTheObbAndWaitsForTheLanguageFiles()
    {
        Host.Platform = RuntimePlatform.Android;
        Start(null);
        Host.Run(0.9f);
        Assert.Equal("Boot", Application.loadedLevelName);
        Assert.True(File.Exists(Path.Combine(Host.PersistentDataPath, "obb", "main.1.game.obb")));
        Host.Run(0.2f);
        Assert.Equal("HeadphonesScene", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1920, 1080, ScreenOrientation.LandscapeLeft, "4x")]
    [InlineData(720, 1280, ScreenOrientation.Portrait, "2x")]
    [InlineData(800, 480, ScreenOrientation.Unknown, "1x")]
    public void TheTk2dPlatformFollowsTheScreensShortSide(int width, int height, ScreenOrientation orientation, string platform)
    {
        Screen.SetResolution(width, height, true);
        Screen.orientation = orientation;
        tk2dSystem.CurrentPlatform = "";
        Start(null);
        Assert.Equal(platform, tk2dSystem.CurrentPlatform);
    }

    [Theory]
    [InlineData(SystemLanguage.French, "Chargement")]
    [InlineData(SystemLanguage.Spanish, "Cargando")]
    [InlineData(SystemLanguage.Japanese, "Loading")]
    public void TheLanguagePackFollowsTheSystemLanguage(SystemLanguage language, string loading)
    {
        // Another pack's texts stay behind, as a fallback to English must replace them.
        LanguageManager.LoadLanguageFile(Language.Russian);
        typeof(LanguageManager).GetProperty("PackLoaded").SetValue(null, false);
        Host.SystemLanguage = language;
        Start(null);
        Host.Frame();
        Assert.Equal(loading, LanguageManager.GetText("_loading"));
    }
}

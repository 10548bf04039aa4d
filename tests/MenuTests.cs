using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static readonly Vector3 Shown = new Vector3(0, 0, 100);

    static Vector3 At(string window)
    {
        return Find(window).transform.localPosition;
    }

    // A later launch over the same data: what the program saves as it ends is read back.
    static void Relaunch()
    {
        string data = Host.PersistentDataPath;
        PlayerPrefs.Save();
        Host.Reset();
        Unibiller.ResetForTest();
        typeof(PlayerInformation).GetField("_sharedInformation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Host.PersistentDataPath = data;
        Levels.Register();
        Start("menu");
    }

    [Fact]
    public void WindowsSlideBehindTheCurtainGoBackAndEscapeQuitsOnTheMainWindow()
    {
        PlayerPrefs.SetInt("Player_PlayerProgress", 1);
        Start("menu");
        var curtain = Find<tk2dSprite>("Curtain");
        Click("MainWindow/Play");
        Host.Run(0.3f);
        Assert.True(curtain.GetComponent<BoxCollider>().enabled);
        Assert.NotEqual(Shown, At("Levels"));
        Host.Run(0.8f);
        Assert.Equal(Shown, At("Levels"));
        Assert.NotEqual(Shown, At("MainWindow"));
        Assert.Equal(0, curtain.color.a);
        Assert.False(curtain.GetComponent<BoxCollider>().enabled);

        Click("Levels/Back");
        Host.Run(1.1f);
        Assert.Equal(Shown, At("MainWindow"));
        Click("MainWindow/Settings");
        Host.Run(1.1f);
        Host.PressKey(KeyCode.Escape);
        Host.Run(1.1f);
        Assert.Equal(Shown, At("MainWindow"));
        Assert.NotEqual(Shown, At("Settings"));
        Assert.False(Host.QuitRequested);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void StartingHintsAreCreditedOnlyAtTheFirstLaunch()
    {
        Start("menu");
        Assert.Equal(3, Unibiller.GetCurrencyBalance("Tip"));
        Relaunch();
        Assert.Equal(3, Unibiller.GetCurrencyBalance("Tip"));
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        PlayerPrefs.SetInt("Player_PlayerProgress", 1);
        PlayerPrefs.SetString("SaveGameLevel", Levels.Playable);
        Start("menu");
        Click("MainWindow/Continue");
        Assert.Equal("LevelLoader", Application.loadedLevelName);
        Assert.Equal(Levels.Playable, TemporaryInformation.SharedInformation.TargetLevelName);
        Assert.True(TemporaryInformation.SharedInformation.LoadSave);
    }

    [Theory]
    [InlineData(1, "")]
    [InlineData(0, Levels.Playable)]
    public void ContinueIsHiddenWithoutASaveOrProgress(int progress, string level)
    {
        PlayerPrefs.SetInt("Player_PlayerProgress", progress);
        PlayerPrefs.SetString("SaveGameLevel", level);
        Start("menu");
        Assert.False(Find("MainWindow/Continue").activeSelf);
    }

    [Fact]
    public void LevelsAboveTheProgressAreGreyedAndDead()
    {
        PlayerPrefs.SetInt("Player_PlayerProgress", 1);
        Start("menu");
        Click("MainWindow/Play");
        Assert.Equal(Color.grey, Find<tk2dSprite>("Levels/Item2").color);
        Assert.Equal(Color.white, Find<tk2dSprite>("Levels/Item1").color);
        Click("Levels/Item2");
        Assert.Equal("menu", Application.loadedLevelName);
        Click("Levels/Item1");
        Assert.Equal("LevelLoader", Application.loadedLevelName);
        Assert.Equal(Levels.Playable, TemporaryInformation.SharedInformation.TargetLevelName);
    }

    [Fact]
    public void PlayWithNoProgressShowsTheLocalizedLoaderThenLoadsTheComics()
    {
        LanguageManager.LoadLanguageFile(Language.German);
        Start("menu");
        Click("MainWindow/Play");
        Host.Frame();
        Assert.Equal("LevelLoader", Application.loadedLevelName);
        Assert.Equal("Laden.", Find<tk2dTextMesh>("LevelLoader/Label").text);
        Host.Frame();
        Assert.Equal("Comics0", Application.loadedLevelName);
    }

    [Fact]
    public void AdditiveLoadingKeepsTheCurrentLevel()
    {
        Start("menu");
        TemporaryInformation.SharedInformation.TargetLevelName = "Comics0";
        var loader = new GameObject("Additive").AddComponent<TargetSceneLoader>();
        loader.enabled = false;
        loader.StartLoadingAdditive();
        Host.Run(0.1f);
        Assert.NotNull(Find("MainWindow"));
        Assert.NotNull(Find("Comics"));
    }

    [Fact]
    public void ComicsPanelsFadeWithTextAndSoundAClickSkipsThenTheLevelLoads()
    {
        Start("Comics0");
        var sprite = Find<tk2dSprite>("Comics");
        Assert.Equal("comics_1", sprite.spriteName);
        Assert.Equal("The house stood empty for years.", Find<tk2dTextMesh>("Comics/Text").text);
        Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)), s => ((AudioSource)s).isPlaying && ((AudioSource)s).clip.name == "comics_1");
        Assert.True(sprite.color.a < 0.1f);
        Host.Run(0.8f);
        Assert.True(sprite.color.a > 0.9f);
        Host.Run(3.9f);
        Assert.Equal("comics_2", sprite.spriteName);
        Click("Comics");
        Host.Run(1.7f);
        Assert.Equal("comics_3", sprite.spriteName);
        Host.Run(4.7f);
        Assert.Equal(Levels.Playable, Application.loadedLevelName);
    }

    [Fact]
    public void SettingsAreSavedOnBackAndShownAtTheNextLaunch()
    {
        Start("menu");
        Click("MainWindow/Settings");
        Assert.False(Find("Settings/Controls/0/On").activeSelf);
        Click("Settings/Controls/0");
        Click("Settings/Sensitivity/2");
        Assert.True(Find("Settings/Controls/0/On").activeSelf);
        Assert.False(Find("Settings/Controls/1/On").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType", 1));
        Output.GetStringBuilder().Clear();
        Click("Settings/Restore");
        Assert.Contains("restore requested", Output.ToString());
        Click("Settings/Back");
        Relaunch();
        Assert.True(Find("Settings/Controls/0/On").activeSelf);
        Assert.False(Find("Settings/Controls/1/On").activeSelf);
        Assert.True(Find("Settings/Sensitivity/2/On").activeSelf);
    }

    [Fact]
    public void UnlockRequestsThePurchaseAndTheButtonHidesOnlyOnceItIsPaid()
    {
        Start("menu");
        var unlockButton = Find("MainWindow/Unlock");
        Assert.Equal("$1.99", Find<tk2dTextMesh>("Unlock/FullGame/Price").text);
        Click("MainWindow/Unlock");
        Host.Run(1.1f);
        Assert.Equal(Shown, At("Unlock"));
        Click("Unlock/FullGame");
        Assert.Contains("purchase of full_game requested", Output.ToString());
        Assert.False(UnlockController.CheckUnlock());
        Assert.True(unlockButton.activeSelf);
        Unibiller.RecordPurchaseForTest("full_game");
        Host.Run(1.1f);
        Assert.False(unlockButton.activeSelf);
        Assert.Equal(Shown, At("MainWindow"));
        Application.LoadLevel("menu");
        Host.Run(0.1f);
        Assert.False(Find("MainWindow/Unlock").activeSelf);
    }

    [Fact]
    public void NeverAskBoxTogglesShowSubscribe()
    {
        Start("menu");
        var window = Find<SubscribeAfterGameWindowControl>("Subscribe");
        Click("Subscribe/Box");
        Assert.True(window.Check.gameObject.activeSelf);
        Click("Subscribe/Box");
        Assert.False(window.Check.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ShowSubcribe"));
        Click("Subscribe/Box");
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSubcribe"));
    }

    [Theory]
    [InlineData("Subscribe/Later", "MainWindow")]
    [InlineData("Subscribe/Subscribe", "Share")]
    public void SubscribeWindowButtonsOpenTheirWindow(string button, string window)
    {
        Start("menu");
        // No menu button opens it: shown as the example's `send Subscribe ShowWindow` does.
        Find<Window>("MainWindow").CloseWindow();
        Find<Window>("Subscribe").ShowWindow();
        Host.Run(1.1f);
        Click(button);
        Host.Run(1.1f);
        Assert.Equal(Shown, At(window));
        Assert.NotEqual(Shown, At("Subscribe"));
    }
}

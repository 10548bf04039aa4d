using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    static FsmActions Level()
    {
        Unibiller.Initialise();
        Start("Level1");
        return Find<FsmActions>("LevelFSM");
    }

    static string Text(string path)
    {
        return Find<tk2dTextMesh>(path).text;
    }

    static string[] Rows(int count)
    {
        return Enumerable.Range(0, count).Select(i => Text("Journal/List/#" + i + "/Text")).ToArray();
    }

    [Fact]
    public void PickedKeysShowInTheBagAndAreNeverUsedBelowZero()
    {
        var fsm = Level();
        fsm.AddKey("CellarKey");
        fsm.AddKey("CellarKey");
        Click("HUD/Bag");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("key_cellar", Find<tk2dSprite>("Inventory/Cell0/Icon").spriteName);
        Assert.Equal("2", Text("Inventory/Cell0/Count"));
        Click("Inventory/Cell0");
        Assert.StartsWith("A heavy iron key", Text("Inventory/Description"));
        Assert.Equal("key_cellar", Find<tk2dSprite>("Inventory/Selected").spriteName);
        Click("HUD/Bag");
        Assert.Equal(1, Time.timeScale);
        fsm.UseKey("CellarKey");
        fsm.UseKey("AtticKey");
        Assert.Contains("Use CellarKey: True\nUse AtticKey: False", Output.ToString().Replace("\r", ""));
        Assert.Equal(0, PlayerInventory.Inventory.Items.Single(i => i.Name == "AtticKey").Count);
        Click("HUD/Bag");
        Assert.Equal("1", Text("Inventory/Cell0/Count"));
        Assert.Equal("", Text("Inventory/Cell1/Count"));
    }

    [Fact]
    public void BagFillsTheCellWhoseIndexMatches()
    {
        var fsm = Level();
        Find<InventoryItemView>("Inventory/Cell0").Index = 1;
        Find<InventoryItemView>("Inventory/Cell1").Index = 0;
        fsm.AddKey("AtticKey");
        Click("HUD/Bag");
        Assert.Equal("key_attic", Find<tk2dSprite>("Inventory/Cell0/Icon").spriteName);
        Assert.Equal("1", Text("Inventory/Cell0/Count"));
        Assert.Equal("", Text("Inventory/Cell1/Count"));
    }

    [Fact]
    public void JournalTabsListTheirIndexRangeWithLockedRowsHidden()
    {
        Level();
        Find<JournalManager>("Journal").UnlockItem("diary_3");
        Find<JournalManager>("Journal").UnlockItem("no_such_page");
        Click("HUD/Book");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "???", "???", "Day seven", "" }, Rows(4));
        Click("Journal/List/#2");
        Assert.StartsWith("I saw a tall figure", Text("Journal/Page/Container/Content"));
        Click("Journal/List/#0");
        Assert.Equal("", Text("Journal/Page/Container/Content"));
        Click("Journal/Blue");
        Assert.Equal(new[] { "???", "???", "" }, Rows(3));
        Click("HUD/Book");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Journal_diary_3"));
    }

    [Theory]
    [InlineData("DieScreen", "Restart", null)]
    [InlineData("PauseMenu", "Menu", "MainWindow/Continue")]
    public void SaveIsRestoredOnRestartAndContinue(string screen, string button, string back)
    {
        var fsm = Level();
        fsm.SetBool("FireOut");
        fsm.SetCheckpoint(2);
        fsm.SetProgress(1);
        FsmVariables.GlobalVariables.FindFsmBool("LightsOn").Value = true;
        Find<PlayMakerFSM>("LevelFSM").FsmVariables.FindFsmInt("Step").Value = 3;
        Find<FSMVariableSaver>("LevelFSM").BoolVariables = new[] { "Missing", "FireOut" };
        var player = Find("Player").transform;
        player.position = new Vector3(1.25f, 1, -3.5f);
        player.eulerAngles = new Vector3(0, 90, 0);
        Find<SaveManager>("SaveManager").Save();
        player.position = Vector3.zero;
        Find(screen).SendMessage("Show");
        Assert.Equal(0, Time.timeScale);
        Click(screen + "/" + button);
        Host.Run(1);
        if (back != null)
        {
            Click(back);
            Host.Run(1);
        }
        Assert.Equal("Level1", Application.loadedLevelName);
        player = Find("Player").transform;
        Assert.Equal(new Vector3(1.25f, 1, -3.5f), player.position);
        Assert.Equal(90, player.eulerAngles.y, 2);
        var variables = Find<PlayMakerFSM>("LevelFSM").FsmVariables;
        Assert.True(variables.FindFsmBool("FireOut").Value);
        Assert.Equal(3, variables.FindFsmInt("Step").Value);
        Assert.Equal(2, FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent").Value);
        Assert.True(FsmVariables.GlobalVariables.FindFsmBool("LightsOn").Value);
        Assert.Equal(1, Time.timeScale);
    }
}

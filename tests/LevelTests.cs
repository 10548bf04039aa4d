using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static void Level(int controlType)
    {
        PlayerPrefs.SetInt("ControlType", controlType);
        Unibiller.Initialise();
        Start("Level1");
    }

    static bool Playing(string clip)
    {
        return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Any(s => s.clip.name == clip && s.isPlaying);
    }

    static Vector3 At(string path)
    {
        return Find(path).transform.position;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void SelectorEnablesTheStoredControlType(int type)
    {
        Level(type);
        Assert.Equal(type == 0, Find<TapController>("Player").enabled);
        Assert.Equal(type == 1, Find<JoystickController>("Player").enabled);
        Find<ControllerModeSelector>("Player").ControlMode = (ControlMode)(1 - type);
        Assert.Equal(type == 1, Find<TapController>("Player").enabled);
        Assert.Equal(type == 0, Find<JoystickController>("Player").enabled);
    }

    [Fact]
    public void TapWalksToThePointWithStepsAndStopsAtZero()
    {
        Level(0);
        var tap = Find<TapController>("Player");
        var hand = Find<Animator>("Player/Hand");
        Host.Tap(new Vector2(640, 100));
        Host.Run(1);
        Assert.Equal(2, hand.GetFloat("speed"));
        Assert.True(At("Target").y < 1);
        Assert.True(Playing("step_right") && Playing("step_left"));
        Host.Run(1.5f);
        Assert.True(new Vector2(At("Player").x, At("Player").z - 4.08f).magnitude < 0.1f);
        Assert.Equal(0f, tap.timer);
        Assert.True(Playing("step_little"));
        Assert.Equal(1000, At("Target").y);
        Assert.Equal(1, hand.GetFloat("speed"));
    }

    [Fact]
    public void JoysticksMoveTheCharacterAndClampTheCameraPitch()
    {
        Level(1);
        var move = Find<tk2dUIItem>("HUD/Move");
        move.SimulatePress(new Vector2(172, 144));
        move.SimulateDrag(new Vector2(172, 244));
        Host.Run(1);
        move.SimulateRelease();
        Host.Run(0.5f);
        Assert.InRange(At("Player").z, 2.9f, 3.1f);
        var look = Find<tk2dUIItem>("HUD/Look");
        var camera = Find("Player/Camera").transform;
        foreach (int dy in new[] { -10, 10 })
        {
            look.SimulatePress(new Vector2(1108, 144));
            for (int i = 1; i <= 30; i++)
            {
                look.SimulateDrag(new Vector2(1108 + i, 144 + dy * i));
                Host.Frame();
            }
            look.SimulateRelease();
            Host.Frame();
            Assert.Equal(dy < 0 ? 15 : 355, camera.localEulerAngles.x, 1);
        }
        Assert.True(Find("Player").transform.eulerAngles.y > 1);
        Host.Run(1);
        Assert.True((camera.eulerAngles - Find("Player/Hand").transform.eulerAngles).magnitude < 0.1f);
    }

    [Fact]
    public void PauseStopsTimeUntilEveryPanelIsClosed()
    {
        Level(0);
        Click("HUD/Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, At("PauseMenu"));
        Click("HUD/Bag");
        Click("PauseMenu/Close");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100000, At("PauseMenu").x);
        Click("HUD/Bag");
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("PauseMenu")]
    [InlineData("DieScreen")]
    public void MenuButtonLeavesForTheMenuUnpaused(string screen)
    {
        Level(0);
        Click("HUD/Bag");
        Find(screen).SendMessage("Show");
        Assert.Equal(0, Time.timeScale);
        Click(screen + "/Menu");
        Host.Run(1);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, TimeExtension.PauseCount);
    }

    [Fact]
    public void ShieldSpendsOneTellsTheFsmsAndEndsAfterItsTime()
    {
        Unibiller.CreditBalance("Shield", 2);
        Level(0);
        Click("HUD/Shield");
        Click("HUD/Shield");
        Assert.Equal(1, Unibiller.GetCurrencyBalance("Shield"));
        Assert.Equal("1", Find<tk2dTextMesh>("HUD/Shield/Balance").text);
        Assert.Contains("FSM LevelFSM: StartDefence", Output.ToString());
        Assert.Contains("Flurry: Use shield", Output.ToString());
        Assert.True(Playing("shield"));
        Host.Run(299);
        Assert.DoesNotContain("CompleteDefence", Output.ToString());
        Host.Run(1);
        Assert.Contains("FSM LevelFSM: CompleteDefence", Output.ToString());
        Assert.False(Find<DefenceController>("DefenceController").DefenceActive);
    }

    [Fact]
    public void ShieldWithNoneLeftOpensTheShop()
    {
        Level(0);
        Click("HUD/Shield");
        Assert.Equal(Vector3.zero, At("Shop"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("StartDefence", Output.ToString());
    }

    [Fact]
    public void HintSpendsOneAndTheGuideWalksToTheDoor()
    {
        Unibiller.CreditBalance("Tip", 2);
        Level(0);
        Click("HUD/Tip");
        Click("HUD/Tip");
        Assert.Equal(1, Unibiller.GetCurrencyBalance("Tip"));
        Assert.Equal("1", Find<tk2dTextMesh>("HUD/Tip/Balance").text);
        Assert.Equal("Find the way through the door", Find<tk2dTextMesh>("HUD/Message").text);
        Assert.Equal(new Vector3(4, 1, 6), At("TipArrow"));
        Assert.Contains("FSM LevelFSM: TipShown", Output.ToString());
        Host.Run(1);
        Assert.InRange(Vector3.Distance(At("Guide"), At("Door")), 4, 5.5f);
        Host.Run(5);
        Assert.Equal(At("Door"), At("Guide"));
        Assert.Equal("", Find<tk2dTextMesh>("HUD/Message").text);
        var tips = Find<TipsController>("TipsController");
        tips.HideTip(Find("Player"));
        Assert.Equal(At("Door"), At("Guide"));
        tips.HideTip(Find("Door"));
        Assert.Equal(-1000, At("Guide").x);
        Assert.Null(tips.CurrentTarget);
    }

    [Fact]
    public void HintIsNotSpentWithoutATargetAndOpensTheShopWhenNoneLeft()
    {
        Level(0);
        Click("HUD/Tip");
        Assert.Equal(Vector3.zero, At("Shop"));
        Click("Shop/Close");
        Unibiller.CreditBalance("Tip", 1);
        Find<FsmActions>("LevelFSM").SetCheckpoint(2);
        Click("HUD/Tip");
        Host.Run(1);
        Assert.Equal(1, Unibiller.GetCurrencyBalance("Tip"));
        Assert.Equal(-1000, At("Guide").x);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ShopSellsShieldsAndHintsForGold()
    {
        Unibiller.CreditBalance("Gold", 150);
        Level(0);
        Click("Shop/Both");
        Assert.Equal("1", Find<tk2dTextMesh>("HUD/Shield/Balance").text);
        Assert.Equal("1", Find<tk2dTextMesh>("HUD/Tip/Balance").text);
        Click("Shop/Shield");
        Click("Shop/Tip");
        Assert.Equal(0, Unibiller.GetCurrencyBalance("Gold"));
        Assert.Equal("0", Find<tk2dTextMesh>("Shop/Gold").text);
        Assert.Equal("2", Find<tk2dTextMesh>("HUD/Shield/Balance").text);
        Assert.Equal("2", Find<tk2dTextMesh>("HUD/Tip/Balance").text);
    }

    [Fact]
    public void ShopShortOfGoldRefusesAndOpensTheGoldShop()
    {
        Unibiller.CreditBalance("Gold", 40);
        Level(0);
        Click("Shop/Shield");
        Assert.Equal(40, Unibiller.GetCurrencyBalance("Gold"));
        Assert.Equal(0, Unibiller.GetCurrencyBalance("Shield"));
        Assert.Equal(Vector3.zero, At("GoldShop"));
        Assert.Equal("$0.99", Find<tk2dTextMesh>("GoldShop/gold_100/Price").text);
    }

    [Fact]
    public void LampBlinksWithinItsRangeAndComesBack()
    {
        Level(0);
        var light = Find<Light>("Lamp");
        int blinks = 0;
        float last = 1;
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            Assert.InRange(light.intensity, 0.2f, 1.5f);
            blinks += last != 1 && light.intensity == 1 ? 1 : 0;
            last = light.intensity;
        }
        Assert.True(blinks > 0);
    }

    [Fact]
    public void EyeFireAndWraithlordFollowTheLevelsCalls()
    {
        Level(0);
        var eye = Find<EyeController>("HUD/Eye");
        eye.SetState(EyeState.Open);
        Assert.True(Find("HUD/Eye/Open").activeSelf && !Find("HUD/Eye/Closed").activeSelf);
        eye.SetState(EyeState.Closed);
        Assert.True(!Find("HUD/Eye/Open").activeSelf && Find("HUD/Eye/Closed").activeSelf);
        eye.SetState(EyeState.Hide);
        Assert.False(Find("HUD/Eye/Closed").activeSelf);
        Find<FsmActions>("LevelFSM").SetBool("FireOut");
        Assert.True(Find<ParticleSystem>("Fire").isPlaying);
        Host.Run(1);
        Assert.False(Find<ParticleSystem>("Fire").isPlaying);
        var wraithlord = Find<WraithlordAddRigidbody>("Wraithlord");
        wraithlord.AddRigidbody();
        Assert.True(Find("Wraithlord/Head").collider.enabled);
        wraithlord.RemoveRigidbody();
        Assert.True(Find("Wraithlord/Spine").rigidbody.isKinematic);
    }
}

// The levels the scripts name, built as their scene files would be: objects and inspector values only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BuildinApi;
using HutongGames.PlayMaker;
using Pathfinding;
using UnityEngine;

public static class Levels
{
    public const string Boot = "Boot";
    public const string Playable = "Level1";

    public static readonly List<string> Names = new List<string>();
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static void Register()
    {
        Names.Clear();
        // PlayMaker's globals belong to the project, not to a level.
        FsmVariables.GlobalVariables.IntVariables = new[] { new FsmInt("CheckpointCurrent") { Value = 1 } };
        FsmVariables.GlobalVariables.BoolVariables = new[] { new FsmBool("LightsOn") };

        Add(Boot, () => Obj("ObbDownloader", null).AddComponent<ObbDownloader>());
        Add("!FirstLoadScene", () =>
        {
            Obj("FirstLoader", null).AddComponent<FirstLoaderScript>();
            SoundManager();
        });
        Add("HeadphonesScene", () => Obj("Headphones", null).AddComponent<HeadphonesSceneScript>());
        Add("menu", Menu);
        Add("LevelLoader", () =>
        {
            var loader = Obj("LevelLoader", null).AddComponent<TargetSceneLoader>();
            loader.text = Text("Label", loader.transform, "");
        });
        Add("Comics0", Comics);
        Add(Playable, Level);
        Add("MainScene", () =>
            Obj("PushNotification", null).AddComponent<PushNotificationController>().serverUrl = "http://127.0.0.1:8000/subscribe");
        Add("SubScene", () => Obj("SubScene", null).AddComponent<SubScene>());
    }

    static void Add(string name, Action build)
    {
        Names.Add(name);
        Host.RegisterLevel(name, build);
    }

    public static void SoundManager()
    {
        var sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        string[] music = { "menu_1", "menu_2", "level_1", "level_2" };
        sound.Clips = music.Concat(new[] { "comics_1", "comics_2", "comics_3", "shield", "tip", "step_left", "step_right", "step_little" })
            .Select(Clip).ToArray();
        sound.Backgrounds = music.Select(m => new SoundManager.BackgroundSequence { ClipName = m, SequenceName = m.Split('_')[0] }).ToArray();
    }

    static void Menu()
    {
        var curtain = Sprite("Curtain", null, "black");
        curtain.color = new Color(0, 0, 0, 0);
        curtain.gameObject.AddComponent<BoxCollider>().enabled = false;

        // Made first, so that its Start initialises billing before the unlock window's item starts.
        var main = Window<MainWindowControl>("MainWindow", curtain, true);
        main.ContinueButton = Button("Continue", main.transform);
        main.PlayButton = Button("Play", main.transform);
        main.SettingsButton = Button("Settings", main.transform);
        main.UnlockButton = Button("Unlock", main.transform);
        main.SubscribeButton = Button("Subscribe", main.transform);
        main.ShareButton = Button("Share", main.transform);

        var levels = Window<SelectLevelStartWindow>("Levels", curtain, false);
        levels.BackButton = Button("Back", levels.transform);
        LevelItem(levels.transform, 0, "Comics0");
        LevelItem(levels.transform, 1, Playable);
        LevelItem(levels.transform, 2, Playable);

        var settings = Window<SettingsWindowControl>("Settings", curtain, false);
        settings.controls = Radio("Controls", settings.transform, out settings.controlsButton);
        settings.sensetiv = Radio("Sensitivity", settings.transform, out settings.sensetivButton);
        settings.back = Button("Back", settings.transform);
        settings.restoreButton = Button("Restore", settings.transform);

        var unlock = Window<UnlockShopWindow>("Unlock", curtain, false);
        unlock.BackButton = Button("Back", unlock.transform);
        var iap = Obj("FullGame", unlock.transform).AddComponent<IAPItem>();
        iap.ItemId = "full_game";
        iap.Button = iap.gameObject.AddComponent<tk2dUIItem>();
        iap.Price = Text("Price", iap.transform, "");

        var share = Window<ShareWindow>("Share", curtain, false);
        share.BackButton = Button("Back", share.transform);
        share.ShareFB = Button("Facebook", share.transform);
        share.ShareTwitter = Button("Twitter", share.transform);
        share.ShareEmail = Button("Email", share.transform);
        Button("Site", share.transform).gameObject.AddComponent<OpenPage>().Pages =
            new[] { "http://www.horrorgame.example/", "http://www.horrorgame.example/games.html" };

        var subscribe = Window<SubscribeAfterGameWindowControl>("Subscribe", curtain, false);
        subscribe.Later = Button("Later", subscribe.transform);
        subscribe.subscribe = Button("Subscribe", subscribe.transform);
        subscribe.Box = Button("Box", subscribe.transform);
        subscribe.Check = Sprite("Check", subscribe.Box.transform, "check");
        subscribe.Check.gameObject.SetActive(false);
        subscribe.MainWindow = main;
        subscribe.SubcribeWindow = share;

        main.PlayWindow = levels;
        main.SettingsWindow = settings;
        main.UnlockWindow = unlock;
        main.ShareWindow = share;
        Music("menu");
    }

    static void Comics()
    {
        var comics = Obj("Comics", null).AddComponent<ComicsController>();
        comics.gameObject.AddComponent<tk2dUIItem>();
        comics.gameObject.AddComponent<tk2dSprite>();
        comics.Text = Text("Text", comics.transform, "");
        comics.NextLevel = Playable;
        comics.Comics = new[]
        {
            new Comics { Sprite = "comics_1", Text = "The house stood empty for years.", Time = 3, Audio = "comics_1" },
            new Comics { Sprite = "comics_2", Text = "Then the letters started to arrive.", Time = 3, Audio = "comics_2" },
            new Comics { Sprite = "comics_3", Text = "Come back home. We are waiting.", Time = 3, Audio = "comics_3" }
        };
    }

    static void Level()
    {
        var ui = Obj("tk2dUIManager", null).AddComponent<tk2dUIManager>();
        var uiCamera = Obj("UICamera", null, 0, 0, -10).AddComponent<Camera>();
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = 1;
        ui.UICamera = uiCamera;

        // The player: tap or joystick moves it (the selector enables one), the camera looks.
        var player = Obj("Player", null, 0, 1, 0);
        player.AddComponent<CharacterController>();
        player.AddComponent<ControllerModeSelector>();
        var tap = player.AddComponent<TapController>();
        tap.enabled = false;
        var joysticks = player.AddComponent<JoystickController>();
        joysticks.enabled = false;
        Id(player.AddComponent<TransformSaver>(), 1);
        var steps = player.AddComponent<StepsSound>();
        steps.TapCont = tap;
        steps.angleRadian = 4.7f;
        steps.LeftLeg = Clip("step_left");
        steps.RigthLeg = Clip("step_right");
        steps.LitleStep = Clip("step_little");
        var camera = Obj("Camera", player.transform, 0, 0.7f, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().fieldOfView = 60;
        var hand = Obj("Hand", player.transform, 0.3f, 0.4f, 0.4f);
        hand.AddComponent<SmoothRotation>();
        var speed = player.AddComponent<ToHandSpeedSend>();
        speed.HandAnimator = hand.AddComponent<Animator>();
        speed.TapContrall = tap;
        Obj("Target", null).AddComponent<TargetController>();

        var fsm = Obj("LevelFSM", null).AddComponent<PlayMakerFSM>();
        fsm.FsmVariables.BoolVariables = new[] { new FsmBool("FireOut") };
        fsm.FsmVariables.IntVariables = new[] { new FsmInt("Step") };
        var fsmSaver = fsm.gameObject.AddComponent<FSMVariableSaver>();
        fsmSaver.BoolVariables = new[] { "FireOut" };
        fsmSaver.IntVariables = new[] { "Step" };
        Id(fsmSaver, 2);
        fsm.gameObject.AddComponent<FsmActions>();
        var save = Obj("SaveManager", null).AddComponent<SaveManager>();
        var globalSaver = save.gameObject.AddComponent<FSMGlobalVariableSaver>();
        globalSaver.BoolVariables = new[] { "LightsOn" };
        globalSaver.IntVariables = new[] { "CheckpointCurrent" };
        Id(globalSaver, 3);

        // HUD: joysticks, pause, shield, hint, inventory and journal buttons, the eye.
        var hud = Obj("HUD", null);
        joysticks.MoveJoystick = Joystick("Move", hud.transform, -1.3f);
        joysticks.RotationJoystick = Joystick("Look", hud.transform, 1.3f);
        var pauseButton = Button("Pause", hud.transform);
        var shieldButton = Button("Shield", hud.transform);
        var tipButton = Button("Tip", hud.transform);
        var bag = Button("Bag", hud.transform).gameObject.AddComponent<tk2dUIToggleButton>();
        bag.uiItem = bag.GetComponent<tk2dUIItem>();
        var book = Button("Book", hud.transform).gameObject.AddComponent<tk2dUIToggleButton>();
        book.uiItem = book.GetComponent<tk2dUIItem>();
        var eye = Obj("Eye", hud.transform).AddComponent<EyeController>();
        eye.Open = Sprite("Open", eye.transform, "eye_open").gameObject;
        eye.Closed = Sprite("Closed", eye.transform, "eye_closed").gameObject;
        Text("Message", hud.transform, "").gameObject.AddComponent<ShowTextAction>();

        var pause = Obj("PauseMenu", null, 100000, 100000, 0).AddComponent<PauseController>();
        pause.Open = pauseButton;
        pause.Menu = Button("Menu", pause.transform);
        pause.Close = Button("Close", pause.transform);
        var die = Obj("DieScreen", null, 100000, 100000, 0).AddComponent<DieController>();
        die.Menu = Button("Menu", die.transform);
        die.Restart = Button("Restart", die.transform);

        var shop = Obj("Shop", null, 100000, 100000, 0).AddComponent<ShopController>();
        shop.Gold = Text("Gold", shop.transform, "");
        shop.CloseButton = Button("Close", shop.transform);
        // Short of gold, an item opens the gold shop, whose packs the store sells.
        var goldShop = Obj("GoldShop", null, 100000, 100000, 0).AddComponent<ShopController>();
        goldShop.CloseButton = Button("Close", goldShop.transform);
        foreach (string id in new[] { "gold_100", "gold_500" })
        {
            var pack = Obj(id, goldShop.transform).AddComponent<IAPItem>();
            pack.ItemId = id;
            pack.Button = pack.gameObject.AddComponent<tk2dUIItem>();
            pack.Price = Text("Price", pack.transform, "");
        }
        ShopItem(shop, goldShop, ShopItemType.Shield, "1 shield", 50);
        ShopItem(shop, goldShop, ShopItemType.Tip, "1 hint", 30);
        ShopItem(shop, goldShop, ShopItemType.Both, "1 shield and 1 hint", 70);

        var defence = Obj("DefenceController", null).AddComponent<DefenceController>();
        defence.ShieldButton = shieldButton;
        defence.Balance = Text("Balance", shieldButton.transform, "");
        defence.Shop = shop;
        defence.ParticleSystem = defence.gameObject.AddComponent<ParticleSystem>();
        defence.FSMs = new[] { fsm };
        defence.StartDefenceEvent = "StartDefence";
        defence.CompleteDefenceEvent = "CompleteDefence";
        defence.Sound = Clip("shield");

        // The hint of checkpoint 1 points at the door; the guide walks there from the player.
        var door = Obj("Door", null, 4, 0, 6);
        door.tag = "TipTarget";
        var guide = Obj("Guide", null, -1000, -1000, -1000).AddComponent<AIPath>();
        guide.canMove = false;
        guide.gameObject.AddComponent<UnityReferenceHelper>();
        var tips = Obj("TipsController", null).AddComponent<TipsController>();
        tips.UseTipButton = tipButton;
        tips.Balance = Text("Balance", tipButton.transform, "");
        tips.Shop = shop;
        tips.TipShow = guide;
        tips.Player = player.transform;
        tips.TipArrow = Obj("TipArrow", null, -1000, -1000, -1000);
        tips.FSMs = new[] { fsm };
        tips.TipEvent = "TipShown";
        tips.Sound = Clip("tip");
        tips.Tips = new[]
        {
            new Tip { Checkpoint = 1, Items = new[] { new TipContent { ItemName = door, TipText = "Find the way through the door", ItemsLeft = 0, Offset = new Vector3(0, 1, 0) } } }
        };

        var inventory = Obj("Inventory", null, 10000, 10000, -2).AddComponent<InventoryView>();
        inventory.Cells = Enumerable.Range(0, 4).Select(i => Cell(inventory.transform, i)).ToArray();
        inventory.Description = Text("Description", inventory.transform, "");
        inventory.SelectedItem = Sprite("Selected", inventory.transform, "black-point-1px");
        inventory.ToggleButton = bag;

        // Journal rows are cloned from a prefab kept out of play under an inactive object.
        var prefabs = Obj("Prefabs", null);
        prefabs.SetActive(false);
        var row = Obj("JournalRow", prefabs.transform).AddComponent<JournalItemView>();
        row.Item = row.gameObject.AddComponent<tk2dUIItem>();
        row.Text = Text("Text", row.transform, "");
        var journal = Obj("Journal", null, 10000, 10000, -2).AddComponent<JournalViewer>();
        journal.gameObject.AddComponent<JournalManager>();
        journal.redTab = Button("Red", journal.transform);
        journal.blueTab = Button("Blue", journal.transform);
        journal.Tabs = new[] { journal.redTab, journal.blueTab };
        journal.ItemViewPrefab = row.gameObject;
        journal.area = Obj("List", journal.transform).AddComponent<tk2dUIScrollableArea>();
        journal.parent = journal.area.transform;
        journal.contentArea = Obj("Page", journal.transform).AddComponent<tk2dUIScrollableArea>();
        journal.contentArea.contentContainer = Obj("Container", journal.contentArea.transform);
        journal.Content = Text("Content", journal.contentArea.contentContainer.transform, "");
        journal.ToggleButton = book;

        // Level effects.
        var lamp = Obj("Lamp", null, 0, 3, 3).AddComponent<BlinkingLight>();
        lamp.Light = lamp.gameObject.AddComponent<Light>();
        lamp.Light.intensity = 1;
        lamp.MaxBlinkCount = 6;
        lamp.MaxDeltaTime = 5;
        lamp.MinIntensive = 0.2f;
        lamp.MaxIntensive = 1.5f;
        var fire = Obj("Fire", null, -3, 0, 4);
        fire.AddComponent<ParticleSystem>().Play();
        var fireControl = fire.AddComponent<ParticleController>();
        fireControl.FSM = fsm;
        fireControl.VarName = "FireOut";
        var wraithlord = Obj("Wraithlord", null, 0, 0, 12).AddComponent<WraithlordAddRigidbody>();
        wraithlord.Bones = new[] { "Spine", "Head" }.Select(b =>
        {
            var bone = Obj(b, wraithlord.transform);
            bone.AddComponent<BoxCollider>().enabled = false;
            return bone;
        }).ToArray();
        Music("level");
    }

    // Makes the named level objects; the helpers below make one part each.
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static tk2dUIItem Button(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<tk2dUIItem>();
    }

    static tk2dTextMesh Text(string name, Transform parent, string text)
    {
        var mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }

    static tk2dSprite Sprite(string name, Transform parent, string sprite)
    {
        var s = Obj(name, parent).AddComponent<tk2dSprite>();
        s.SetSprite(sprite);
        return s;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            // A placeholder: music lasts 10 s, an effect 1.5 s.
            bool music = name.StartsWith("menu") || name.StartsWith("level");
            clip = AudioClip.Create(name, music ? 441000 : 66150, 1, 44100, false);
            clips[name] = clip;
        }
        return clip;
    }

    static void Music(string sequence)
    {
        Obj("Music", null).AddComponent<StartMusic>().SequenceName = sequence;
    }

    // Windows wait off screen; the main window starts where ShowWindow puts a window.
    static T Window<T>(string name, tk2dSprite curtain, bool shown) where T : Window
    {
        var window = Obj(name, null, shown ? 0 : 5000, 0, shown ? 100 : 0).AddComponent<T>();
        window.curtain = curtain;
        return window;
    }

    static void LevelItem(Transform parent, int progress, string level)
    {
        var item = Button("Item" + progress, parent).gameObject.AddComponent<MenuLevelItem>();
        item.ProgressValue = progress;
        item.TargetLeve = level;
        item.Sprite = item.gameObject.AddComponent<tk2dSprite>();
        item.Sprite.SetSprite("level_" + progress);
    }

    // Buttons named by their value ("0", "1", "2"), each holding the mark that the group shows.
    static RadioGroup Radio(string name, Transform parent, out tk2dUIItem[] buttons)
    {
        var group = Obj(name, parent).AddComponent<RadioGroup>();
        buttons = new tk2dUIItem[3];
        group.elements = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Button(i.ToString(), group.transform);
            group.elements[i] = Sprite("On", buttons[i].transform, "radio_on").gameObject;
        }
        return group;
    }

    static Joystick Joystick(string name, Transform hud, float x)
    {
        var stick = Obj(name, hud, x, -0.6f, 0).AddComponent<Joystick>();
        stick.uiItem = stick.gameObject.AddComponent<tk2dUIItem>();
        stick.joystick = Obj("Knob", stick.transform);
        stick.radius = 0.3f;
        return stick;
    }

    static void ShopItem(ShopController shop, ShopController goldShop, ShopItemType type, string description, int price)
    {
        var item = Obj(type.ToString(), shop.transform).AddComponent<ShopItemView>();
        item.Type = type;
        item.ItemPrice = price;
        item.ItemCount = 1;
        item.Button = item.gameObject.AddComponent<tk2dUIItem>();
        item.IconSprite = Sprite("Icon", item.transform, "shop_" + type.ToString().ToLower());
        item.Description = Text("Description", item.transform, description);
        item.Price = Text("Price", item.transform, "");
        item.Count = Text("Count", item.transform, "");
        item.Shop = goldShop;
        item.Current = shop;
    }

    static InventoryItemView Cell(Transform parent, int index)
    {
        var cell = Obj("Cell" + index, parent).AddComponent<InventoryItemView>();
        cell.gameObject.AddComponent<tk2dUIItem>();
        cell.Index = index;
        cell.Sprite = Sprite("Icon", cell.transform, "");
        cell.Count = Text("Count", cell.transform, "");
        return cell;
    }

    // A saver's id as the scene file keeps what the editor's Generate() made: the same in every
    // build of the level, so that a save finds its objects after a restart or in a later run.
    static void Id(MonoBehaviour saver, int n)
    {
        saver.GetType().GetField("_textId", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(saver, new Guid(n, 0, 0, new byte[8]).ToString());
    }
}

// Stands in for the level's FSM actions that the example cannot run as PlayMaker would.
public class FsmActions : MonoBehaviour
{
    // The level's first state: the player stands at checkpoint 1 (a loaded save may change it).
    void Start()
    {
        FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent").Value = 1;
    }

    public void AddKey(string name)
    {
        IInventoryItem item = PlayerInventory.Inventory.Items.FirstOrDefault(i => i.Name == name);
        if (item == null)
        {
            Debug.Log("No item " + name);
            return;
        }
        item.AddCount(1);
        Debug.Log("Picked up " + item.LocalizedName + ": " + item.Count);
    }

    public void UseKey(string name)
    {
        IInventoryItem item = PlayerInventory.Inventory.Items.FirstOrDefault(i => i.Name == name);
        Debug.Log("Use " + name + ": " + (item != null && item.Use(null, 1)));
    }

    public void SetBool(string name)
    {
        GetComponent<PlayMakerFSM>().FsmVariables.FindFsmBool(name).Value = true;
    }

    public void SetCheckpoint(int value)
    {
        FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent").Value = value;
    }

    // A web request as an FSM action would make it; the answer, or the failure, comes on another thread.
    public void Fetch(string url)
    {
        var web = new WebHelper();
        web.Response += (response, text) => Debug.Log(response == null ? "No response from " + url + ": " + text
            : "Response " + (int)response.StatusCode + " from " + url + ": " + text.Length + " characters");
        web.SendWebResponse(url, new System.Net.WebHeaderCollection());
    }

    // The level's last state: the player's progress rises and is saved.
    public void SetProgress(int value)
    {
        PlayerInformation.SharedInformation.PlayerProgress = value;
        PlayerInformation.SharedInformation.Save();
    }
}

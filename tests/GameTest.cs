// Shared set-up: every test starts a fresh engine, game state and store, with the example's levels.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected GameTest()
    {
        Host.Reset();
        Unibiller.ResetForTest();
        // The game's own singletons outlive a level, as they outlive a scene in Unity.
        foreach (var field in new[]
        {
            typeof(PlayerInformation).GetField("_sharedInformation", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(TemporaryInformation).GetField("_sharedInformation", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(Window).GetField("_showedWindow", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(Window).GetField("windowStack", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(AllGameObjects).GetField("_objects", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(JournalTexts).GetField("_objects", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(JournalManager).GetField("_journal", BindingFlags.Static | BindingFlags.NonPublic),
            typeof(PlayerInventory).GetField("_inventory", BindingFlags.Static | BindingFlags.NonPublic)
        })
        {
            field.SetValue(null, null);
        }
        typeof(LanguageManager).GetProperty("PackLoaded").SetValue(null, false);
        SoundManager.SharedManager = null;
        TimeExtension.PauseCount = 0;
        Host.PersistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        Console.SetOut(Output);
        Levels.Register();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    // Starts as `dotnet run --project example LEVEL` does (null: the boot level).
    protected static void Start(string level)
    {
        Program.Start(level);
    }

    protected static GameObject Find(string path)
    {
        return Program.Find(path);
    }

    protected static T Find<T>(string path) where T : Component
    {
        return Program.Find(path).GetComponent<T>();
    }

    // A player's click on a tk2d button, then one frame.
    protected static void Click(string path)
    {
        Find<tk2dUIItem>(path).SimulateClick();
        Host.Frame();
    }
}

// Sets the game up as the player does (builders, wiring, time server, boot scene) in a fresh data folder; game time runs 30 times faster than real time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameSetup
{
    // A fresh start: no saved data, a fixed seed, the first scene loaded, nothing run yet.
    public static void FirstStart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("GAME_SEED", "1");
        Start();
    }

    // The player quits (prefs saved), then the next start on the same data folder.
    public static void NextStart()
    {
        Player.Quit();
        Start();
    }

    // A first start, past the first-run screen, in the main menu.
    public static void Menu()
    {
        FirstStart();
        Do("wait 10");
        Do("tap SceneLoadingTutorialController.CloseWindow");
        Do("wait 1");
    }

    // The player quits and comes back after that many seconds (the saved clock set back), in the main menu.
    public static void AwayFor(double seconds)
    {
        Player.Quit();
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(Application.bundleIdentifier + "_ManagerTime", DateTime.UtcNow.AddSeconds(-seconds).ToString());
        PlayerPrefs.Save();
        NextStart();
        Do("wait 10");
    }

    // A start as a new process would have it: nothing live, statics as first set, prefs read from the file.
    static void Start()
    {
        EngineLoop.Reset();
        initial ??= StaticTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var f in initial)
        {
            f.Key.SetValue(null, f.Value);
            if (f.Value is System.Collections.IList list && !(list is Array)) list.Clear();
        }
        EngineLoop.GameSpeed = 30; // paced, so that the time server's reply arrives within the frames that the game polls it in
        Player.Setup();
        Player.Boot();
    }

    // Runs a typed command as the player does and returns what it printed.
    public static string Do(string command) => Player.Execute(command);

    // Every static field as it stood before the first start (the game's static initialisers set only constants and a lock; lists start empty).
    static Dictionary<FieldInfo, object> initial;

    // The game's types and the stand-ins outside the engine (which EngineLoop.Reset clears itself) and the time server, which keeps running.
    static IEnumerable<Type> StaticTypes()
    {
        var game = typeof(Singleton<>).Assembly;
        var types = game.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")))
            .Where(t => !t.ContainsGenericParameters && t != typeof(NtpServer)).ToList();
        var closed = types.SelectMany(t => Bases(t)).Where(b => b.IsConstructedGenericType && b.Assembly == game);
        return types.Concat(closed).Distinct();
    }

    static IEnumerable<Type> Bases(Type t) { for (var b = t.BaseType; b != null; b = b.BaseType) yield return b; }

}

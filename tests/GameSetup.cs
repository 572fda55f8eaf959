// Sets the game up as the player does (builders, wiring, time server, boot scene) in a fresh data folder; frames run unpaced.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameSetup
{
    // A fresh start: no saved data, the first scene loaded, nothing run yet.
    public static void FirstStart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Restart();
    }

    // The next start on the same data folder: everything live is gone, the saved prefs are read again.
    public static void Restart()
    {
        EngineLoop.Reset();
        EngineLoop.GameSpeed = 0;
        Player.Setup();
        Player.Boot();
    }

    // Runs a typed command as the player does and returns what it printed.
    public static string Do(string command) => Player.Execute(command);
}

// The player program: boots the game, then runs typed commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Player.Setup();
        Player.Boot();
        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        while (!Player.Ended && !lines.IsCompleted)
        {
            if (lines.TryTake(out string line)) Console.Write(Player.Execute(line));
            else EngineLoop.Step();
        }
        Player.Quit();
        return 0;
    }
}

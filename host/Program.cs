// The host example: does the engine's part (frames, scenes, input) for the game's scripts; no game logic.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new GameHost();
        host.Start("game.prefs.json");
        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        while (true)
        {
            if (lines.TryTake(out string line, 33))
            {
                if (!host.Execute(line)) break;
            }
            else if (lines.IsCompleted) break;
            else host.Frame();
        }
        host.Stop();
        return 0;
    }
}

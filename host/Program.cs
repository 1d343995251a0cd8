// Does Unity's part for the game: builds its scenes, runs 30 frames a second and, between frames, takes
// one line of standard input (see Game.cs). Starts with gameStart, as the built game does, or with the
// scene named on the command line. End of input, or "quit", ends it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        var game = new Game(args.Length > 0 ? args[0] : "gameStart");
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        long frames = 0;
        while (!lines.IsCompleted)
        {
            game.Frame();
            frames++;
            try
            {
                if (lines.TryTake(out string line) && !game.Execute(line)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("host: " + (e.InnerException ?? e).Message);
            }
            int ahead = (int)(frames * 1000 * Game.FrameTime - clock.ElapsedMilliseconds);
            if (ahead > 0 && lines.Count == 0) Thread.Sleep(ahead);
        }
    }
}

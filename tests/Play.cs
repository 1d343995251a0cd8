using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is one static loop: tests that boot it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests share: each test is a new player (its own save folder, an English system), and plays the
// game as the README starts it, through the scenes that host/ builds.
public class Play : IDisposable
{
    /// <summary>
    /// Taken when each test's instance is built. xUnit makes one instance per test and disposes it
    /// afterwards.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture, format = CultureInfo.CurrentCulture;

    public Play()
    {
        // A new folder per test, named by a Guid, so every test starts with no save file.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "ninjas-test-" + Guid.NewGuid()));
        // Only the UI culture is set here. CurrentCulture is left to the test and still restored
        // in Dispose.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    public void Dispose()
    {
        CultureInfo.CurrentUICulture = culture;
        CultureInfo.CurrentCulture = format;
    }

    // The game from gameStart to the fight scene's main menu, as `dotnet run --project host` starts it.
    public static Game Start()
    {
        var game = new Game("gameStart");
        // Three seconds take the game from gameStart to the main menu.
        game.Wait(3f);
        return game;
    }

    // The game started with that row first in that data file, which is then as it was.
    public static Game StartWithRow(string file, string row)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", file + ".txt");
        string rows = File.ReadAllText(path);
        // The row goes first so that it is the first row read at start.
        File.WriteAllText(path, row + "\n" + rows);
        try
        {
            return Start();
        }
        finally
        {
            // In finally, so the file is put back even when the start throws. The data file is in
            // the build output, not the sources.
            File.WriteAllText(path, rows);
        }
    }

    // This player's save file.
    public static string SaveFile => Path.Combine(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"), "ninjaSaveGameFile.dat");

    // Whether the object in that field of the component shows.
    public static bool Shown(Component owner, string field) => ((GameObject)SceneWiring.Get(owner, field)).activeSelf;

    // The active component of that type (the n-th one, as `call Type#n` counts).
    public static T One<T>(int n = 0) where T : Component => (T)Engine.ActiveComponents(typeof(T))[n];

    // The fight button, then the first word list: the round is on.
    public static void StartRound(Game game)
    {
        game.Execute("call NinjasUI.fightButtonPressed");
        game.Wait(0.5f);
        game.Execute("call SelectedWordListButton.OnSelect");
        Assert.Equal(GameLoop.eGameState.GameLoop, One<GameLoop>().getCurrGameState);
    }

    // Give up, and confirm: the round is lost.
    public static void GiveUp(Game game)
    {
        game.Execute("call NinjasUI.giveUpButtonPressed");
        game.Execute("call NinjasUI.confirmGiveUpButtonPressed");
        game.Wait(1f);
    }

    // The word of the ninja the player faces, or null while none is there.
    public static string OpponentWord()
    {
        var loop = One<GameLoop>();
        int opponent = (int)SceneWiring.Get(loop, "currentOpponent");
        // A negative currentOpponent means no ninja faces the player.
        return opponent < 0 ? null : ((Ninja[])SceneWiring.Get(loop, "ninjas"))[opponent].NinjaWord;
    }

    // Frames until the condition holds (true) or the seconds are up (false).
    public static bool WaitFor(Game game, Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds; t += Game.FrameTime)
        {
            if (done()) return true;
            game.Frame();
        }
        // Checked once more after the last frame, so a condition met on that frame still counts.
        return done();
    }
}

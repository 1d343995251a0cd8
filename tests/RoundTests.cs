using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// A round's typing and what a landed attack gives: the on-screen keyboard and the pickups.
public class RoundTests : Play
{
    /// <summary>
    /// Counts as shown while any on-screen key button is active.
    /// </summary>
    static bool KeyboardShows => Engine.ActiveComponents(typeof(OnScreenKeyboardButton)).Count > 0;

    static Ninja[] Ninjas => (Ninja[])SceneWiring.Get(One<GameLoop>(), "ninjas");

    // Preferred, the keyboard shows in a round and its keys type; switched off, typing is key presses.
    [Fact]
    public void OnScreenKeyboardTypesWhenPreferredElseKeyPressesDo()
    {
        Game game = Start();
        StartRound(game);
        Assert.True(WaitFor(game, () => OpponentWord() != null, 5f));
        Assert.True(KeyboardShows);
        // A frame alone must not count the word; the streak rises only once the word is typed.
        game.Frame(OpponentWord());
        Assert.Equal(0, One<GameLoop>().GetWordStreakInRound());
        game.Type(OpponentWord());
        game.Frame();
        Assert.Equal(1, One<GameLoop>().GetWordStreakInRound());
        GiveUp(game);
        Assert.False(KeyboardShows);

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call OnScreenKeyboard.KeyboardMenuButton");
        Assert.Contains("KeyboardPrefText: OFF", game.Screen());
        StartRound(game);
        Assert.True(WaitFor(game, () => OpponentWord() != null, 5f));
        Assert.False(KeyboardShows);
        game.Type(OpponentWord());
        game.Frame();
        Assert.Equal(1, One<GameLoop>().GetWordStreakInRound());
        Assert.Empty(Engine.Errors);
    }

    // In French the keyboard's accented keys type the accented letters of the words.
    [Fact]
    public void FrenchKeyboardTypesAccentedWords()
    {
        // Set before Start so the game starts in French.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Game game = Start();
        StartRound(game);
        int accented = 0;
        // Capped at 55 * 30 = 1650 frames; the loop stops at the first accented word that lands.
        for (int frame = 0; frame < 55 * 30 && accented == 0; frame++)
        {
            // Continue any pause so words keep coming.
            if (One<GameLoop>().Pause) game.Execute("call NinjasUI.UpdateGameContinue");
            string word = OpponentWord();
            int streak = One<GameLoop>().GetWordStreakInRound();
            if (word != null) game.Type(word);
            game.Frame();
            // Any character past 'z' counts as accented, and the streak must rise by exactly one.
            if (word != null && word.Any(c => c > 'z') && One<GameLoop>().GetWordStreakInRound() == streak + 1) accented++;
        }
        Assert.Equal(1, accented);
        Assert.Empty(Engine.Errors);
    }

    // Each word that defeats a ninja gives its attack's coins (5 a word of the streak) and XP, two words typed
    // back to back too; the coins are counted in the round's figures.
    [Fact]
    public void EachLandedAttackGivesItsCoinsAndXp()
    {
        Game game = Start();
        StartRound(game);
        Assert.True(WaitFor(game, () => Ninjas.All(n => n.canBeAssignedAsOpponent()), 10f));
        int xp = One<XpManager>().PlayerXPs;
        game.Type(OpponentWord());
        game.Frame();
        game.Type(OpponentWord());
        // Both attacks must land before the XP is read.
        game.Wait(4f);
        Assert.Equal(xp + 10, One<XpManager>().PlayerXPs);
        GiveUp(game);
        // The streak's words give 5 then 10 coins, so two landed attacks make 15.
        Assert.Equal(15, One<GameOverPanel>().CoinsEarned);
        Assert.Empty(Engine.Errors);
    }
}

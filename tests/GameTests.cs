/*
 * Plays whole rounds from the outside through Play's helpers. Each test starts the game, drives it
 * with Execute commands that name a component and a method, and moves it forward with Type, Wait
 * and Frame. It then reads state through One<T>() and SceneWiring.Get, and visible text through
 * Screen(). Most tests end by requiring that Engine.Errors is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game as a player meets it: the host builds the real scenes and runs frames.
public class GameTests : Play
{
    // A new player: 1000 coins, level 0, XP 0; the language chosen in the panel is kept at the next start.
    [Fact]
    public void StartsInEnglishThenInTheLanguageChosenInThePanel()
    {
        Game game = Start();
        Assert.Equal("fightScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1000, One<CoinsManager>().PlayerCoins);
        Assert.Equal(0, One<LevelManager>().CurrLevel);
        Assert.Equal(0, One<XpManager>().PlayerXPs);
        Assert.Contains("KeyboardPrefText: ON", game.Screen());

        // Opening the language panel comes before pressing French. The three-second wait then
        // covers the switch to the French scene, whose keyboard label reads "SUR".
        game.Execute("call LanguagePreferredPanel.OpenPanel");
        game.Execute("call LanguagePreferredPanel.FrenchPreferredButton");
        game.Wait(3f);
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Contains("KeyboardPrefText: SUR", game.Screen());

        // The second start makes no language call, so the French scene can only come from the
        // stored choice.
        Start();
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithNoPreferenceAFrenchSystemStartsInFrench()
    {
        // The UI culture is set before Start, so the game's first language check sees a French
        // system.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Start();
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Equal(SelectedLanguage.Language.French, One<SelectedLanguage>().GameLanguage);
    }

    // A star for each five ninjas defeated; with the star doubler bought, doubled once: the stars given are the stars shown.
    [Fact]
    public void RoundWonOnTimeByTypingTheWords()
    {
        Game game = Start();
        // Adding 5000 coins first pays for the purchase of star item #0 in the dojo. The last tap
        // goes back to the main menu so StartRound begins from there.
        foreach (string tap in new[] { "CoinsManager.DebugAddPlayerCoins 5000", "NinjasUI.dojoButtonPressed", "NinjasUI.GetNinjaStarsButtonPressed",
            "NinjaStarButton#0.OnSelect", "PurchaseSelection.PurchaseWithCoinsButton", "NinjasUI.MainMenuButtonPressed" })
            game.Execute("call " + tap);
        StartRound(game);
        game.Wait(1f);
        // Types a letter that cannot begin the opponent's word: "y" if the word starts with "x",
        // else "x". This keeps the accuracy checked below under 100%.
        game.Type(OpponentWord().StartsWith("x") ? "y" : "x");
        bool timeUpShown = false;
        // Runs for at most 2100 frames, stopping as soon as the state leaves GameLoop.
        for (int frame = 0; frame < 70 * 30 && One<GameLoop>().getCurrGameState == GameLoop.eGameState.GameLoop; frame++)
        {
            // A pause would stop the round, so continue is pressed each time one appears.
            if (One<GameLoop>().Pause) game.Execute("call NinjasUI.UpdateGameContinue");
            string word = OpponentWord();
            // The opponent's word can be null between opponents, and then nothing is typed.
            if (word != null) game.Type(word);
            game.Frame();
            // The time-up panel is checked on every frame and OR-ed in, because it need not still
            // be shown when the loop ends.
            timeUpShown |= Shown(One<TimeUpPanel>(), "panel");
        }
        game.Wait(1f);

        Assert.True(timeUpShown);
        Assert.Equal(1, One<MissionsManager>().WinRound);
        // Integer division comes before the doubling. For example, 13 ninjas give 13 / 5 = 2
        // stars, doubled to 4.
        int stars = (int)SceneWiring.Get(One<GameLoop>(), "ninjasDefeated") / 5 * 2;
        Assert.Contains("starsRewardText: x " + stars + " Ninja Stars", game.Screen());
        Assert.Equal(stars, One<NinjaStarManager>().PlayerNinjaStars);
        Assert.Contains("GameStarsText: x" + stars + Environment.NewLine, game.Screen());
        game.Execute("call NinjasUI.RewardstoEndGameScreen");
        var panel = One<GameOverPanel>();
        // More than ten defeats means the typing loop actually took out opponents. Accuracy below
        // 100% comes from the wrong letter typed at the start.
        Assert.True(panel.NinjasDefeated > 10);
        Assert.NotEqual("100%", panel.Accuracy);
        Assert.Contains("NinjasDefeatText: " + panel.NinjasDefeated, game.Screen());
        Assert.Empty(Engine.Errors);
    }

    // Lost with the last heart; then the next round, and the main menu.
    [Fact]
    public void RoundLostToNinjaAttacks()
    {
        Game game = Start();
        StartRound(game);
        // Nothing is typed, so the round ends only through attacks. WaitFor gives up after 30
        // seconds.
        Assert.True(WaitFor(game, () => One<GameLoop>().getCurrGameState != GameLoop.eGameState.GameLoop, 30f));
        game.Wait(1f);

        Assert.Equal(GameLoop.eGameState.GameOverLose, One<GameLoop>().getCurrGameState);
        Assert.Equal(1, One<MissionsManager>().LoseRound);
        // The attack count equals MAX_HEARTS, and the hearts image shows the sprite named for
        // three lost.
        Assert.Equal(Player.MAX_HEARTS, One<GameLoop>().NinjaAttacks);
        Assert.Equal("HeartsThree_3", ((UnityEngine.UI.Image)SceneWiring.Get(SceneWiring.Get(One<GameLoop>(), "theGUIWrangler"), "heartsUI")).overrideSprite.name);

        // A new round starts the attack count again from zero.
        StartRound(game);
        Assert.Equal(0, One<GameLoop>().NinjaAttacks);
        GiveUp(game);
        game.Execute("call NinjasUI.MainMenuButtonPressed");
        Assert.Equal(GameLoop.eGameState.MainMenu, One<GameLoop>().getCurrGameState);
        Assert.Empty(Engine.Errors);
    }

    // While "Are you sure?" shows the round stands still; refused, it goes on; confirmed, it ends once.
    [Fact]
    public void GivingUpPausesTheRoundUntilConfirmedOrRefused()
    {
        Game game = Start();
        StartRound(game);
        game.Wait(2f);
        game.Execute("call NinjasUI.giveUpButtonPressed");
        Assert.Contains("confirmationText: Are you sure you want to quit?", game.Screen());
        // A snapshot of the whole screen, timer included. It must come back unchanged after 20
        // seconds for the round to count as frozen.
        string timer = game.Screen();
        game.Wait(20f);
        Assert.Equal(timer, game.Screen());
        Assert.Equal(0, One<GameLoop>().NinjaAttacks);

        game.Execute("call NinjasUI.refuteGiveUpButtonPressed");
        game.Wait(1f);
        // After the refusal one second is enough for the screen, and so the timer, to change.
        Assert.NotEqual(timer, game.Screen());
        GiveUp(game);
        // The wait is long enough for the confirmed give-up to end the round. It is counted in
        // GivenUpRounds, not in LoseRound.
        game.Wait(30f);

        Assert.Equal(GameLoop.eGameState.GameOverLose, One<GameLoop>().getCurrGameState);
        Assert.Equal(1, One<MissionsManager>().GivenUpRounds);
        Assert.Equal(0, One<MissionsManager>().LoseRound);
        Assert.Empty(Engine.Errors);
    }

    // A ninja star traps the ninja faced, only with a star and a ninja there; the switch faces the other ninja.
    [Fact]
    public void NinjaStarTrapsTheOpponentAndSwitchFacesTheOther()
    {
        Game game = Start();
        StartRound(game);
        // The first press comes straight after StartRound. The star count still being 1 afterwards
        // shows nothing was spent at that point.
        One<NinjaStarManager>().PlayerNinjaStars = 1;
        game.Execute("call NinjasUI.useNinjaStarButtonPressed");
        Assert.Equal(1, One<NinjaStarManager>().PlayerNinjaStars);

        Ninja[] ninjas = (Ninja[])SceneWiring.Get(One<GameLoop>(), "ninjas");
        // Waits until both ninjas can be opponents, so the switch has another ninja to move to.
        Assert.True(WaitFor(game, () => ninjas.All(n => n.canBeAssignedAsOpponent()), 10f));
        string first = OpponentWord();
        game.Execute("call GameLoop.SwitchOpponentButton");
        // Single fails unless exactly one ninja carries the word now faced, which identifies the
        // other ninja.
        Ninja other = ninjas.Single(n => n.NinjaWord == OpponentWord());
        Assert.NotEqual(first, other.NinjaWord);

        // This star is spent on the other ninja. The count drops to 0, that ninja can no longer be
        // an opponent, and the fight returns to the first word.
        game.Execute("call NinjasUI.useNinjaStarButtonPressed");
        game.Frame();
        Assert.Contains("GameStarsText: x0", game.Screen());
        Assert.False(other.canBeAssignedAsOpponent());
        Assert.Equal(first, OpponentWord());
        // With no stars left, the press changes nothing: the first ninja is still faced.
        game.Execute("call NinjasUI.useNinjaStarButtonPressed");
        game.Frame();
        Assert.Equal(first, OpponentWord());
        // The coin holder having no children means no coins were dropped through these presses.
        Assert.Equal(0, ((GameObject)SceneWiring.Get(One<PickupsManager>(), "coinHolder")).transform.childCount);
        Assert.Empty(Engine.Errors);
    }
}

/*
 * Drives the main menu's side buttons through Play's Execute and reads the results from Screen(),
 * the managers' counters and PlayerPrefs. Printed swaps Console.Out for a StringWriter around a
 * run of the game. That lets analytics events and opened links be checked as plain text. Sign-in,
 * the store and analytics are checked only by the messages and counters they leave behind.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main menu's side jobs: help and notice panels, credits, leaderboard and achievements, analytics
// events, the rate-us panel and the debug buttons.
public class MenuTests : Play
{
    // Next steps through the main menu's tips and wraps; close starts them over; other screens pick their own.
    [Fact]
    public void HelpPanelWalksTheMenuTipsAndEachScreenShowsItsOwn()
    {
        Game game = Start();
        game.Execute("call NinjasUI.tutorialButtonPressed");
        // The panel's title and description come back as consecutive lines of Screen(), joined by
        // Environment.NewLine.
        Assert.Contains("TitleText: How to Play" + Environment.NewLine + "NinjasUICanvas/TutorialDescriptionText: Type the word above a ninja to defeat it before it attacks you.", game.Screen());
        game.Execute("call NinjasUI.tutorialNextButtonPressed");
        Assert.Contains("TitleText: Hearts", game.Screen());
        game.Execute("call NinjasUI.tutorialCloseButtonPressed");
        game.Execute("call NinjasUI.tutorialButtonPressed");
        // Starting from the first tip, pressing Next once per tutorial name lands back on "How to
        // Play". That shows the tips wrap around.
        for (int i = 0; i < One<DialogueUI>().tutorialNames.Count; i++) game.Execute("call NinjasUI.tutorialNextButtonPressed");
        Assert.Contains("TitleText: How to Play", game.Screen());

        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.WordListButtonPressed");
        // The info button of word list #2 reuses the help panel with that list's own title and
        // text. The Next button stays hidden there.
        game.Execute("call WordListButton#2.OnInfo");
        Assert.Contains("TitleText: Sports" + Environment.NewLine + "NinjasUICanvas/TutorialDescriptionText: Balls, goals and champions.", game.Screen());
        Assert.False(Shown(One<NinjasUI>(), "TutorialNextButton"));

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.fightButtonPressed");
        // The panel that opens with the fight screen is closed first. Reopening it then shows the
        // fight screen's own tips, "Choose a Word List" followed by "More Lists".
        game.Execute("call NinjasUI.tutorialCloseButtonPressed");
        game.Execute("call NinjasUI.tutorialButtonPressed");
        Assert.Contains("TitleText: Choose a Word List", game.Screen());
        game.Execute("call NinjasUI.tutorialNextButtonPressed");
        Assert.Contains("TitleText: More Lists", game.Screen());
        Assert.Empty(Engine.Errors);
    }

    // A star pack asked of the store says it is sold for coins only; credits open from the menu and complete their mission.
    [Fact]
    public void NoticePanelsExplainRefusedPurchasesAndCreditsOpen()
    {
        Game game = Start();
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.GetNinjaStarsButtonPressed");
        game.Execute("call NinjaStarButton#1.OnSelect");
        // Star pack #1 is asked for through the in-app store. The notice says it can only be
        // bought with coins.
        game.Execute("call PurchaseSelection.PurchaseAsIAPButton");
        Assert.Contains("TitleText: Not Available" + Environment.NewLine + "NinjasUICanvas/TutorialDescriptionText: This item is only available for purchase through in game coins", game.Screen());

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.creditsButtonPressed");
        Assert.True(Shown(One<NinjasUI>(), "CreditsPanel"));
        Assert.False(Shown(One<NinjasUI>(), "MainMenuPanel"));
        // Opening the credits shows the "Meet the Makers" item on screen.
        Assert.Contains("AchievementItem_Meet the Makers/titleText: Meet the Makers", game.Screen());
        game.Execute("call NinjasUI.MainMenuButtonPressed");
        Assert.False(Shown(One<NinjasUI>(), "CreditsPanel"));
        Assert.True(Shown(One<NinjasUI>(), "MainMenuPanel"));
        Assert.Empty(Engine.Errors);
    }

    // Sign-in always fails here: the start tries it once the platform is set up, each tap says so, the leaderboard
    // mission counts once, and the score report at the round's end gives up without an error.
    [Fact]
    public void LeaderboardAndAchievementsAreNotAvailableAndTheScoreReportFailsQuietly()
    {
        Game game = Start();
        // The status text must begin with the start message and then the login failure, each ended
        // by "\n".
        Assert.StartsWith("Starting...\nLogin failed\n", ((UnityEngine.UI.Text)SceneWiring.Get(One<NinjasGooglePlayManager>(), "statusText")).text);
        game.Execute("call NinjasUI.leaderboardButtonPressed");
        // The leaderboard is tapped twice, yet its navigation mission is counted once and only one
        // mission is completed.
        game.Execute("call NinjasUI.leaderboardButtonPressed");
        Assert.Contains("TitleText: Not Available" + Environment.NewLine + "NinjasUICanvas/TutorialDescriptionText: Sorry! The leaderboard is not available at this time. Check your Wi-Fi connection.", game.Screen());
        Assert.Equal(1, One<MissionsManager>().LeaderboardNav);
        Assert.Equal(1, One<MissionsManager>().MissionsCompleted);
        game.Execute("call NinjasUI.achievementButtonPressed");
        Assert.Contains("TutorialDescriptionText: Sorry! Your achievements are not available at this time. Check your Wi-Fi connection.", game.Screen());

        StartRound(game);
        game.Wait(1f);
        // Typing the opponent's word defeats one ninja, so DefeatedNinjas is 1 by the time of the
        // give-up.
        game.Type(OpponentWord());
        game.Wait(1f);
        GiveUp(game);
        // The round's end prints the skipped achievement screen together with the unreported
        // score, and no error is raised.
        Assert.Contains("not showing achievement screen / Login failed, score not reported |", game.Screen());
        Assert.Equal(1, One<MissionsManager>().DefeatedNinjas);
        Assert.Empty(Engine.Errors);
    }

    // Each event carries the figures of its moment; the round's event waits for a round that has ended.
    [Fact]
    public void LevelUpPurchaseAndRoundEndEachPrintTheirEvent()
    {
        // Everything from the start to the second round end runs inside Printed, so every event
        // printed along the way is captured.
        string printed = Printed(() =>
        {
            Game game = Start();
            // 50 XP reach level 1. In the event, coinsCount=2000 is the starting 1000 plus the
            // level's 1000.
            game.Execute("call XpManager.DebugAddXp 50");
            game.Execute("call NinjasUI.UpdateGameContinue");
            game.Execute("call NinjasUI.dojoButtonPressed");
            game.Execute("call NinjasUI.WordListButtonPressed");
            game.Execute("call WordListButton#2.OnSelect");
            game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
            game.Execute("call NinjasUI.MainMenuButtonPressed");
            // This round end comes before any round has been played. The Single check below shows
            // it prints no RoundFinished event.
            game.Execute("call GameLoop.OnRoundEnd");
            StartRound(game);
            GiveUp(game);
            game.Execute("call GameLoop.OnRoundEnd");
        });
        // After the 1500-coin word list, 2000 − 1500 leaves 500. The round then adds 30, so the
        // round event reads coinsCount=530 and earnedCoins=2030.
        Assert.Contains("Analytics.CustomEvent: LevelCompleted {level=1, ninjasDefeated=0, roundsWon=0, roundsLost=0, coinsCount=2000, earnedCoins=2000, completedMissions=0}", printed);
        Assert.Contains("Analytics.CustomEvent: ItemPurchased {keyword=2_wordlist_sports, charactersOwned=0, arenasPurchased=0, wordListsPurchased=1, upgradesPurchased=0, "
            + "accessoriesPurchased=0, ninjaStarsPurchased=0, coinsUsedInDojo=1500, itemsPurchased=1, IAP Purchase?=False}", printed);
        Assert.Contains("Analytics.CustomEvent: RoundFinished {roundWon?=False, roundAccuracy=0, overallAccuracy=0, ninjasDefeated=0, overallNinjasDefeated=0, level=1, completedMissions=3, roundsWon=0, roundsLost=0, coinsCount=530, earnedCoins=2030}", printed);
        // Splitting on "RoundFinished" leaves one part starting with " {" for each event printed.
        // Exactly one such part proves only the second round end produced one.
        Assert.Single(printed.Split("RoundFinished"), part => part.StartsWith(" {"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RatingOpensTheStoreAndIsRememberedAtTheNextStart()
    {
        Game game = Start();
        var rateUs = One<RateUsPanel>();
        Assert.False(rateUs.CheckIfRated());
        game.Execute("call RateUsPanel.OpenPanel");
        Assert.True(Shown(rateUs, "panel"));
        Assert.False(Shown(rateUs, "thanksText"));
        // The rate button prints the store link, shows the thanks text and stores "rated" as "yes"
        // in PlayerPrefs.
        Assert.Contains("Application.OpenURL: market://details?id=com.example.app", Printed(() => game.Execute("call RateUsPanel.RateUsButton")));
        Assert.True(Shown(rateUs, "thanksText"));
        Assert.Equal("yes", PlayerPrefs.GetString("rated", "no"));
        game.Execute("call RateUsPanel.ClosePanelButton");
        Assert.False(Shown(rateUs, "panel"));
        // Closing the panel hides it, and AskedThisSession stays set for the rest of the session.
        Assert.True(rateUs.AskedThisSession);

        // A fresh start reads the stored "rated" value, so CheckIfRated is true without pressing
        // anything.
        Start();
        Assert.True(One<RateUsPanel>().CheckIfRated());
        Assert.Empty(Engine.Errors);
    }

    // Each debug button adds what it says: 130 XP make level 1 (its 1000 coins, 80 XP over), 100 more stay under level 2.
    [Fact]
    public void DebugButtonsAddCoinsAndXp()
    {
        Game game = Start();
        // 1000 starting coins plus 500 gives 1500.
        game.Execute("call CoinsManager.DebugAddPlayerCoins 500");
        Assert.Equal(1500, One<CoinsManager>().PlayerCoins);
        game.Execute("call XpManager.DebugAddXp 30");
        Assert.Equal(30, One<XpManager>().PlayerXPs);
        // This button adds 100 XP: 30 + 100 = 130 reaches level 1, its 50 XP are used and 80
        // remain.
        game.Execute("call LevelManager.DebugAddXP");
        Assert.Contains("levelPanel/LevelText: Level 1", game.Screen());
        // A second 100 XP gives 180, still short of level 2. Coins become 1500 + 1000 from level
        // 1, which is 2500 as the dojo shows.
        game.Execute("call LevelManager.DebugAddXP");
        game.Execute("call NinjasUI.dojoButtonPressed");
        Assert.Contains("DojoCoinsText: 2500" + Environment.NewLine + "NinjasUICanvas/DojoXpText: 180", game.Screen());
        Assert.Equal(1, One<LevelManager>().CurrLevel);
        Assert.Empty(Engine.Errors);
    }

    // What the game prints while it plays.
    static string Printed(Action play)
    {
        // Console.Out is restored in the finally block, so an exception inside play does not leave
        // later output going to the StringWriter.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { play(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}

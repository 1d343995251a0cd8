using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game as a player meets it: the host builds the real scenes and runs frames.
public class GameTests : Play
{
    [Fact]
    public void StartsInEnglishThenInTheLanguageChosenInThePanel()
    {
        Game game = Start();
        Assert.Equal("fightScene", SceneManager.GetActiveScene().name);
        Assert.Contains("KeyboardPrefText: ON", game.Screen());

        game.Execute("call LanguagePreferredPanel.OpenPanel");
        game.Execute("call LanguagePreferredPanel.FrenchPreferredButton");
        game.Wait(3f);
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Contains("KeyboardPrefText: SUR", game.Screen());

        Start();
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithNoPreferenceAFrenchSystemStartsInFrench()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Start();
        Assert.Equal("fightScene_French", SceneManager.GetActiveScene().name);
        Assert.Equal(SelectedLanguage.Language.French, One<SelectedLanguage>().GameLanguage);
    }

    [Fact]
    public void RoundWonOnTimeByTypingTheWords()
    {
        Game game = Start();
        StartRound(game);
        game.Wait(1f);
        game.Type(OpponentWord().StartsWith("x") ? "y" : "x");
        for (int frame = 0; frame < 70 * 30 && One<GameLoop>().getCurrGameState == GameLoop.eGameState.GameLoop; frame++)
        {
            if (One<GameLoop>().Pause) game.Execute("call NinjasUI.UpdateGameContinue");
            string word = OpponentWord();
            if (word != null) game.Type(word);
            game.Frame();
        }
        game.Wait(1f);

        Assert.Equal(1, One<MissionsManager>().WinRound);
        var panel = One<GameOverPanel>();
        Assert.True(panel.NinjasDefeated > 10);
        Assert.NotEqual("100%", panel.Accuracy);
        Assert.True(((GameObject)SceneWiring.Get(One<NinjasUI>(), "rewardsPanel")).activeSelf);
        Assert.Contains(panel.NinjasDefeated.ToString(), game.Screen());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RoundLostToNinjaAttacks()
    {
        Game game = Start();
        StartRound(game);
        for (int second = 0; second < 30 && One<GameLoop>().getCurrGameState == GameLoop.eGameState.GameLoop; second++) game.Wait(1f);

        Assert.Equal(GameLoop.eGameState.GameOverLose, One<GameLoop>().getCurrGameState);
        Assert.Equal(1, One<MissionsManager>().LoseRound);
        Assert.Equal(Player.MAX_HEARTS, One<GameLoop>().NinjaAttacks);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GivingUpEndsTheRound()
    {
        Game game = Start();
        StartRound(game);
        game.Wait(2f);
        game.Execute("call NinjasUI.giveUpButtonPressed");
        game.Execute("call NinjasUI.confirmGiveUpButtonPressed");
        game.Wait(1f);

        Assert.Equal(GameLoop.eGameState.GameOverLose, One<GameLoop>().getCurrGameState);
        Assert.Equal(1, One<MissionsManager>().GivenUpRounds);
        Assert.Equal(0, One<MissionsManager>().LoseRound);
    }

    [Fact]
    public void DojoSellsAWordListForCoinsWhileTheStoreAnswersUnpaid()
    {
        Game game = Start();
        One<CoinsManager>().PlayerCoins = 5000;
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.WordListButtonPressed");
        var sports = (WordListButton)Engine.ActiveComponents(typeof(WordListButton))[2];
        game.Execute("call WordListButton#2.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Assert.True(sports.IsPurchased);
        Assert.Equal(sports.Cost, One<CoinsManager>().CoinsUsedDojo);

        var books = (WordListButton)Engine.ActiveComponents(typeof(WordListButton))[6];
        game.Execute("call WordListButton#6.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseAsIAPButton");
        Assert.False(books.IsPurchased);

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.fightButtonPressed");
        Assert.Contains("General | Pop Culture | Sports" + Environment.NewLine, game.Screen());
        Assert.Empty(Engine.Errors);
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The older ChatFu modes, in the MiniGame scene that the host builds.
public class MiniGameTests
{
    public MiniGameTests()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "ninjas-minigame-" + Guid.NewGuid()));
    }

    static Game Start()
    {
        var game = new Game("MiniGame");
        game.Frame();
        game.Execute("call FightManager.InitPlayerFromMainMenu");
        game.Wait(0.5f);
        return game;
    }

    static T One<T>() where T : Component => (T)Engine.ActiveComponents(typeof(T))[0];


    static bool Over(GameObject endGameGui) => endGameGui.activeSelf;

    [Fact]
    public void FightGameModeRoundIsWonByTypingTheWords()
    {
        Game game = Start();
        game.Execute("call FightGameMode.InitializeFightGameMode");
        var mode = One<FightGameMode>();
        for (int frame = 0; frame < 60 * 30 && !Over(mode.endGameGui); frame++)
        {
            var ninja = ((NinjaEnemy[])SceneWiring.Get(mode, "ninjas")).FirstOrDefault(n => n.currentNinjaState() == NinjaEnemy.eNinjaState.Moving);
            game.Frame(ninja == null ? "" : ninja.Word);
        }

        Assert.True(mode.winGroup.activeSelf);
        Assert.NotEqual("0", mode.ninjasDefeatedLabel.text);
        Assert.NotEqual("0", mode.coinsEarnedLabel.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FightGameModeRoundIsLostToUntypedNinjas()
    {
        Game game = Start();
        game.Execute("call FightGameMode.InitializeFightGameMode");
        var mode = One<FightGameMode>();
        for (int second = 0; second < 60 && !Over(mode.endGameGui); second++) game.Wait(1f);

        Assert.True(mode.loseGroup.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NinjasModeStartsFromTheFightButtonAndEndsOnTime()
    {
        Game game = Start();
        game.Execute("call MainGameScreen.FightButtonPressed");
        game.Wait(8f);
        var mode = One<NinjasScriptDEPRECATED>();
        Assert.Equal(MainGameScreen.GameMode.GM_Ninjas, One<MainGameScreen>().GetGameMode());
        Assert.Contains("NinjaGame/word", game.Screen());

        game.Wait(50f);
        Assert.True(((GameObject)SceneWiring.Get(mode, "winGroup")).activeSelf);
    }

    [Fact]
    public void DojoModeShowsItsScreensAndGoesBack()
    {
        Game game = Start();
        game.Execute("call MainGameScreen.ChangeGameMode GM_Dojo");
        game.Frame();
        var dojo = One<DojoGameMode>();
        game.Execute("call DojoGameMode.ShowScreen Profile");
        Assert.True(dojo.screens[(int)DojoGameMode.Screens.Profile].activeSelf);
        Assert.False(dojo.screens[(int)DojoGameMode.Screens.MainMenu].activeSelf);

        game.Execute("call DojoGameMode.BackButtonPressed");
        Assert.True(dojo.screens[(int)DojoGameMode.Screens.MainMenu].activeSelf);
        Assert.False(dojo.screens[(int)DojoGameMode.Screens.Profile].activeSelf);
        Assert.Empty(Engine.Errors);
    }
}

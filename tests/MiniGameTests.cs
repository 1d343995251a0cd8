using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = NinjaEnemy.eNinjaState;
using Avatar = CharacterScript.AvatarTypes;

// The older ChatFu modes in the MiniGame scene: MainGameScreen's modes (the Dojo mode, the
// NinjasScriptDEPRECATED round), the FightGameMode round, and FightManager's characters, ninjas and particles.
public class MiniGameTests : Play
{
    // The MiniGame scene with the player's character loaded, as the README starts it.
    static Game StartMiniGame()
    {
        // One frame first, so the scene's components have started before the call reaches
        // FightManager.
        var game = new Game("MiniGame");
        game.Frame();
        game.Execute("call FightManager.InitPlayerFromMainMenu");
        // Half a second for the player's character to be placed; the tests read its position
        // straight after.
        game.Wait(0.5f);
        return game;
    }

    /// <summary>
    /// The field is read through SceneWiring because it is not public. The array is the mode's own,
    /// so the states read from it are live.
    /// </summary>
    static NinjaEnemy[] Ninjas(FightGameMode mode) => (NinjaEnemy[])SceneWiring.Get(mode, "ninjas");

    // One frame, with the word of a ninja on its way typed while the player is free: the word typed, or "".
    static string TypeAWord(Game game, FightGameMode mode)
    {
        // Only a ninja on its way has a word worth typing. With a ninja Defending, "" is typed,
        // which lets one frame pass with no letters. Callers drop those "" entries or add their
        // length of 0.
        NinjaEnemy ninja = Ninjas(mode).FirstOrDefault(n => n.currentNinjaState() == State.Moving);
        string word = ninja != null && Ninjas(mode).All(n => n.currentNinjaState() != State.Defending) ? ninja.Word : "";
        game.Type(word);
        return word;
    }

    // A word label with its first letters typed: they show green.
    static string Typed(string word, int letters) => "<color=#00ff00ff>" + word.Substring(0, letters) + "</color>" + word.Substring(letters);

    // The end panel's accuracy after one wrong letter among those typed.
    static string Accuracy(int typed) => ((float)(typed - 1) / typed * 100).ToString("n1") + "%";

    // The switch to the Dojo mode (the player walks there, in a quarter of a second); its screens; the back
    // button goes from a screen to the Dojo's menu; a switch to a mode with no mode object leaves the Dojo.
    [Fact]
    public void DojoModeShowsItsScreensAndGoesBack()
    {
        Game game = StartMiniGame();
        Transform player = One<FightManager>().player.transform;
        game.Execute("call MainGameScreen.ChangeGameMode GM_Dojo");
        game.Wait(0.1f);
        // A tenth of a second in, the player is still walking to the Dojo's spot. At half a second
        // he has reached it.
        Assert.NotEqual(new Vector3(1.7f, 0f, 1f), player.localPosition);
        game.Wait(0.4f);
        var dojo = One<DojoGameMode>();
        Assert.Equal(MainGameScreen.GameMode.GM_Dojo, One<MainGameScreen>().GetGameMode());
        Assert.Equal(new Vector3(1.7f, 0f, 1f), player.localPosition);
        // The names of the active screens joined by commas, so a single name means exactly one
        // screen shows.
        Func<string> shown = () => string.Join(",", dojo.screens.Where(s => s.activeSelf).Select(s => s.name));
        Assert.Equal("MainMenu", shown());
        foreach (string screen in new[] { "Profile", "Character", "WordsList" })
        {
            game.Execute("call DojoGameMode.ShowScreen " + screen);
            Assert.Equal(screen, shown());
        }

        game.Execute("call DojoGameMode.BackButtonPressed");
        Assert.Equal("MainMenu", shown());

        // The trivia mode has no mode object: the Dojo is left, and not started again
        game.Execute("call MainGameScreen.ChangeGameMode GM_Trivia");
        game.Frame();
        Assert.Equal(MainGameScreen.GameMode.GM_Trivia, One<MainGameScreen>().GetGameMode());
        Assert.False(dojo.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // The fight button starts the Ninjas mode; its round shows the ninjas' words, the typed part turns
    // green, a wrong letter starts the word again, and the round is won on time (no attack lands: its hits
    // come from animation clips, which are not here).
    [Fact]
    public void NinjasModeRoundShowsWordsTakesTypingAndEndsOnTime()
    {
        Game game = StartMiniGame();
        game.Execute("call MainGameScreen.FightButtonPressed");
        game.Frame();
        var mode = One<NinjasScriptDEPRECATED>();
        Assert.Equal(MainGameScreen.GameMode.GM_Ninjas, One<MainGameScreen>().GetGameMode());
        Assert.True(WaitFor(game, () => game.Screen().Contains("/word"), 10f));
        // The round has two word labels, and only the enabled one carries the current word.
        Text label = mode.word0.enabled ? mode.word0 : mode.word1;
        string word = label.text;
        Assert.Contains("NinjaGame/" + label.name + ": " + word, game.Screen());

        game.Type(word.Substring(0, 2));
        Assert.Equal(Typed(word, 2), label.text);
        game.Type("1");
        // After the wrong "1", the label is the bare word again, with no green part.
        Assert.Equal(word, label.text);
        game.Type(word);
        Assert.Equal(Typed(word, word.Length), label.text);

        Assert.True(WaitFor(game, () => mode.endGameGui.activeSelf, 50f));
        Assert.True(mode.winGroup.activeSelf && !mode.loseGroup.activeSelf);
        // Two letters, the wrong "1", then the whole word: word.Length + 3 key presses with one
        // wrong. For "ninja" that is 8 presses, 87.5%.
        Assert.Equal(Accuracy(word.Length + 3), mode.accuracyLabel.text);
        Assert.DoesNotContain("/word", game.Screen());
        Assert.Empty(Engine.Errors);
    }

    // Each typed word knocks its ninja away for coins, which the coin counter shows as they are picked
    // up; the words get longer as the round goes on; untouched, the player wins after 45 s, with the coins on the
    // end panel; the leave button, once the ninjas are gone, closes it and unloads the ninjas.
    [Fact]
    public void FightGameModeRoundIsWonByTypingTheWords()
    {
        Game game = StartMiniGame();
        game.Execute("call FightGameMode.InitializeFightGameMode");
        var mode = One<FightGameMode>();
        var coins = new HashSet<Component>();
        var words = new List<string>();
        int collected = 0;
        float time = 0f;
        // Each pass is one frame of Game.FrameTime seconds. The assert below fails the test past
        // 50 s instead of looping forever.
        for (; mode.CurrentGameState != FightGameMode.eGameState.Win; time += Game.FrameTime)
        {
            Assert.True(time < 50f);
            words.Add(TypeAWord(game, mode));
            // Every coin seen is kept. A destroyed Unity object compares equal to null, so the
            // null entries are the coins picked up.
            coins.UnionWith(Engine.ActiveComponents(typeof(Pickupable)));
            // The label is compared only while Playing. Once the round ends, it no longer tracks
            // pickups.
            if (mode.CurrentGameState != FightGameMode.eGameState.Playing) continue;
            collected = coins.Count(coin => coin == null);
            Assert.Equal(collected.ToString(), mode.coinsLabel.text);
        }

        // The round lasts 45 s. The extra second allows for the frame steps.
        Assert.InRange(time, 45f, 46f);
        words.RemoveAll(word => word == "");
        Assert.True(words.First().Length < words.Last().Length);
        Assert.True(collected > 0);
        // Full health shows that no hit landed, so no coins were halved away.
        Assert.Equal(FightGameMode.MAX_HP, mode.PlayerHealth);
        Assert.True(mode.winGroup.activeSelf && !mode.loseGroup.activeSelf);
        Assert.True(WaitFor(game, () => mode.leaveButton.gameObject.activeSelf, 3f));
        // The end panel's coin figure equals the coins picked up during the round.
        Assert.Contains("/coinsEarnedLabel: " + collected, game.Screen());

        game.Execute("call FightGameMode.FinishNinjaGame");
        game.Wait(0.5f);
        var fight = One<FightManager>();
        Assert.False(mode.endGameGui.activeSelf);
        Assert.Null(fight.actors[(int)FightManager.Characters.C_Ninja0]);
        Assert.Null(fight.actors[(int)FightManager.Characters.C_Ninja1]);
        Assert.Null(GameObject.Find("Ninja0"));
        Assert.Null(GameObject.Find("Ninja1"));
        // Leaving puts the player back where the mode menu has him.
        Assert.Equal(FightManager.PLAYER_CHATFU_POSITION, fight.player.transform.localPosition);
        Assert.Empty(Engine.Errors);
    }

    // A wrong letter starts the word again; a ninja attacks even while its word is being typed (what is
    // left shows red), and lets go of the keyboard; each hit takes a heart (the hearts show exactly the health
    // left) and spills the coins, which are lost; the third loses the round; a new round starts with full
    // hearts, no coins and no end panel. Seeded, for a round where spilled coins land before the end.
    [Fact]
    public void FightGameModeRoundIsLostToThreeHitsAndRestarts()
    {
        // The seed is read when the game is built, so it is set only around StartMiniGame. If it
        // was unset, the saved value is null, and setting null removes the variable again.
        string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
        Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1");
        Game game = StartMiniGame();
        Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", seed);
        game.Execute("call FightGameMode.InitializeFightGameMode");
        var mode = One<FightGameMode>();
        var pickups = One<PickupManager>();
        NinjaEnemy[] ninjas = Ninjas(mode);
        Assert.True(WaitFor(game, () => ninjas.Any(n => n.currentNinjaState() == State.Moving), 10f));
        NinjaEnemy ninja = ninjas.First(n => n.currentNinjaState() == State.Moving);
        game.Type(ninja.Word.Substring(0, 1));
        Assert.Contains(ninja.WordLabel.name + ": " + Typed(ninja.Word, 1), game.Screen());
        game.Type("1");
        // The NewLine right after the word shows the label ends there: no colour tags are left
        // after the wrong letter.
        Assert.Contains(ninja.WordLabel.name + ": " + ninja.Word + Environment.NewLine, game.Screen());

        // Words typed till some coins are picked up: the phases below give none
        int typed = 2;
        // Coins lying on the ground or a ninja being knocked away mean the count is still
        // changing. The loop waits until it is settled and nonzero, so the halving checked below
        // starts from a known figure.
        Func<bool> coinsDue = () => pickups.CurrentNumberOfPickables() > 0 || ninjas.Any(n => n.currentNinjaState() == State.Defending);
        for (float time = 0f; mode.coinsLabel.text == "0" || coinsDue(); time += Game.FrameTime)
        {
            Assert.True(time < 20f);
            typed += TypeAWord(game, mode).Length;
        }

        // Then only the first letter of each ninja's word, while no other is on its way: the ninjas get through.
        // Each hit halves the coins, and the spilled ones are lost.
        int coins = int.Parse(mode.coinsLabel.text), health = mode.PlayerHealth, lost = 0;
        var spilled = new HashSet<Component>();
        while (mode.CurrentGameState == FightGameMode.eGameState.Playing)
        {
            NinjaEnemy[] moving = ninjas.Where(n => n.currentNinjaState() == State.Moving).ToArray();
            State[] before = ninjas.Select(n => n.currentNinjaState()).ToArray();
            // Only a lone, untouched ninja gets its first letter. It then reaches the player with
            // its word half typed, and no other ninja can be knocked away.
            if (moving.Length == 1 && moving[0].GuessedLetters == 0)
            {
                game.Type(moving[0].Word.Substring(0, 1));
                Assert.Equal(Typed(moving[0].Word, 1), moving[0].WordLabel.text);
                typed++;
            }
            else game.Frame();
            // A ninja that turned from Moving to Attacking in this frame, with letters typed: the
            // typed letter stays green and the rest turns red.
            foreach (NinjaEnemy hit in ninjas.Where((n, i) => before[i] == State.Moving && n.currentNinjaState() == State.Attacking && n.GuessedLetters > 0))
                Assert.Equal("<color=#00ff00ff>" + hit.Word[0] + "</color><color=#ff0000ff>" + hit.Word.Substring(1) + "</color>", hit.WordLabel.text);

            spilled.UnionWith(Engine.ActiveComponents(typeof(Pickupable)));
            // Coins that vanish while the round is still on are not added to the label, so they
            // count as lost.
            if (mode.CurrentGameState == FightGameMode.eGameState.Playing) lost = spilled.Count(coin => coin == null);
            int shown = int.Parse(mode.coinsLabel.text);
            // A hit halves the coins with integer division, for example 7 → 3. With no hit, the
            // figure must not change.
            Assert.Equal(mode.PlayerHealth < health ? coins / 2 : coins, shown);
            coins = shown;
            health = mode.PlayerHealth;
            // Each heart slot shows exactly one of its full and empty images.
            Assert.All(Enumerable.Range(0, FightGameMode.MAX_HP), i => Assert.NotEqual(mode.hearts[i].enabled, mode.emptyHearts[i].enabled));
            Assert.Equal(mode.PlayerHealth, mode.hearts.Count(heart => heart.enabled));
        }

        Assert.True(lost > 0);
        Assert.Equal(0, mode.PlayerHealth);
        Assert.True(mode.loseGroup.activeSelf && !mode.winGroup.activeSelf);
        string screen = game.Screen();
        Assert.Contains("/coinsEarnedLabel: 0", screen);
        // The only wrong letter was the "1", so accuracy is (typed - 1) / typed over every letter
        // typed.
        Assert.Contains("/accuracyLabel: " + Accuracy(typed), screen);
        Assert.True(WaitFor(game, () => mode.leaveButton.gameObject.activeSelf, 3f));

        game.Execute("call FightGameMode.InitializeFightGameMode");
        game.Frame();
        screen = game.Screen();
        // A new round hides the end panel, so none of its labels are on screen.
        Assert.All(new[] { "bestStreakLabel", "coinsEarnedLabel", "ninjasDefeatedLabel", "accuracyLabel" }, label => Assert.DoesNotContain(label, screen));
        Assert.Equal("0", mode.coinsLabel.text);
        Assert.True(mode.hearts.All(heart => heart.enabled) && !mode.emptyHearts.Any(heart => heart.enabled));
        Assert.True(WaitFor(game, () => game.Screen().Contains("FightGameMode/word"), 5f));
        Assert.Empty(Engine.Errors);
    }

    // The player's character (kung fu body and head) with its accessory, the wizard hat, placed as
    // characterData says for that body, on a system that writes decimals with a comma too; the round's two
    // ninjas; the player moved into the round, on a restart too; one-time particles, removed once played, and
    // the level-up particles.
    [Fact]
    public void FightManagerMakesThePlayerAndTheNinjasAndPlaysParticles()
    {
        // Play.Dispose puts CurrentCulture back after the test.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game game = StartMiniGame();
        var fight = One<FightManager>();
        CharacterScript player = fight.player;
        Assert.Equal("The_Player", player.name);
        Assert.Equal(FightManager.PLAYER_CHATFU_POSITION, player.transform.localPosition);
        Assert.Equal(new[] { Avatar.AT_KungFuMale, Avatar.AT_KungFuMale }, new[] { player.GetBodyType(), player.GetHeadType() });
        Assert.Equal("char_kFuMale_body(Clone)", player.body.name);
        Assert.Equal(AccessoryInfo.AccessoryType.WizardHat, player.accessoryType);
        Assert.Equal("wizardHat(Clone)", player.accessory.name);
        // The offsets are read from the private field that holds what characterData sets.
        var offsets = (Dictionary<Avatar, Vector3>)SceneWiring.Get(fight.accessoryInfo[(int)AccessoryInfo.AccessoryType.WizardHat], "offsetOverrides");
        Assert.Equal(new Vector3(0f, 0.52f, 0f), offsets[Avatar.AT_KungFuMale]);

        game.Execute("call FightGameMode.InitializeFightGameMode");
        game.Wait(0.5f);
        Assert.Equal(FightManager.PLAYER_NINJAS, player.transform.localPosition);
        CharacterScript[] ninjas = { fight.actors[(int)FightManager.Characters.C_Ninja0], fight.actors[(int)FightManager.Characters.C_Ninja1] };
        Assert.Equal(new[] { "Ninja0", "Ninja1" }, ninjas.Select(n => n.name));
        Assert.Equal(new[] { Avatar.AT_NinjaGame, Avatar.AT_NinjaGame2 }, ninjas.Select(n => n.GetBodyType()));
        Assert.Equal(new[] { Avatar.AT_NinjaMale, Avatar.AT_NinjaFemale }, ninjas.Select(n => n.GetHeadType()));
        Assert.All(ninjas, n => Assert.True(n.isNinja && n.gameObject.activeInHierarchy));

        // Lost untouched, the player is still where the round put him: a new round gets going all the same
        var mode = One<FightGameMode>();
        // Untouched, the ninjas' hits end the round within its 45 s.
        Assert.True(WaitFor(game, () => mode.CurrentGameState == FightGameMode.eGameState.Lose, 45f));
        game.Execute("call FightGameMode.InitializeFightGameMode");
        Assert.True(WaitFor(game, () => mode.CurrentGameState == FightGameMode.eGameState.Playing, 3f));

        game.Execute("call FightManager.PlayerWin");
        game.Execute("call FightManager.LevelUp");
        game.Frame();
        // A copy, because the list empties once its particles have played.
        List<ParticleSystem> particles = fight.oneTimeParticles.ToList();
        Assert.Equal(new[] { "pfx_powerUp_rays(Clone)", "pfx_powerUp_smoke(Clone)" }, particles.Select(p => p.name));
        Assert.All(particles, p => Assert.True(p.isPlaying && p.transform.localPosition == player.transform.localPosition));
        Assert.True(fight.levelUpParticles.isPlaying);
        Assert.Equal(player.transform.localPosition, fight.levelUpParticles.transform.localPosition);
        particles.ForEach(p => p.Stop());
        game.Frame();
        Assert.Empty(fight.oneTimeParticles);
        // The stopped particles were destroyed, which Unity reports as == null.
        Assert.All(particles, p => Assert.True(p == null));

        // A character with a body and no head yet lives on; the skeleton's head, with no height of its own, and
        // the last avatar, which wraps to none
        var character = UnityEngine.Object.Instantiate((GameObject)SceneWiring.Get(fight, "CharacterPrefab")).GetComponent<CharacterScript>();
        character.LoadBody(Avatar.AT_WrestlerMale);
        game.Frame();
        character.LoadHead(Avatar.AT_Skeleton);
        Assert.Equal(0f, character.GetHeight());
        // AT_NinjaGame2 is the last avatar, so the next one wraps to AT_None.
        Assert.Equal(Avatar.AT_None, CharacterScript.NextAvatar(Avatar.AT_NinjaGame2));
        Assert.Empty(Engine.Errors);
    }
}

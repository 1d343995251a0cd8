/*
 * Tests that drive the game the way a player would and then check what was saved. Play's helpers
 * send "call Type.Method" commands, and the tests read the rendered screen text line by line,
 * where one line can hold every clone's value joined by " | ". Play's constructor sets the save
 * folder once per test. So a second Start() in the same test loads the save that the first game
 * wrote, and this is how each test checks what survives a restart. Each test ends by asserting
 * that the engine logged no errors.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The player's progress: the profile tabs, missions, XP and level-up, the save kept across starts, sound and music.
public class ProgressTests : Play
{
    // The Dojo's profile, tab by tab: the figures that each tab's button shows, and no other tab's.
    static string Profile(Game game)
    {
        // The Dojo button is tapped before its Profile button, the same order a player would tap
        // them.
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.ProfileButtonPressed");
        string shown = "";
        // Every tab in turn is opened. Its "Tab/" lines are taken from the screen, and each must
        // start with that tab's own name, which proves the other tabs' figures are hidden.
        foreach (string tab in new[] { "Level", "Ranking", "Bests", "Currency", "Words", "Dojo" })
        {
            game.Execute("call NinjasUI." + tab + "TabButtonPressed");
            // Screen lines are joined by Environment.NewLine, so splitting on it gives one line
            // per shown text.
            var figures = game.Screen().Split(Environment.NewLine).Where(line => line.Contains("Tab/")).ToList();
            Assert.All(figures, line => Assert.StartsWith(tab + "Tab/", line));
            // A newline follows every block, even an empty one, so every figure line ends in a
            // newline. The callers' Contains checks add that newline to pin the whole value:
            // "missionsCompleted: 1" plus a newline cannot match "missionsCompleted: 10".
            shown += string.Join(Environment.NewLine, figures) + Environment.NewLine;
        }
        return shown;
    }

    // "current/target" of that mission in the open mission list, or null when the list does not show it.
    static string Progress(Game game, string mission)
    {
        string[] lines = game.Screen().Split(Environment.NewLine);
        // Finds the first "MissionItem(Clone)/<text>: " line and keeps everything after the first
        // ": ". Split with a count of 2 leaves any later colons inside the value. The rest is
        // split on " | " into one entry per listed mission, or an empty array when no such line is
        // shown.
        string[] Column(string text) => lines.FirstOrDefault(line => line.StartsWith("MissionItem(Clone)/" + text + ": "))?.Split(": ", 2)[1].Split(" | ") ?? new string[0];
        int at = Array.IndexOf(Column("descriptionText"), mission);
        // The description's position picks the same position in the current and target columns, so
        // this relies on the three lines listing missions in the same order. With two missions,
        // for example, a match at index 1 returns currValueText[1] + "/" + targetValueText[1],
        // such as "2000/5000".
        return at < 0 ? null : Column("currValueText")[at] + "/" + Column("targetValueText")[at];
    }

    [Fact]
    public void ProfileTabsShowWhatWasPlayedAndBoughtAndKeepItAfterARestart()
    {
        Game game = Start();
        StartRound(game);
        // Each of two opponents in turn must be assigned within 5 seconds. Its word is then typed,
        // and one frame lets the game take the keys before the next check.
        for (int i = 0; i < 2; i++)
        {
            Assert.True(WaitFor(game, () => OpponentWord() != null, 5f));
            game.Type(OpponentWord());
            game.Frame();
        }
        // The round goes on for up to 20 seconds until the game counts one ninja attack, which the
        // Bests tab then shows as totalNinjaAttacks 1.
        Assert.True(WaitFor(game, () => One<GameLoop>().NinjaAttacks == 1, 20f));
        GiveUp(game);
        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.dojoButtonPressed");
        // Buying NinjaStarButton#1 with coins is what gives the 500 coins used in the Dojo and the
        // 5 stars the profile shows.
        game.Execute("call NinjasUI.GetNinjaStarsButtonPressed");
        game.Execute("call NinjaStarButton#1.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        game.Execute("call NinjasUI.MainMenuButtonPressed");

        string profile = Profile(game);
        // The XP and total-coin figures are read from their managers rather than written as
        // numbers, because they depend on what the round paid out.
        foreach (string figure in new[] { "LevelTab/levelTitle: Level 0", "LevelTab/currentXP: " + One<XpManager>().PlayerXPs, "LevelTab/missionsCompleted: 1",
            "BestsTab/totalNinjaAttacks: 1", "BestsTab/totalNinjasDefeated: 2", "BestsTab/roundStreak: 1",
            "CurrencyTab/totalCoinsCollected: " + One<CoinsManager>().TotalCoins, "CurrencyTab/coinsUsedinDojo: 500",
            "WordsTab/wordListsOwnedText: 0", "WordsTab/totalWordsTyped: 2", "WordsTab/wordStreak: 2", "DojoTab/ninjaStarsCollected: 5" })
            Assert.Contains(figure + Environment.NewLine, profile);

        game = Start();
        // After the restart the saved profile must match the earlier one exactly, tab by tab and
        // line by line.
        Assert.Equal(profile, Profile(game));
        Assert.Empty(Engine.Errors);
    }

    // A short row in the missions' file is passed over.
    [Fact]
    public void APurchaseCompletesMissionsWithTheirRewardsPopupsAndCompletedList()
    {
        // StartWithRow puts the row back out of the file once Start returns, so only this start
        // reads the extra mission row.
        Game game = StartWithRow("Missions/MissionList1", "99;Short;1;1;Store;None;Short;Too short.");
        // A new player holds 1000 coins, as the corrupt-save test shows. Adding 1000 more makes
        // the 2000 that the coin mission reads below.
        game.Execute("call CoinsManager.DebugAddPlayerCoins 1000");
        game.Execute("call NinjasUI.missionsButtonPressed");
        Assert.Equal("0/1", Progress(game, "Win your first round."));
        game.Execute("call NinjasUI.ShowScrollViewOtherButton");
        Assert.Equal("2000/5000", Progress(game, "Earn 5000 coins in total."));
        game.Execute("call NinjasUI.ShowScrollViewDojoButton");
        Assert.Equal("0/1", Progress(game, "Buy a word list."));
        // The Dojo view lists only Dojo missions, so the round mission found in the first view is
        // absent here.
        Assert.Null(Progress(game, "Win your first round."));
        game.Execute("call NinjasUI.missionsButtonPressed");

        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.WordListButtonPressed");
        // This buys WordListButton#2. Its price is the 1500 in the sum below.
        game.Execute("call WordListButton#2.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        string screen = game.Screen();
        // A single purchase completes two missions, and both popups are on screen together.
        Assert.Contains("AchievementItem_Word Nerd/descriptionText: Buy a word list.", screen);
        Assert.Contains("AchievementItem_First Purchase/descriptionText: Buy anything in the Dojo.", screen);
        // 2000 - 1500 for the list, 10 coins and 25 XP for each mission.
        Assert.Contains("DojoCoinsText: 520" + Environment.NewLine, screen);
        // 25 XP for each of the two completed missions.
        Assert.Equal(50, One<XpManager>().PlayerXPs);
        game.Wait(4f);
        // Four seconds later both popups have closed.
        Assert.DoesNotContain("AchievementItem", game.Screen());

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.missionsButtonPressed");
        game.Execute("call NinjasUI.ShowScrollViewCompletedButton");
        Assert.Equal("1/1", Progress(game, "Buy anything in the Dojo."));
        game.Execute("call NinjasUI.ShowScrollViewDojoButton");
        // The completed word-list mission leaves the Dojo view. The every-list mission counts 1 of
        // its 15.
        Assert.Null(Progress(game, "Buy a word list."));
        Assert.Equal("1/15", Progress(game, "Buy every word list."));

        // At the next start they are still completed, and not rewarded again.
        game = Start();
        game.Execute("call NinjasUI.missionsButtonPressed");
        game.Execute("call NinjasUI.ShowScrollViewCompletedButton");
        Assert.NotNull(Progress(game, "Buy a word list."));
        // XP is still the 50 from before the restart, so loading completed missions does not pay
        // their rewards again.
        Assert.Equal(50, One<XpManager>().PlayerXPs);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelUpPanelPausesTheRoundAndPutsItsUnlocksOnSale()
    {
        Game game = Start();
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.AccessorySelectButtonPressed");
        // Before any level-up, the locked accessories show the levels that unlock them.
        Assert.Contains("lockedObject/levelText: 1 | 1 | 2 |", game.Screen());
        game.Execute("call NinjasUI.MainMenuButtonPressed");
        StartRound(game);
        game.Wait(1f);
        // Single throws unless exactly one round timer line is on screen.
        string Timer() => game.Screen().Split(Environment.NewLine).Single(line => line.StartsWith("GUIInGame/roundTimerUI: "));

        // 60 XP is past level 1, so the level panel opens during the round.
        game.Execute("call XpManager.DebugAddXp 60");
        string panel = game.Screen();
        foreach (string text in new[] { "LevelText: Level 1", "MessageText: Welcome, young ninja. Your training has begun!", "RewardCoinText: x 1000 Coins",
            "RewardPowerupText: None Unlocked", "UnlockCharacterText: Rex the Wrestler", "UnlockAccessoryText: Top Hat, Aviators", "UnlockArenaText: None" })
            Assert.Contains("levelPanel/" + text + Environment.NewLine, panel);
        // The XP beyond the level's 50 is kept.
        Assert.Equal(10, One<XpManager>().PlayerXPs);
        string paused = Timer();
        game.Wait(2f);
        // The timer text does not change over two seconds, which shows the panel has paused the
        // round.
        Assert.Equal(paused, Timer());
        game.Execute("call NinjasUI.UpdateGameContinue");
        game.Wait(1f);
        Assert.NotEqual(paused, Timer());

        GiveUp(game);
        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.AccessorySelectButtonPressed");
        // Level 1 unlocked two accessories, now priced at 300 each. Only the level-2 lock is still
        // shown.
        Assert.Contains("unpurchasedObject/costText: 300 | 300" + Environment.NewLine, game.Screen());
        Assert.Contains("lockedObject/levelText: 2 |", game.Screen());
        game.Execute("call AccessoryButton#1.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        // Buying the accessory also puts it on the character's head.
        Assert.Equal(CharacterManager.AcccessoryType.TopHat, One<Character>().CharHeadAccType);
        Assert.Empty(Engine.Errors);
    }

    // The Dojo's lists are built once the save is loaded: what was bought is still owned and offered after a restart.
    [Fact]
    public void ProgressPurchasesAndEquippedItemsComeBackAtTheNextStart()
    {
        Game game = Start();
        // Up to level 5, with 15000 coins of level rewards.
        foreach (int xp in new[] { 50, 250, 250, 250, 500 }) game.Execute("call XpManager.DebugAddXp " + xp);
        game.Execute("call NinjasUI.dojoButtonPressed");
        // Each entry lists NinjasUI panel buttons to tap in order, with the button of the item to
        // buy as its last word.
        foreach (string item in new[] { "WordListButtonPressed WordListButton#2", "CharacterSelectionButtonPressed CharacterSelectButtonPressed CharacterButton#2",
            "CharacterSelectionButtonPressed AccessorySelectButtonPressed AccessoryButton#1", "ArenaSelectionButtonPressed ArenaButton#1",
            "UpgradeButtonPressed UpgradeButton#1", "GetNinjaStarsButtonPressed NinjaStarButton#0", "GetNinjaStarsButtonPressed NinjaStarButton#1" })
        {
            string[] taps = item.Split(' ');
            foreach (string panel in taps.SkipLast(1)) game.Execute("call NinjasUI." + panel);
            game.Execute("call " + taps.Last() + ".OnSelect");
            game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
            // Going back to the Dojo menu after each purchase lets the next entry's taps start
            // from the same place.
            game.Execute("call NinjasUI.BackDojoMenuButtonPressed");
        }
        // The Dojo bar's coins, XP and stars are captured before the restart so they can be
        // compared after it.
        string[] bar = { "DojoCoinsText: " + One<CoinsManager>().PlayerCoins, "DojoXpText: " + One<XpManager>().PlayerXPs, "DojoStarsText: " + One<NinjaStarManager>().PlayerNinjaStars };
        game.Execute("call NinjasUI.MainMenuButtonPressed");

        game = Start();
        // The restart brings back the level, the equipped character, accessory, arena and upgrade,
        // and the star doubler.
        Assert.Equal(5, One<LevelManager>().CurrLevel);
        Assert.Equal(CharacterManager.CharacterType.WrestlerMale01, One<Character>().CharBodyType);
        Assert.Equal(CharacterManager.AcccessoryType.TopHat, One<Character>().CharHeadAccType);
        Assert.Equal(ArenaSettingManager.Arena.alleyWay, One<ArenaSettingManager>().CurrentArena);
        Assert.Equal(UpgradesManager.Upgrade.PowerUp4, One<UpgradesManager>().ActiveUpgrade);
        Assert.True(One<NinjaStarManager>().NinjaStarDoubler);
        game.Execute("call NinjasUI.fightButtonPressed");
        // The fight screen's word-list line shows the lists that can be picked, now including the
        // bought one.
        Assert.Contains("General | Pop Culture | Sports" + Environment.NewLine, game.Screen());
        game.Execute("call NinjasUI.MainMenuButtonPressed");

        string profile = Profile(game);
        foreach (string owned in bar.Select(text => "NinjasUICanvas/" + text).Concat(new[] { "WordsTab/wordListsOwnedText: 1", "DojoTab/upgradesPurchased: 1", "DojoTab/ninjaStarsCollected: 5",
            "DojoTab/accessoriesPurchased: 1", "DojoTab/charactersPurchased: 1", "DojoTab/arenasPurchased: 1" }))
            Assert.Contains(owned + Environment.NewLine, profile + game.Screen());
        game.Execute("call NinjasUI.BackDojoMenuButtonPressed");
        game.Execute("call NinjasUI.GetNinjaStarsButtonPressed");
        // Only the first star button shows one purchase.
        Assert.Contains("NinjaStarButton(Clone)/numPurchasedText: 1 | 0 | 0 | 0 | 0" + Environment.NewLine, game.Screen());
        // The star doubler is owned: a tap does not sell it again.
        game.Execute("call NinjaStarButton#0.OnSelect");
        Assert.Null(One<PurchaseSelection>().NinjaStarButtonType);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ACorruptSaveStartsANewPlayer()
    {
        Game game = Start();
        game.Execute("call XpManager.DebugAddXp 60");
        // The earlier line made a save exist, and this overwrites it with text that cannot be read
        // as one.
        File.WriteAllText(SaveFile, "{ not a save");

        game = Start();
        // The next start falls back to a new player: level 0, 0 XP and 1000 coins.
        Assert.Contains("LevelTab/levelTitle: Level 0" + Environment.NewLine + "LevelTab/currentXP: 0" + Environment.NewLine, Profile(game));
        Assert.Contains("NinjasUICanvas/DojoCoinsText: 1000" + Environment.NewLine, game.Screen());
        // The next save replaces the corrupt one.
        game.Execute("call CoinsManager.DebugAddPlayerCoins 500");
        // One<> reads the engine's active components, so the game that Start returns need not be
        // kept.
        Start();
        // 1000 starting coins plus the 500 added after the corrupt start.
        Assert.Equal(1500, One<CoinsManager>().PlayerCoins);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SoundAndMusicSwitchOffAndOnAndStayAsLeftAtTheNextStart()
    {
        Game game = Start();
        NinjasUI ui = One<NinjasUI>();
        AudioSource music = One<MusicManager>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // Both crosses are hidden while sound and music are on.
        Assert.False(ui.musicCrossToggle.activeSelf || ui.sfxCrossToggle.activeSelf);

        game.Execute("call AudioManager.toggleSfx");
        game.Execute("call MusicManager.toggleMusic");
        // The music fades out before it stops.
        game.Wait(2f);
        Assert.False(music.isPlaying);
        Assert.True(ui.musicCrossToggle.activeSelf && ui.sfxCrossToggle.activeSelf);
        game.Execute("call NinjasUI.dojoButtonPressed");
        // With sound effects off, the canvas's click sound does not play when the Dojo button is
        // tapped.
        Assert.False(((AudioItem)SceneWiring.Get(ui, "GUICanvasAudioItem")).GetComponent<AudioSource>().isPlaying);

        game = Start();
        ui = One<NinjasUI>();
        music = One<MusicManager>().GetComponent<AudioSource>();
        // The restart keeps both switched off, and the music does not start.
        Assert.False(One<AudioManager>().SFXEnabled || One<MusicManager>().MFXEnabled || music.isPlaying);
        Assert.True(ui.musicCrossToggle.activeSelf && ui.sfxCrossToggle.activeSelf);
        game.Execute("call AudioManager.toggleSfx");
        game.Execute("call MusicManager.toggleMusic");
        Assert.True(music.isPlaying);
        Assert.False(ui.musicCrossToggle.activeSelf || ui.sfxCrossToggle.activeSelf);
        game.Execute("call NinjasUI.dojoButtonPressed");
        Assert.True(((AudioItem)SceneWiring.Get(ui, "GUICanvasAudioItem")).GetComponent<AudioSource>().isPlaying);

        // A level-up's jingle while the round's music comes in quiets it, and the round's music still comes in.
        game = Start();
        // The second restart saved both switched back on.
        Assert.True(One<AudioManager>().SFXEnabled && One<MusicManager>().MFXEnabled);
        StartRound(game);
        // The level-up happens while the round is starting, and the level-up jingle comes with it.
        game.Execute("call XpManager.DebugAddXp 60");
        game.Wait(1f);
        Assert.Same(One<MusicManager>().GameMusicLoop, One<MusicManager>().CurrentMusic);
        Assert.True(One<MusicManager>().GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Engine.Errors);
    }
}

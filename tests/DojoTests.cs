/*
 * Each test drives the game through Game.Execute, which calls a named component method; a # suffix
 * picks one of several components of the same type, matching the index given to One. The results
 * are read from three places: the text that Screen renders, the components that One finds, and the
 * save file read back through Saved. Calling Start a second time within one test stands for a
 * restart, so state that must persist is checked after it. Every test ends by asserting that
 * Engine.Errors is empty, so a logged error fails a test even when the visible result is right.
 * Prices, coin totals and star counts are asserted as exact numbers, so changing a price or a new
 * player's 1000 coins breaks these tests.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The Dojo: word lists, characters, accessories, arenas, upgrades and ninja-star packs listed, bought with
// coins, locked by level, worn and used; and in-app purchase: unpaid, paid by the store, restored.
public class DojoTests : Play
{
    // The save as the game wrote it.
    static SaveStateData Saved() => JsonUtility.FromJson<SaveStateData>(File.ReadAllText(SaveFile));

    // That line on the screen.
    static void Shows(Game game, string line) => Assert.Contains(line + Environment.NewLine, game.Screen());

    // Whether the purchase panel is open.
    static bool PurchaseOpen() => Shown(One<NinjasUI>(), "PurchasePanel");

    [Fact]
    public void WordListBoughtWithCoinsIsOfferedInTheRound()
    {
        Game game = Start();
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.WordListButtonPressed");
        // Only the unpurchased word lists show a cost, and the costs are joined with | on one
        // line; this pins the three prices that a new player sees.
        Assert.Contains("unpurchasedObject/costText: 1500 | 1500 | 2000 |", game.Screen());

        // Sports costs 1500, a new player has 1000: the insufficient-funds panel, nothing taken.
        game.Execute("call WordListButton#2.OnSelect");
        // Shows matches only text that ends a screen line, so the item title must be exactly
        // Sports.
        Shows(game, "itemTitle: Sports");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Shows(game, "NinjasUICanvas/TitleText: Insufficient Funds");
        Shows(game, "DojoCoinsText: 1000");
        Assert.Empty(Saved().CoinData.CoinPurchaseIDs);

        // 5000 added to 1000 covers the 1500 price, and the selection stays open, so a second tap
        // of the coin button buys Sports without selecting it again.
        game.Execute("call CoinsManager.DebugAddPlayerCoins 5000");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Shows(game, "PurchaseText: Your purchase was successful! Thank you!");
        // CoinsUsedDojo equals the price of the single purchase so far.
        Assert.Equal(1500, One<CoinsManager>().CoinsUsedDojo);
        // Once Sports is bought, its 1500 drops out of the cost line, leaving 1500 | 2000.
        Assert.Contains("unpurchasedObject/costText: 1500 | 2000 |", game.Screen());
        Assert.Equal(new[] { "2_wordlist_sports" }, Saved().CoinData.CoinPurchaseIDs);
        Assert.Equal(1, One<MissionsManager>().CalculateDojoItemsBought());

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.fightButtonPressed");
        // Because Shows needs the line to end here, Sports must be the last choice, after General
        // and Pop Culture.
        Shows(game, "General | Pop Culture | Sports");
        Assert.Empty(Engine.Errors);
    }

    // A locked item's tap opens no purchase; unlocked by level, it is bought and loaded, and counts as owned in use.
    [Fact]
    public void CharactersAndArenasUnlockByLevelAndTheBoughtOnesAreLoaded()
    {
        Game game = Start();
        game.Execute("call CoinsManager.DebugAddPlayerCoins 2500");
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectButtonPressed");
        // A new player sees levels 1, 2 and 3 on the locked characters, so tapping button 2 must
        // leave the purchase panel shut.
        Assert.Contains("lockedObject/levelText: 1 | 2 | 3 |", game.Screen());
        game.Execute("call CharacterButton#2.OnSelect");
        Assert.False(PurchaseOpen());
        // Button 1 loads KFuFemale01 without taking coins: CoinsUsedDojo is later exactly 750, the
        // price of the one character bought.
        game.Execute("call CharacterButton#1.OnSelect");
        Assert.Equal(CharacterManager.CharacterType.KFuFemale01, One<Character>().CharBodyType);
        Assert.Equal("1_char_kungfufemale01_body(Clone)", One<Character>().body.name);

        // The level is set directly, and reopening the selection redraws the buttons, so at level
        // 5 the locks give way to the prices 750 and 1000.
        One<LevelManager>().CurrLevel = 5;
        game.Execute("call NinjasUI.CharacterSelectButtonPressed");
        Assert.Contains("unpurchasedObject/costText: 750 | 1000 |", game.Screen());
        game.Execute("call CharacterButton#2.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Assert.Equal(CharacterManager.CharacterType.WrestlerMale01, One<Character>().CharBodyType);
        Assert.Equal("2_char_wrestlermale01_body(Clone)", One<Character>().body.name);
        Assert.Equal(750, One<CoinsManager>().CoinsUsedDojo);

        game.Execute("call NinjasUI.BackDojoMenuButtonPressed");
        game.Execute("call NinjasUI.ArenaSelectionButtonPressed");
        // Arenas lock at levels 10 and 15, so at level 5 arena 2 stays locked.
        Shows(game, "lockedObject/levelText: 10 | 15");
        game.Execute("call ArenaButton#2.OnSelect");
        Assert.False(PurchaseOpen());
        game.Execute("call ArenaButton#1.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        // In Unity, Destroy takes effect at the end of a frame, so one frame runs before the old
        // arena can be missing from Find.
        game.Frame();
        Assert.Equal(ArenaSettingManager.Arena.alleyWay, One<ArenaSettingManager>().CurrentArena);
        Assert.NotNull(GameObject.Find("1_arena_alleyway(Clone)"));
        Assert.Null(GameObject.Find("0_arena_dojostudio(Clone)"));
        // 3250 spent in all: 750 for the character plus 2500 for the arena.
        Assert.Equal(3250, One<CoinsManager>().CoinsUsedDojo);
        // Two items count as bought, the character and the arena; loading the first character is
        // not counted.
        Assert.Equal(2, One<MissionsManager>().CalculateDojoItemsBought());
        Assert.Empty(Engine.Errors);
    }

    // The "None" item: it takes off every accessory worn, in the save and after a restart too.
    [Fact]
    public void AccessoryNoneAndResetTakeOffWhatIsWorn()
    {
        Game game = Start();
        One<LevelManager>().CurrLevel = 1;
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.AccessorySelectButtonPressed");
        // Two purchases in a row: the Top Hat fills the head slot and the Aviators fill the face
        // slot, so both are worn at once.
        game.Execute("call AccessoryButton#1.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        game.Execute("call AccessoryButton#2.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Character character = One<Character>();
        Assert.Equal(CharacterManager.AcccessoryType.TopHat, character.CharHeadAccType);
        Assert.Equal(CharacterManager.AcccessoryType.Aviators, character.CharFaceAccType);
        // Saved reads the file, so the head accessory must be written to the save when it is
        // bought.
        Assert.Equal(CharacterManager.AcccessoryType.TopHat, Saved().CharacterData.AccessoryHead);

        // Button 0 clears all three slots (head, face and both) and removes their clones from the
        // scene.
        game.Execute("call AccessoryButton#0.OnSelect");
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharHeadAccType);
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharFaceAccType);
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharBothAccType);
        Assert.Null(GameObject.Find("1_acc_tophat(Clone)"));
        Assert.Null(GameObject.Find("2_acc_aviators(Clone)"));
        CharacterData saved = Saved().CharacterData;
        Assert.Equal(CharacterManager.AcccessoryType.None, saved.AccessoryHead);
        Assert.Equal(CharacterManager.AcccessoryType.None, saved.AccessoryFace);
        Assert.Equal(CharacterManager.AcccessoryType.None, saved.AccessoryBoth);

        // A second Start reads the save back, so the saved None must not put the Top Hat on again.
        game = Start();
        character = One<Character>();
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharHeadAccType);
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharFaceAccType);
        Assert.Null(GameObject.Find("1_acc_tophat(Clone)"));

        // The Top Hat, owned, is worn again without paying; the reset takes it off.
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.AccessorySelectButtonPressed");
        game.Execute("call AccessoryButton#1.OnSelect");
        Assert.Equal(CharacterManager.AcccessoryType.TopHat, character.CharHeadAccType);
        Assert.Equal("1_acc_tophat(Clone)", character.accessoryHead.name);
        // 600 is what the two accessories cost before the restart; wearing the owned Top Hat again
        // costs nothing more, and the total survives the restart through the save.
        Assert.Equal(600, One<CoinsManager>().CoinsUsedDojo);
        // The reset clears the head slot both on the character and in the save.
        game.Execute("call NinjasUI.AccessoryResetButton");
        Assert.Equal(CharacterManager.AcccessoryType.None, character.CharHeadAccType);
        Assert.Equal(CharacterManager.AcccessoryType.None, Saved().CharacterData.AccessoryHead);
        Assert.Empty(Engine.Errors);
    }

    // The accessories' placements are read on a system that writes decimals with a comma, and past a short row;
    // the Dojo's character turns from where it stands.
    [Fact]
    public void AccessoryPlacementsAreReadAndTheCharacterTurns()
    {
        // German culture writes decimals with a comma, so the expected 0.05 proves that placements
        // are parsed independently of the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // StartWithRow adds a two-field row, shorter than the others, to AccessoryData; the
        // Aviators placement must still be found while it is present.
        Game game = StartWithRow("AccessoryData", "KFuMale01;TopHat");
        AccessoryDataInfo aviators = One<AccessoryPlacement>().GetAccessoryInfo(CharacterManager.CharacterType.KFuMale01, CharacterManager.AcccessoryType.Aviators);
        Assert.Equal(new Vector3(0f, 0f, 0.05f), aviators.Position);

        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.CharacterSelectionButtonPressed");
        game.Execute("call NinjasUI.LeftRotation");
        // One left turn must leave the Dojo character at exactly 130 degrees about Y.
        Assert.Equal(Quaternion.Euler(new Vector3(0f, 130f, 0f)), One<CharacterMove>().transform.rotation);
        Assert.Empty(Engine.Errors);
    }

    // An upgrade's tap buys it when for sale, switches to it when owned, does nothing when locked; the one in use
    // counts in the next round (Heart Ninjas: five hearts).
    [Fact]
    public void UpgradeBoughtOrChosenIsUsedInTheNextRound()
    {
        Game game = Start();
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.UpgradeButtonPressed");
        // At a new player's level upgrade 4 is locked, so its tap opens no purchase.
        game.Execute("call UpgradeButton#4.OnSelect");
        Assert.False(PurchaseOpen());

        One<LevelManager>().CurrLevel = 15;
        game.Execute("call CoinsManager.DebugAddPlayerCoins 5000");
        game.Execute("call NinjasUI.UpgradeButtonPressed");
        // At level 15 with 6000 coins, reopening the upgrades redraws button 4 as Heart Ninjas,
        // for sale.
        game.Execute("call UpgradeButton#4.OnSelect");
        Shows(game, "itemTitle: Heart Ninjas");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        // Buying it makes PowerUp3 the upgrade in use at once, and all 6000 coins (1000 to start
        // plus 5000 added) are spent on it.
        Assert.Equal(UpgradesManager.Upgrade.PowerUp3, One<UpgradesManager>().ActiveUpgrade);
        Assert.Equal(6000, One<CoinsManager>().CoinsUsedDojo);

        // Button 0 switches to no upgrade, which is saved as None; button 4 is then owned, so
        // UpgradeButton.OnSelect takes the Purchased branch and switches back without a panel.
        game.Execute("call UpgradeButton#0.OnSelect");
        Assert.Equal(UpgradesManager.Upgrade.None, One<UpgradesManager>().ActiveUpgrade);
        Assert.Equal(UpgradesManager.Upgrade.None, Saved().LevelData.CurrentUpgrade);
        game.Execute("call UpgradeButton#4.OnSelect");
        Assert.Equal(UpgradesManager.Upgrade.PowerUp3, One<UpgradesManager>().ActiveUpgrade);
        Assert.False(PurchaseOpen());

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        StartRound(game);
        // The hearts image of the running round is read from GUIWrangler's heartsUI field.
        Image hearts = (Image)SceneWiring.Get(One<GUIWrangler>(), "heartsUI");
        Assert.Equal("HeartsFive_0", hearts.overrideSprite.name);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Star pack 2 costs 900 and adds 10 stars; the doubler can be bought once, and after that its
    /// tap opens no purchase.
    /// </summary>
    [Fact]
    public void StarPacksAddTheirStarsAndTheDoublerSellsOnce()
    {
        Game game = Start();
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.GetNinjaStarsButtonPressed");
        game.Execute("call NinjaStarButton#2.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Shows(game, "DojoStarsText: 10");
        Assert.Equal(900, One<CoinsManager>().CoinsUsedDojo);
        // Five purchase counts are shown, and only one of them is 1, for the pack just bought.
        Shows(game, "numPurchasedText: 0 | 1 | 0 | 0 | 0");

        game.Execute("call CoinsManager.DebugAddPlayerCoins 5000");
        game.Execute("call NinjaStarButton#0.OnSelect");
        Shows(game, "itemTitle: Star Doubler");
        game.Execute("call PurchaseSelection.PurchaseWithCoinsButton");
        Assert.True(One<NinjaStarManager>().NinjaStarDoubler);
        // Buying the doubler adds no stars, so the count stays at 10.
        Shows(game, "DojoStarsText: 10");
        game.Execute("call NinjaStarButton#0.OnSelect");
        Assert.False(PurchaseOpen());
        Assert.Empty(Engine.Errors);
    }

    // In-app purchase, after a language switch has reloaded the fight scene: the store answers unpaid, then pays for
    // the word list, then answers false to a restore.
    [Fact]
    public void InAppPurchaseUnpaidPaidAndRestored()
    {
        Game game = Start();
        // Switching to French and back reloads the fight scene twice; the 3-second Wait after each
        // switch lets the reload finish before the next call.
        game.Execute("call LanguagePreferredPanel.OpenPanel");
        game.Execute("call LanguagePreferredPanel.FrenchPreferredButton");
        game.Wait(3f);
        game.Execute("call LanguagePreferredPanel.OpenPanel");
        game.Execute("call LanguagePreferredPanel.EnglishPreferredButton");
        game.Wait(3f);
        game.Execute("call NinjasUI.dojoButtonPressed");
        game.Execute("call NinjasUI.WordListButtonPressed");
        game.Execute("call WordListButton#6.OnSelect");
        // The store has not been paid for Books yet, so the purchase fails and the coins stay at
        // 1000.
        game.Execute("call PurchaseSelection.PurchaseAsIAPButton");
        Shows(game, "PurchaseText: Please try again. Your purchase failed.");
        Shows(game, "DojoCoinsText: 1000");
        Assert.False(One<WordListButton>(6).IsPurchased);

        // PayForTest marks the Books product as paid in the test store.
        UnityPurchasing.PayForTest(NinjasGooglePlayIAPManager.iap_books);
        game.Execute("call WordListButton#6.OnSelect");
        game.Execute("call PurchaseSelection.PurchaseAsIAPButton");
        Shows(game, "PurchaseText: Your purchase was successful! Thank you!");
        // Paid for by the store, the list is owned while the coins stay at 1000, so an in-app
        // purchase takes no coins.
        Assert.True(One<WordListButton>(6).IsPurchased);
        Shows(game, "DojoCoinsText: 1000");
        game.Execute("call NinjasUI.RestorePurchasesButton");
        // The restored message is shown even though the store answers the restore with false.
        Shows(game, "PurchaseText: Purchases Restored.");

        game.Execute("call NinjasUI.MainMenuButtonPressed");
        game.Execute("call NinjasUI.fightButtonPressed");
        // Books, bought through the store, is offered in the fight just like a list bought with
        // coins.
        Shows(game, "General | Pop Culture | Books");
        Assert.Empty(Engine.Errors);
    }
}

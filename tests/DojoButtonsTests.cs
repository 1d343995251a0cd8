using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using UnityEngine;
using UnityEngine.UI;

// The Dojo item buttons as their managers set and refresh them, and what a tap on each does.
public class DojoButtonsTests
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    readonly List<Component> scene = new List<Component>();

    public DojoButtonsTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dojo-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        Engine.SceneBuilder = name => { };
        Engine.Boot("dojo");
    }

    // The scene's one component of a type, made on an inactive object with its references wired.
    T Get<T>() where T : Component => (T)Get(typeof(T));

    Component Get(Type type)
    {
        Component c = scene.Find(type.IsInstanceOfType);
        if (c == null)
        {
            c = New(type);
            scene.Add(c);
            Wire(c);
        }
        return c;
    }

    // An item of a list (a button), wired as the prefab and the managers set it.
    T Item<T>() where T : Component
    {
        Component c = New(typeof(T));
        Wire(c);
        return (T)c;
    }

    static Component New(Type type)
    {
        var go = new GameObject(type.Name);
        go.SetActive(false);
        return go.AddComponent(type);
    }

    // Labels, images and objects become children of the component's own; managers are the scene's.
    void Wire(Component c)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                Type type = f.FieldType;
                if (type == typeof(Text) || type == typeof(Image)) f.SetValue(c, Child(c.gameObject, f.Name).AddComponent(type));
                else if (type == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name).AddComponent<Button>().gameObject);
                else if (type.IsSubclassOf(typeof(MonoBehaviour)) && !type.IsAbstract && type.Assembly == typeof(GameLoop).Assembly) f.SetValue(c, Get(type));
            }
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static bool Shown(Component c, string field) => ((GameObject)SceneWiring.Get(c, field)).activeSelf;

    UpgradeButton Upgrade(UpgradesManager.Upgrade type, int level)
    {
        var b = Item<UpgradeButton>();
        b.AttachNinjasUI(Get<NinjasUI>());
        b.AttachCoinsManager(Get<CoinsManager>());
        b.AttachUpgradesManager(Get<UpgradesManager>());
        b.Name = type.ToString();
        b.Cost = 300;
        b.Level = level;
        b.Keyword = type.ToString();
        b.UpgradeType = type;
        Get<UpgradesManager>().upgradeButtons.Add(b.gameObject);
        return b;
    }

    CharacterButton Character(CharacterManager.CharacterType type, string keyword, int level)
    {
        var b = Item<CharacterButton>();
        b.AttachNinjasUI(Get<NinjasUI>());
        b.AttachCharacter(Get<Character>());
        b.AttachCharacterManager(Get<CharacterManager>());
        b.AttachCoinsManager(Get<CoinsManager>());
        b.Cost = 500;
        b.Level = level;
        b.Keyword = keyword;
        b.CharType = type;
        Get<CharacterManager>().characterListButtons.Add(b.gameObject);
        return b;
    }

    [Fact]
    public void CharacterStateFollowsLevelPurchasesAndWhatIsWorn()
    {
        Get<LevelManager>().CurrLevel = 3;
        Get<Character>().CharBodyType = CharacterManager.CharacterType.Robot01;
        Get<CoinsManager>().CoinPurchaseIDs.Add("8_char_wrestlermale03");
        var worn = Character(CharacterManager.CharacterType.Robot01, "7_char_robot01", 6);
        var free = Character(CharacterManager.CharacterType.KFuFemale01, CharacterManager.characterKeywords[1], 0);
        var bought = Character(CharacterManager.CharacterType.WrestlerMale03, "8_char_wrestlermale03", 9);
        var locked = Character(CharacterManager.CharacterType.Troll01, "15_char_troll01", 4);
        var forSale = Character(CharacterManager.CharacterType.PunkMale01, "6_char_punkmale01", 3);

        Get<CharacterManager>().RefreshCharBtnStates();

        Assert.Equal(CharacterManager.CharacterButtonUIState.Active, worn.characterButtonState);
        Assert.Equal(CharacterManager.CharacterButtonUIState.Purchased, free.characterButtonState);
        Assert.Equal(CharacterManager.CharacterButtonUIState.Purchased, bought.characterButtonState);
        Assert.Equal(CharacterManager.CharacterButtonUIState.Locked, locked.characterButtonState);
        Assert.Equal(CharacterManager.CharacterButtonUIState.Unpurchased, forSale.characterButtonState);
        Assert.True(worn.IsPurchased && bought.IsPurchased && !forSale.IsPurchased);
        Assert.True(Shown(locked, "lockedObject") && !Shown(locked, "unpurchasedObject"));
        Assert.True(Shown(worn, "activeObject") && !Shown(worn, "purchasedObject"));

        locked.OnSelect();
        Assert.Null(Get<PurchaseSelection>().CharButtonType);
        forSale.OnSelect();
        Assert.Same(forSale, Get<PurchaseSelection>().CharButtonType);
        Assert.Equal("6_char_punkmale01", Get<PurchaseSelection>().ItemId);
        Assert.Equal(500, Get<PurchaseSelection>().CoinCost);
    }

    [Fact]
    public void UpgradeTapBuysOrEquipsByState()
    {
        Get<LevelManager>().CurrLevel = 2;
        Get<UpgradesManager>().ActiveUpgrade = UpgradesManager.Upgrade.PowerUp1;
        Get<SaveGameManager>().gameObject.SetActive(true);
        var none = Upgrade(UpgradesManager.Upgrade.None, 0);
        var inUse = Upgrade(UpgradesManager.Upgrade.PowerUp1, 1);
        var locked = Upgrade(UpgradesManager.Upgrade.PowerUp2, 5);
        var forSale = Upgrade(UpgradesManager.Upgrade.PowerUp3, 2);
        Get<UpgradesManager>().RefreshButtonStates();
        PurchaseSelection purchase = Get<PurchaseSelection>();

        locked.OnSelect();
        inUse.OnSelect();
        Assert.Null(purchase.UpgradeButtonType);
        Assert.Equal(UpgradesManager.Upgrade.PowerUp1, Get<UpgradesManager>().ActiveUpgrade);

        none.OnSelect();
        Assert.Equal(UpgradesManager.Upgrade.None, Get<UpgradesManager>().ActiveUpgrade);
        Assert.Equal(UpgradesManager.UpgradeButtonUIState.Active, none.ButtonState);
        Assert.Equal(UpgradesManager.UpgradeButtonUIState.Purchased, inUse.ButtonState);

        forSale.OnSelect();
        Assert.Same(forSale, purchase.UpgradeButtonType);
        Assert.Equal(UpgradesManager.Upgrade.None, Get<UpgradesManager>().ActiveUpgrade);
        purchase.UpdateButtonState();
        Assert.Equal(UpgradesManager.Upgrade.PowerUp3, Get<UpgradesManager>().ActiveUpgrade);
        Assert.Equal(UpgradesManager.UpgradeButtonUIState.Active, forSale.ButtonState);
        Assert.Equal(UpgradesManager.UpgradeButtonUIState.Purchased, none.ButtonState);
        Assert.Equal(UpgradesManager.UpgradeButtonUIState.Locked, locked.ButtonState);
    }

    [Fact]
    public void BoughtWordListAndArenaInUseCountAsOwned()
    {
        var general = Item<WordListButton>();
        var sports = Item<WordListButton>();
        general.Keyword = WordListsManager.wordListsKeywords[0];
        sports.Keyword = WordListsManager.wordListsKeywords[2];
        sports.Cost = 200;
        foreach (var b in new[] { general, sports })
        {
            b.AttachNinjasUI(Get<NinjasUI>());
            b.AttachCoinsManager(Get<CoinsManager>());
            Get<WordListsManager>().wordListButtons.Add(b.gameObject);
        }
        var arena = Item<ArenaButton>();
        arena.Arena = ArenaSettingManager.Arena.zenGarden;
        arena.Level = 8;
        Get<ArenaSettingManager>().arenaListButtons.Add(arena.gameObject);
        Get<ArenaSettingManager>().CurrentArena = ArenaSettingManager.Arena.zenGarden;

        Get<WordListsManager>().RefreshButtonStates();
        Get<ArenaSettingManager>().RefreshButtonStates();
        Assert.Equal(WordListsManager.WordListButtonUIState.Purchased, general.wlButtonState);
        Assert.Equal(WordListsManager.WordListButtonUIState.Unpurchased, sports.wlButtonState);
        Assert.Equal(ArenaSettingManager.ArenaButtonUIState.Active, arena.arenaButtonState);
        Assert.Equal(1, Get<MissionsManager>().CalculateDojoItemsBought());

        general.OnSelect();
        Assert.Null(Get<PurchaseSelection>().WordButtonType);
        sports.OnSelect();
        Assert.Same(sports, Get<PurchaseSelection>().WordButtonType);
        Get<PurchaseSelection>().UpdateButtonState();
        Assert.Equal(WordListsManager.WordListButtonUIState.Purchased, sports.wlButtonState);
        Assert.Equal(2, Get<MissionsManager>().CalculateDojoItemsBought());
    }

    [Fact]
    public void StarPackAddsStarsAndDoublerSellsOnce()
    {
        NinjaStarManager stars = Get<NinjaStarManager>();
        PurchaseSelection purchase = Get<PurchaseSelection>();
        var pack = Item<NinjaStarButton>();
        var doubler = Item<NinjaStarButton>();
        foreach (var b in new[] { pack, doubler })
        {
            b.AttachNinjaStarManager(stars);
            b.AttachNinjasUI(Get<NinjasUI>());
        }
        pack.NinjaStarID = NinjaStarManager.ninjaStarsIDs[2];
        pack.NinjaStarsNum = 10;
        pack.NinjaStarsCoins = 50;
        doubler.NinjaStarID = NinjaStarManager.ninjaStarsIDs[0];
        stars.StarPack2_NumPurchased = 2;
        pack.UpdateNumPurchasedText();
        pack.ChangeButtonState();
        doubler.ChangeButtonState();

        pack.OnSelect();
        Assert.Equal("10 Ninja Stars", purchase.ItemId);
        Assert.Equal(50, purchase.CoinCost);
        purchase.UpdateButtonState();
        Assert.Equal(10, stars.PlayerNinjaStars);
        Assert.Equal(3, stars.StarPack2_NumPurchased);
        Assert.Equal(0, stars.StarPack1_NumPurchased);
        Assert.Equal("3", ((Text)SceneWiring.Get(pack, "numPurchasedText")).text);

        Assert.True(Shown(doubler, "unpurchasedObject"));
        doubler.OnSelect();
        purchase.UpdateButtonState();
        Assert.True(stars.NinjaStarDoubler);
        Assert.Equal(10, stars.PlayerNinjaStars);
        Assert.True(Shown(doubler, "purchasedObject") && !Shown(doubler, "unpurchasedObject"));
        purchase.NinjaStarButtonType = null;
        doubler.OnSelect();
        Assert.Null(purchase.NinjaStarButtonType);
    }
}

// The game's scenes, built by name as their scene files would hold them: the components on objects named
// as the code finds them, with every reference the code reads set (SceneWiring does the plain ones).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the engine's scene builder. Each call makes a scene from nothing, and the scene's
/// objects are placed as root objects.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The three start and load scenes share one layout. The fight scenes and MiniGame call Wire
    /// themselves once all their naming is done. Any other name throws ArgumentException before
    /// anything is placed.
    /// </summary>
    public static void Build(string name)
    {
        // A fresh SceneWiring per build, so named fields, hidden fields and shared components
        // never carry over from the previous scene.
        var w = new SceneWiring();
        switch (name)
        {
            case "gameStart":
            case "loadScene":
            case "loadScene_French":
                SceneManagement(w);
                // Wire comes last because it reads the Name, Under and Hide tables only as it
                // makes each field. Anything registered after it would not take effect.
                w.Wire();
                break;
            case "fightScene":
            case "fightScene_French":
                Fight(w);
                break;
            case "MiniGame":
                MiniGame(w);
                break;
            default:
                throw new ArgumentException("No scene " + name);
        }
    }

    // In every scene: the language, the scene loader, the language panel and the loading screen.
    static void SceneManagement(SceneWiring w)
    {
        // All four components sit on one object and join the shared list. Any other component's
        // field of one of these types is then given these instances.
        w.Place("SceneManagement", null, typeof(SelectedLanguage), typeof(NinjaSceneManagement), typeof(LanguagePreferredPanel), typeof(LoadingScreen));
        // Hide marks "Class.field" keys, so it only affects objects that Make creates for those
        // fields. Objects placed directly are untouched.
        w.Hide("LanguagePreferredPanel.Panel", "LanguagePreferredPanel.description", "LoadingScreen.loadingScreen", "LoadingScreen.blackScreen");
        // The black screen's fade-in animation is not played: its image is opaque from the start.
        w.Name("LoadingScreen.blackimage", c => Image(c.transform, "blackimage", Color.black));
    }

    /// <summary>
    /// Builds a child object holding an Image of the given colour. It is added directly, so Wire
    /// never visits it.
    /// </summary>
    static Image Image(Transform parent, string name, Color color)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        var image = go.AddComponent<Image>();
        image.color = color;
        return image;
    }

    /// <summary>
    /// Every manager is placed before Wire runs, so when a field asks for a manager type it finds
    /// the shared one. For example, a CoinsManager field gets the one on PickupAndCoinManagers.
    /// Place also enqueues in call order, so NinjasUI is wired before the managers placed after it.
    /// </summary>
    static void Fight(SceneWiring w)
    {
        SceneManagement(w);
        // The rate-us panel, beside the language panel, closed.
        w.Place("RateUsPanel", null, typeof(RateUsPanel));
        w.Hide("RateUsPanel.panel", "RateUsPanel.thanksText");
        GameObject camera = w.Place("Main Camera", null, typeof(Camera), typeof(Animator));
        GameObject canvas = w.Place("NinjasUICanvas", null, typeof(DialogueUI), typeof(NinjasUI));
        // These three panels sit under the canvas. NinjasUI's fields are later named to them, so
        // it uses these objects instead of fresh ones.
        GameObject endGame = w.Place("EndGamePanel", canvas.transform, typeof(Animator), typeof(GameOverPanel));
        GameObject rewards = w.Place("rewardsPanel", canvas.transform, typeof(RewardsPanel));
        GameObject profile = w.Place("DojoProfilePanel", canvas.transform, typeof(ProfileTabs));
        w.Place("DojoManagers", null, typeof(WordListsManager), typeof(ArenaSettingManager), typeof(CharacterManager), typeof(UpgradesManager), typeof(NinjaStarManager));
        w.Place("PickupAndCoinManagers", null, typeof(CoinsManager), typeof(XpManager), typeof(PickupsManager));
        w.Place("ProgressionManagers", null, typeof(LevelManager), typeof(MissionsManager));
        w.Place("AudioManager", null, typeof(AudioSource), typeof(AudioManager));
        w.Place("MusicManager", null, typeof(AudioSource), typeof(MusicManager));
        // Player, Character and AccessoryPlacement share one object, and Game's execution order
        // runs AccessoryPlacement before the rest.
        GameObject player = w.Place("Player", null, typeof(Player), typeof(Character), typeof(AccessoryPlacement));
        GameObject left = w.Place("NinjaLeft", null, typeof(Ninja));
        GameObject right = w.Place("NinjaRight", null, typeof(Ninja));
        w.Place("GameManager", null, typeof(SaveGameManager), typeof(GameLoop), typeof(NinjasGooglePlayManager), typeof(NinjasGooglePlayIAPManager), typeof(NinjasUnityAnalyticsManager));

        // The ninjas, their words and spawn points, in [Left, Right] order.
        w.Name("GameLoop.ninjas", new[] { left.GetComponent<Ninja>(), right.GetComponent<Ninja>() });
        // The lambda delays making the two labels until Wire reaches GameLoop.ninjaWordLabels.
        // They are placed under the canvas, not under GameLoop's object.
        w.Name("GameLoop.ninjaWordLabels", c => new[] { Label(canvas.transform, "NinjaWordLeft"), Label(canvas.transform, "NinjaWordRight") });
        // The spawn points are root objects at x = -8 and x = 8, in the same Left, Right order as
        // the ninjas.
        w.Name("GameLoop.ninjaSpawns", c => new[] { Point("NinjaSpawnLeft", -8f), Point("NinjaSpawnRight", 8f) });
        // Only the right ninja's private position is set; the left one keeps its field's initial
        // value.
        SceneWiring.Set(right.GetComponent<Ninja>(), "ninjaPosition", Ninja.NinjaPosition.Right);
        w.Name("NinjasUI.mainCamera", camera);

        // The player's holder, which GameLoop flips to face the opponent, holds the character model.
        GameObject holder = Child(player.transform, "PlayerHolder");
        // Character and XpManager are both given this same object, so whatever one puts under it
        // the other sees.
        GameObject characterHolder = Child(holder.transform, "CharacterHolder");
        w.Name("Player.playerHolder", holder);
        w.Name("Character.characterHolder", characterHolder);
        w.Name("XpManager.characterHolder", characterHolder);

        // The art the code looks up by name: blank sprites with those names.
        w.Name("GUIWrangler.heartImagesThree", SceneWiring.Sprites("HeartsThree_", 4));
        // Sprites(prefix, count) names them prefix plus index from 0. This gives HeartsFive_0 to
        // HeartsFive_5, and HeartsThree_0 to HeartsThree_3 above.
        w.Name("GUIWrangler.heartImagesFive", SceneWiring.Sprites("HeartsFive_", 6));
        // Keyword sprites are named prefix plus keyword, using static lists that are read once,
        // when Fight runs.
        w.Name("NinjasUI.WordListImages", SceneWiring.Sprites("MasterDojoAtlas_WordLists_", WordListsManager.wordListsKeywords));
        w.Name("NinjasUI.CharacterImages", SceneWiring.Sprites("MasterDojoAtlas_", CharacterManager.characterKeywords));
        w.Name("NinjasUI.AccessoryImages", SceneWiring.Sprites("MasterDojoAtlas_", CharacterManager.accessoryKeywords));
        w.Name("NinjasUI.ArenaImages", SceneWiring.Sprites("MasterDojoAtlas_", ArenaSettingManager.arenaKeyword));
        // These keyword lists are instance fields, so they are read through the shared manager at
        // wire time. Append puts a "completed" sprite after the mission keywords.
        w.Name("NinjasUI.UpgradeImages", c => SceneWiring.Sprites("MasterAtlas_", w.Get<UpgradesManager>().upgradeKeywords));
        w.Name("NinjasUI.MissionImages", c => SceneWiring.Sprites("MasterAtlas_Missions_", w.Get<MissionsManager>().missionKeywords.Append("completed")));
        // ToList hands the field a List rather than an array: MissionsYY_0 to MissionsYY_2.
        w.Name("MissionsManager.MissionDiffImages", SceneWiring.Sprites("MissionsYY_", 3).ToList());
        // Range(1, MAX_LEVEL) yields 1 through MAX_LEVEL. Each level gets a child of the
        // LevelContainer's own object, named YY_Level1 onward.
        w.Name("LevelContainer.YY_Levels", c => Enumerable.Range(1, LevelManager.MAX_LEVEL).Select(i => Child(c.transform, "YY_Level" + i)).ToArray());

        // Panels nest as on the canvas, and those that the code opens start closed.
        Func<string, Func<Component, Transform>> panel = field => c => ((GameObject)SceneWiring.Get(w.Get<NinjasUI>(), field)).transform;
        // panel(field) looks up NinjasUI's field only when the child is being made. The cast fails
        // if that field does not yet hold a GameObject.
        foreach (string dojoPanel in new[] { "DojoUIPanel", "DojoMainMenuPanel", "PurchasePanel", "DojoWordListsPanel", "DojoGetNinjaStarsPanel", "DojoCharacterPanel", "DojoArenaPanel", "DojoUpgradesPanel" })
            w.Under("NinjasUI." + dojoPanel, panel("DojoPanel"));
        // NinjasUI is enqueued before the managers, so these content holders find their panels
        // already made.
        w.Under("NinjasUI.DojoCharacterSelect", panel("DojoCharacterPanel"));
        w.Under("NinjasUI.DojoAccessorySelect", panel("DojoCharacterPanel"));
        w.Under("WordListsManager.dojoWordListsContent", panel("DojoWordListsPanel"));
        w.Under("WordListsManager.selectWordListsContent", panel("SelectWordListPanel"));
        w.Under("CharacterManager.characterListContent", panel("DojoCharacterSelect"));
        w.Under("CharacterManager.accessoryListContent", panel("DojoAccessorySelect"));
        w.Under("ArenaSettingManager.arenaListsContent", panel("DojoArenaPanel"));
        w.Under("UpgradesManager.dojoUpgradeContent", panel("DojoUpgradesPanel"));
        w.Under("NinjaStarManager.dojoGetStarsContent", panel("DojoGetNinjaStarsPanel"));
        // The placed profile panel is moved under whatever DojoPanel holds and then returned as
        // NinjasUI's own field. This keeps one profile object.
        w.Name("NinjasUI.DojoProfilePanel", c => Nest(profile, panel("DojoPanel")(c)));
        // Each pass captures its own tab. For example, "Battle" puts missionBattleContent under
        // missionBattleScrollView.
        foreach (string tab in new[] { "Battle", "Dojo", "Other", "Comp" })
        {
            w.Under("NinjasUI.mission" + tab + "Content", panel("mission" + tab + "ScrollView"));
            // MissionsManager's holders get the very objects held in NinjasUI's content fields; a
            // named value replaces any value already there.
            w.Name("MissionsManager.item" + tab + "Holder", c => SceneWiring.Get(w.Get<NinjasUI>(), "mission" + tab + "Content"));
        }
        // The profile's tabs, each holding its own figures.
        foreach (string tab in new[] { "LevelTab", "RankingTab", "BestsTab", "CurrencyTab", "WordsTab", "DojoTab" })
            w.Under("NinjasUI." + tab, panel("DojoProfilePanel"));
        // Each tab is paired with a space-separated list of ProfileTabs fields. For example,
        // ProfileTabs.levelTitle is made under the object in NinjasUI.LevelTab. RankingTab has no
        // figures listed.
        foreach (var (tab, figures) in new[] {
            ("LevelTab", "levelTitle currentXP xpNeeded missionsCompleted levelContainer"),
            ("BestsTab", "totalNinjaAttacks totalNinjasDefeated roundStreak"),
            ("CurrencyTab", "totalCoinsCollected coinsUsedinDojo"),
            ("WordsTab", "mostUsedWordList wordListsOwnedText totalWordsTyped wordStreak"),
            ("DojoTab", "upgradesPurchased ninjaStarsCollected accessoriesPurchased charactersPurchased arenasPurchased") })
            foreach (string figure in figures.Split(' '))
                w.Under("ProfileTabs." + figure, panel(tab));
        // Points NinjasUI at the placed end-game and rewards panels.
        w.Name("NinjasUI.EndGamePanel", endGame);
        w.Name("NinjasUI.rewardsPanel", rewards);
        // GUIWrangler is added to the object held in GameLoop's own GUIInGame field. Add enqueues
        // it, so the same Wire loop then fills GUIWrangler's fields too.
        w.Name("GameLoop.theGUIWrangler", c => w.Add((GameObject)SceneWiring.Get(c, "GUIInGame"), typeof(GUIWrangler)).GetComponent<GUIWrangler>());
        // GUIInGame is hidden here, so the GUIWrangler added to it starts on an inactive object.
        w.Hide("NinjasUI.SelectWordListPanel", "NinjasUI.PurchasePanel", "NinjasUI.DojoWordListsPanel", "NinjasUI.DojoGetNinjaStarsPanel",
            "NinjasUI.DojoCharacterPanel", "NinjasUI.DojoArenaPanel", "NinjasUI.DojoUpgradesPanel", "NinjasUI.WinTitle", "NinjasUI.LoseTitle", "GameLoop.GUIInGame", "TimeUpPanel.panel");

        // Prefabs, and the pickups.
        w.Name("WordListsManager.dojoWordListButtonPrefab", c => w.Prefab("WordListButton", typeof(Button), typeof(WordListButton)));
        // Each prefab is made when its field is wired. Prefab enqueues its components but does not
        // share them, so other fields of these types never get a prefab.
        w.Name("CharacterManager.characterButtonPrefab", c => w.Prefab("CharacterButton", typeof(Button), typeof(CharacterButton)));
        w.Name("CharacterManager.accessoryButtonPrefab", c => w.Prefab("AccessoryButton", typeof(Button), typeof(AccessoryButton)));
        w.Name("ArenaSettingManager.arenaButtonPrefab", c => w.Prefab("ArenaButton", typeof(Button), typeof(ArenaButton)));
        w.Name("UpgradesManager.dojoUpgradeButtonPrefab", c => w.Prefab("UpgradeButton", typeof(Button), typeof(UpgradeButton)));
        w.Name("NinjaStarManager.getStarsButtonPrefab", c => w.Prefab("NinjaStarButton", typeof(Button), typeof(NinjaStarButton)));
        // A button's level label shows with its lock, its cost with its price tag.
        w.Name("DojoItemButton.lockedObject", c => Holding(c, "lockedObject", "levelText"));
        // Holding moves the button's label inside a new holder, so hiding the holder hides the
        // label. WordListButton needs its own key because Wire keys names by the declaring class.
        w.Name("DojoItemButton.unpurchasedObject", c => Holding(c, "unpurchasedObject", "costText"));
        w.Name("WordListButton.unpurchasedObject", c => Holding(c, "unpurchasedObject", "costText"));
        w.Name("MissionsManager.itemAchPrefab", c => w.Prefab("AchievementItem", typeof(AchievementItem)));
        w.Name("WordListsManager.selectWordListButtonPrefab", c => w.Prefab("SelectWordListButton", typeof(Button), typeof(SelectedWordListButton)));
        w.Name("MissionsManager.missionItemPrefab", c => w.Prefab("MissionItem", typeof(MissionItem)));
        // Five fields, CoinPrefab1 to CoinPrefab5. Each gets a separate Coin prefab tagged as a
        // coin pickup.
        for (int i = 1; i <= 5; i++)
            w.Name("PickupsManager.CoinPrefab" + i, c => Pickup(w.Prefab("Coin", typeof(Animator), typeof(Pickup), typeof(CoinParticles)), PickupsManager.PickupType.Coin));
        // The XP pickup is a live child of PickupsManager's object, not a prefab. Its Pickup
        // therefore joins the shared list.
        w.Name("PickupsManager.xpPickup", c => Pickup(w.Place("xpPickup", c.transform, typeof(Animator), typeof(ParticleSystem), typeof(ParticleEnabler), typeof(Pickup)), PickupsManager.PickupType.XP));
        // Here c is the CoinParticles on a coin prefab, so the particle objects end up inside that
        // prefab.
        w.Name("CoinParticles.psCoinCollect", c => w.Place("psCoinCollect", c.transform, typeof(ParticleEnabler)));
        w.Name("CoinParticles.psCoinSpawn", c => w.Place("psCoinSpawn", c.transform, typeof(ParticleEnabler)));

        // The on-screen keyboard's keys: letters (with the French accented ones), space and upper case.
        w.Name("OnScreenKeyboard.keys", c => Keys(w, ((GameObject)SceneWiring.Get(c, "KeyboardLandscape")).transform));

        // Keys placed from inside a named lambda are enqueued during this call, and Wire keeps
        // going until the queue is empty, so they get wired too.
        w.Wire();
    }

    /// <summary>
    /// Passing false keeps the local transform when moving the object.
    /// </summary>
    static GameObject Nest(GameObject go, Transform parent)
    {
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Shown(GameObject go, bool active)
    {
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The label is read from the button's own field, so that field must already hold a Text.
    /// </summary>
    static GameObject Holding(Component button, string name, string label)
    {
        GameObject go = Child(button.transform, name);
        ((Text)SceneWiring.Get(button, label)).transform.SetParent(go.transform, false);
        return go;
    }

    /// <summary>
    /// currType is set by reflection, since the shared helper reaches non-public fields too.
    /// </summary>
    static GameObject Pickup(GameObject go, PickupsManager.PickupType type)
    {
        SceneWiring.Set(go.GetComponent<Pickup>(), "currType", type);
        return go;
    }

    /// <summary>
    /// One key per character: 26 letters, 13 accented ones and a space make 40, and the upper-case
    /// key makes 41 objects in all.
    /// </summary>
    static System.Collections.Generic.List<GameObject> Keys(SceneWiring w, Transform keyboard)
    {
        var keys = new System.Collections.Generic.List<GameObject>();
        foreach (string letter in "abcdefghijklmnopqrstuvwxyzçéêèëâàîïôûùü ".Select(c => c.ToString()))
        {
            GameObject key = w.Place("Key", keyboard, typeof(Image), typeof(Button), typeof(OnScreenKeyboardButton));
            SceneWiring.Set(key.GetComponent<OnScreenKeyboardButton>(), "type", letter == " " ? SimpleWordManager.KeyboardButtons.SpaceKey : SimpleWordManager.KeyboardButtons.letterKey);
            // The space key's label reads "space"; every other key's label is its own character.
            Label(key.transform, "Label").text = letter == " " ? "space" : letter;
            keys.Add(key);
        }
        // The upper-case key gets no label.
        keys.Add(w.Place("Key", keyboard, typeof(Image), typeof(Button), typeof(OSKUppercaseButton)));
        return keys;
    }

    // The older ChatFu modes' scene: the fight, its modes and their managers.
    static void MiniGame(SceneWiring w)
    {
        // This scene has no scene-management objects.
        w.Place("Managers", null, typeof(StateManager), typeof(WordManager), typeof(PickupManager));
        w.Place("FightManager", null, typeof(FightManager));
        w.Place("Main Camera", null, typeof(Camera), typeof(Animation));
        w.Place("Gui Camera", null, typeof(Camera));
        w.Place("MainGame", null, typeof(MainGameScreen));
        GameObject ninjaGame = w.Place("NinjaGame", null, typeof(NinjasScriptDEPRECATED));
        GameObject dojo = w.Place("TheDojo", null, typeof(DojoGameMode));
        // The objects are deactivated after Place, but their components are still enqueued and
        // wired.
        ninjaGame.SetActive(false);
        dojo.SetActive(false);
        w.Place("FightGameMode", null, typeof(FightGameMode));
        w.Place("CharacterSelect", null, typeof(CharacterSelectScreen));

        // Naming the field null stops Wire from making an object or giving it a shared one.
        w.Name("FightManager.musicManager", (object)null);
        // Four empty slots, since the named value replaces whatever Make would have made.
        w.Name("FightManager.actors", new CharacterScript[4]);
        w.Name("FightManager.CharacterPrefab", c => w.Prefab("Character", typeof(CharacterScript)));
        foreach (string model in new[] { "accessory", "weapon", "weaponOther", "body", "head" }) w.Name("CharacterScript." + model, (object)null);
        w.Name("CharacterScript.powParticle", c => w.Prefab("pow", typeof(ParticleSystem), typeof(HitEffectsScript)));
        w.Name("CharacterScript.blockParticle", c => w.Prefab("block", typeof(ParticleSystem), typeof(HitEffectsScript)));
        w.Name("PickupManager.pickupablePrefabs", c => new[] { w.Prefab("Coin", typeof(Pickupable)) });
        w.Name("MainGameScreen.GameMode_NinjaGame", ninjaGame.GetComponent<NinjasScriptDEPRECATED>());
        w.Name("MainGameScreen.GameMode_TheDojo", dojo.GetComponent<DojoGameMode>());
        foreach (string mode in new[] { "FightGameMode", "NinjasScriptDEPRECATED" })
        {
            // Three heart images each, as children of the mode's own object.
            w.Name(mode + ".hearts", c => Enumerable.Range(0, 3).Select(i => Child(c.transform, "heart").AddComponent<Image>()).ToArray());
            w.Name(mode + ".emptyHearts", c => Enumerable.Range(0, 3).Select(i => Child(c.transform, "emptyHeart").AddComponent<Image>()).ToArray());
        }
        foreach (string end in new[] { "winGroup", "loseGroup", "bestStreakLabel", "coinsEarnedLabel", "ninjasDefeatedLabel", "accuracyLabel", "leaveButton" })
        {
            // endGameGui is read only when each widget is made, so it must hold an object by then.
            w.Under("FightGameMode." + end, c => ((FightGameMode)c).endGameGui.transform);
            w.Under("NinjasScriptDEPRECATED." + end, c => ((NinjasScriptDEPRECATED)c).endGameGui.transform);
        }
        // One child per Screens name, in Enum.GetNames order, with only MainMenu active.
        w.Name("DojoGameMode.screens", c => Enum.GetNames(typeof(DojoGameMode.Screens)).Select(screen => Shown(Child(c.transform, screen), screen == "MainMenu")).ToArray());
        w.Wire();
    }

    static Text Label(Transform parent, string name) => Child(parent, name).AddComponent<Text>();

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// A root object, so its position is its world position.
    /// </summary>
    static Transform Point(string name, float x)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, 0f);
        return go.transform;
    }
}

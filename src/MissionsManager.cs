/*
 * Tracks game missions read from a semicolon-separated mission list, files each open mission into
 * a list for its check type, and moves a mission to the completed list once its measured progress
 * reaches its target. LoadMissionInfo runs at Start and marks as done any row whose gpId is
 * already in MissionCompletedIds. CheckMissionCompletion, or CheckAllMissionCompletion for every
 * type, recomputes progress through CheckCurrValue. CheckCurrValue reads counters stored on this
 * component or state from the store, coin, level and ninja star managers. Each newly met mission
 * grants XP and coins, spawns a popup that is later destroyed, and is reported to
 * googlePlayManager in one batch per call. LoadAllMissions builds the four mission menu tabs from
 * these lists, and ClearAllMissions destroys those rows.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Unity component whose only lifecycle hook is Start, so mission data is loaded once on the first
/// frame; everything after that runs through the public methods below.
/// </summary>
public class MissionsManager : MonoBehaviour
{
    /*
		 *	This script manages the state of missions being used in the current player profile and reassigns missions;
		 *	rounds survived, etc.; these missions are created from external text files 
		 */

    [HideInInspector]
    public string[] missionKeywords = new string[] {"0_battle", "1_brag",
                                                    "2_store", "3_character",
                                                    "4_accessory", "5_arena",
                                                    "6_coin", "7_ninjaStar",
                                                    "8_attack", "9_level",
                                                    "10_upgrade", "11_wordList",
                                                    "12_navigation", "13_lose"};

    /// <summary>
    /// IDs of missions completed while this component runs, appended by CreateAchievementItem;
    /// PlayerCompMissions reports its count, and rows loaded as already complete are never added
    /// here.
    /// </summary>
    public List<int> playerCompMissionsList = new List<int>();
    List<string> playerUsedItems = new List<string>();

    /// <summary>
    /// Member names must match the type column of each mission row exactly, because LoadMissionInfo
    /// converts that text with Enum.Parse, which throws on a name it does not know.
    /// </summary>
    public enum MissionType { Round, Brag, Store, Character, Accessory, WordList, CoinTotal, NinjaStar, Attack, DefeatNinja, Level, Upgrade, Navigation, Arena }

    /// <summary>
    /// Scene references assigned in the inspector; CheckCurrValue and the two Calculate methods
    /// read purchase and progress state from them, so one left unassigned fails when a mission that
    /// needs it is checked.
    /// </summary>
    [HeaderAttribute("Managers")]
    [SerializeField]
    NinjasUI ninjasUI;
    [SerializeField]
    CharacterManager characterManager;
    [SerializeField]
    Character character;
    [SerializeField]
    GameLoop gameLoop;
    [SerializeField]
    CoinsManager coinsManager;
    [SerializeField]
    LevelManager levelManager;
    [SerializeField]
    WordListsManager wordListsManager;
    [SerializeField]
    UpgradesManager upgradesManager;
    [SerializeField]
    ArenaSettingManager arenaManager;
    [SerializeField]
    NinjaStarManager ninjaStarManager;
    [SerializeField]
    NinjasGooglePlayManager googlePlayManager;
    [SerializeField]
    XpManager xpManager;
    [SerializeField]
    DialogueUI dialogueUI;
    /// <summary>
    /// Difficulty badge sprites, searched by name in FindDifficultyMissionItem.
    /// </summary>
    [HeaderAttribute("Mission Menu Prefabs")]
    [SerializeField]
    List<Sprite> MissionDiffImages = new List<Sprite>();

    /// <summary>
    /// Decides which open list a mission sits in and which branch of CheckCurrValue measures it;
    /// None reaches only the logging branch of CheckMissionCompletion.
    /// </summary>
    public enum CheckType { None, RoundEnd, Store, Coins, Share, Navigation, NinjaStar}

    /// <summary>
    /// Compared in UpdateIconMissionItem to choose between the shared completed icon and the
    /// mission's own keyword icon.
    /// </summary>
    public enum MissionItemUIState { Incomplete, Complete }

    /// <summary>
    /// Template cloned once per mission row by LoadMissionItems; each holder below is the parent
    /// object of one menu tab.
    /// </summary>
    [SerializeField]
    GameObject missionItemPrefab;
    [SerializeField]
    GameObject itemBattleHolder;
    [SerializeField]
    GameObject itemDojoHolder;
    [SerializeField]
    GameObject itemOtherHolder;
    [SerializeField]
    GameObject itemCompHolder;

    /// <summary>
    /// Rows created for each tab, kept so ClearMissionItems can destroy exactly the objects
    /// LoadMissionItems made.
    /// </summary>
    List<GameObject> itemBattleList = new List<GameObject>();
    List<GameObject> itemDojoList = new List<GameObject>();
    List<GameObject> itemOtherList = new List<GameObject>();
    List<GameObject> itemCompList = new List<GameObject>();
    /// <summary>
    /// Popups created by CreateAchievementItem; ShowAchievements schedules their destruction and
    /// then empties this list.
    /// </summary>
    public List<GameObject> achievementList = new List<GameObject>();

    [SerializeField]
    GameObject itemAchPrefab;
    [SerializeField]
    GameObject itemAchHolder;
    /// <summary>
    /// Sprite name looked up in ninjasUI.MissionImages for rows whose state is Complete.
    /// </summary>
    string completedIconName = "MasterAtlas_Missions_completed";
    /// <summary>
    /// Seconds before the newest popup is destroyed; each older popup waits one second more than
    /// the one after it.
    /// </summary>
    float despawnTime = 2.5f;

    /// <summary>
    /// gpId values of finished missions; LoadMissionInfo reads it to mark rows complete, and
    /// CheckMissionCompletion appends each gpId it completes.
    /// </summary>
    public List<string> MissionCompletedIds = new List<string>();
    /// <summary>
    /// Every mission known to be done, whether loaded as complete or completed later;
    /// MissionsCompleted returns its count and the Completed tab is built from it.
    /// </summary>
    [SerializeField]
    List<MissionDataInfo> missionsComplete = new List<MissionDataInfo>();
    /// <summary>
    /// Open missions, one list per check type; CheckMissionCompletion removes a mission from its
    /// list as soon as it completes.
    /// </summary>
    [SerializeField]
    List<MissionDataInfo> missionInfo_roundEnd = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_store = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_coins = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_share = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_navigation = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_ninjaStar = new List<MissionDataInfo>();
    [SerializeField]
    List<MissionDataInfo> missionInfo_onHit = new List<MissionDataInfo>();

    /// <summary>
    /// Scratch fields reused for every row in LoadMissionInfo; because they persist across rows, a
    /// field whose text fails to parse keeps the value from the last row that parsed.
    /// </summary>
    MissionType type;

    bool isSuccess;

    /// <summary>
    /// The int_ fields receive TryParse output, which is 0 on failure; the plain field beside each
    /// is only assigned when the parse succeeds.
    /// </summary>
    int int_missionid;
    int missionid;
    int int_difficulty;
    int difficulty; // 1 is easy, 2 is normal, 3 is hard
    int int_target;
    int target;

    string itemEnum;
    string keyword;     // used for icons
    string title;       // title name

    string description; // displayed text, used
    string gpId;

    /// <summary>
    /// Vertical gap between mission rows in LoadMissionItems.
    /// </summary>
    const float spacing = 10f;
    const float rectSpacing = 120f;

    //comparisons
    int winRoundStreak;
    /// <summary>
    /// Progress counters written through the public properties below; all but the win streak are
    /// read back by CheckCurrValue, and nothing in this class increments them.
    /// </summary>
    int winRound;
    int loseRound;
    int givenUpRounds;
    int attacksSurvived;
    int defeatedNinjas;
    int brags;
    int creditsNav;
    int leaderboardNav;

    /// <summary>
    /// Plain accessors; setting a counter runs no completion check, so a change only counts once
    /// CheckMissionCompletion is called for the matching check type.
    /// </summary>
    public int WinRoundStreak {
        get { return winRoundStreak; }
        set { winRoundStreak = value; }
    }
    public int WinRound {
        get { return winRound; }
        set { winRound = value; }
    }
    public int LoseRound {
        get { return loseRound; }
        set { loseRound = value; }
    }
    public int GivenUpRounds {
        get { return givenUpRounds; }
        set { givenUpRounds = value; }
    }
    public int AttacksSurvived {
        get { return attacksSurvived; }
        set { attacksSurvived = value; }
    }
    public int DefeatedNinjas {
        get { return defeatedNinjas; }
        set { defeatedNinjas = value; }
    }
    public int Brags {
        get { return brags; }
        set { brags = value; }
    }
    public int CreditsNav {
        get { return creditsNav; }
        set { creditsNav = value; }
    }
    public int LeaderboardNav {
        get { return leaderboardNav; }
        set { leaderboardNav = value; }
    }
    /// <summary>
    /// Counts both missions loaded as complete and those completed since loading.
    /// </summary>
    public int MissionsCompleted {
        get { return missionsComplete.Count; }
    }
    /// <summary>
    /// Counts only missions completed during this run through CreateAchievementItem.
    /// </summary>
    public int PlayerCompMissions {
        get { return playerCompMissionsList.Count; }
    }



    // Start is called before the first frame update
    void Start()
    {
        // Loads the mission rows once; MissionCompletedIds must already hold the saved ids here,
        // since ids added later do not re-mark rows that are already loaded.
        LoadMissionInfo();
    }
    #region Boost Mission Checkers

    /*
     * CalculateDojoItemsBought()
     * 
     * Checks what Dojo items the player currently has bought; arenas, characters, accesories, and upgrades --
     * used for certain one off missions that are upgraded later as more mechanics/items are added
     * 
     */
    public int CalculateDojoItemsBought()
    {
        // Starts at zero and adds one per purchased button across five catalogues; each loop skips
        // the same entries that CalculatePurchasableDojoItems skips, so the two results pair as
        // bought out of total.
        int itemsBought = 0;

        for (int i = 0; i < characterManager.characterListButtons.Count; i++) {
            CharacterButton characterButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
            // A purchased character counts unless its type is KFuMale01, KFuFemale01 or None;
            // owning KFuMale01 and one other character adds 1.
            if (characterButton.IsPurchased
               && characterButton.CharType != CharacterManager.CharacterType.KFuMale01
               && characterButton.CharType != CharacterManager.CharacterType.KFuFemale01
               && characterButton.CharType != CharacterManager.CharacterType.None) {
                ++itemsBought;
            }
        }
        // Purchased arenas count unless they are dojoStudio or none.
        for (int i = 0; i < arenaManager.arenaListButtons.Count; i++) {
            ArenaButton arenaButton = arenaManager.arenaListButtons[i].GetComponent<ArenaButton>();
            if (arenaButton.IsPurchased && arenaButton.Arena != ArenaSettingManager.Arena.dojoStudio
                && arenaButton.Arena != ArenaSettingManager.Arena.none) {
                ++itemsBought;
            }
        }
        for (int i = 0; i < characterManager.accessoryListButtons.Count; i++) {
            AccessoryButton accessoryButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
            if (accessoryButton.IsPurchased
                && accessoryButton.CharAccType != CharacterManager.AcccessoryType.None) {
                ++itemsBought;
            }
        }
        // Word lists whose keyword equals entry 0 or 1 of wordListsKeywords are left out, whether
        // purchased or not.
        for (int i = 0; i < wordListsManager.wordListButtons.Count; i++) {
            WordListButton wordButton = wordListsManager.wordListButtons[i].GetComponent<WordListButton>();
            if (wordButton.IsPurchased &&
                wordButton.Keyword != WordListsManager.wordListsKeywords[0] && //easy
                wordButton.Keyword != WordListsManager.wordListsKeywords[1]) { //normal
                ++itemsBought;
            }
        }
        for (int i = 0; i < upgradesManager.upgradeButtons.Count; i++) {
            UpgradeButton upgradeButton = upgradesManager.upgradeButtons[i].GetComponent<UpgradeButton>();
            if (upgradeButton.IsPurchased && upgradeButton.UpgradeType != UpgradesManager.Upgrade.None) {
                ++itemsBought;
            }
        }
        // This total is also what a Store mission with an item text not handled in CheckCurrValue
        // measures.
        return itemsBought;
    }
    /*
     * CalculatePurchasableDojoItems()
     * 
     * Counts entire dojo catalogue -- arenas, characters, accessories, and upgrades --
     * used for certain one off missions that are upgraded later as more mechanics/items are added
     * 
     */

    int CalculatePurchasableDojoItems()
    {
        // Runs the same five loops and exclusions as CalculateDojoItemsBought but without the
        // IsPurchased test, so every listed entry that passes the filters counts once.
        int itemsCount = 0;
        for (int i = 0; i < characterManager.characterListButtons.Count; i++) {
            CharacterButton characterButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
            if (characterButton.CharType != CharacterManager.CharacterType.KFuMale01
               && characterButton.CharType != CharacterManager.CharacterType.KFuFemale01
               && characterButton.CharType != CharacterManager.CharacterType.None) {
                ++itemsCount;
            }
        }
        for (int i = 0; i < arenaManager.arenaListButtons.Count; i++) {
            ArenaButton arenaButton = arenaManager.arenaListButtons[i].GetComponent<ArenaButton>();
            if (arenaButton.Arena != ArenaSettingManager.Arena.dojoStudio && arenaButton.Arena != ArenaSettingManager.Arena.none) {
                ++itemsCount;
            }
        }
        for (int i = 0; i < characterManager.accessoryListButtons.Count; i++) {
            AccessoryButton accessoryButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
            if (accessoryButton.CharAccType != CharacterManager.AcccessoryType.None) {
                ++itemsCount;
            }
        }
        for (int i = 0; i < wordListsManager.wordListButtons.Count; i++) {
            WordListButton wordButton = wordListsManager.wordListButtons[i].GetComponent<WordListButton>();
            if (wordButton.Keyword != WordListsManager.wordListsKeywords[0] && //easy
                wordButton.Keyword != WordListsManager.wordListsKeywords[1]) { //normal
                ++itemsCount;
            }
        }
        for (int i = 0; i < upgradesManager.upgradeButtons.Count; i++) {
            UpgradeButton upgradeButton = upgradesManager.upgradeButtons[i].GetComponent<UpgradeButton>();
            if (upgradeButton.UpgradeType != UpgradesManager.Upgrade.None) {
                ++itemsCount;
            }
        }
        return itemsCount;
    }
    #endregion
    /// <summary>
    /// Rebuilds the open mission lists from the text returned by dialogueUI, one row per mission
    /// with nine fields in this order: id, keyword, difficulty, target, type, item, title,
    /// description and gpId.
    /// </summary>
    void LoadMissionInfo()
    {
        // CSVParser splits the text into rows and each row into fields on semicolons, giving one
        // string list per mission.
        List<List<string>> missionSetDefault = CSVParser.parseCSV(dialogueUI.GetMissionsList(), ';');

        // Only the open lists are emptied here; rows found to be complete are appended to
        // missionsComplete further down.
        missionInfo_roundEnd.Clear();
        missionInfo_store.Clear();
        missionInfo_coins.Clear();
        missionInfo_share.Clear();
        missionInfo_navigation.Clear();
        missionInfo_ninjaStar.Clear();
        missionInfo_onHit.Clear();
        for (int j = 0; j < missionSetDefault.Count; j++) {
            List<string> missionListDefault = missionSetDefault[j];

            // A row with any other field count is logged and skipped, so a missing or extra
            // semicolon drops that mission entirely.
            if (missionListDefault.Count != 9) {
                Debug.Log("MissionsManager :: Item list for " + missionListDefault[0] + " is too long or too short");
                continue;
            }

            // Title and description are read first so the parse-failure messages below can name
            // the mission.
            title = missionListDefault[6];
            description = missionListDefault[7];

            // On a failed parse missionid keeps the previous row's value, so that row is still
            // stored, carrying the earlier ID.
            isSuccess = int.TryParse(missionListDefault[0], out int_missionid);
            if (isSuccess) missionid = int_missionid;
            else Debug.Log("MissionsManager :: Mission ID for " + description + " is not an integer");

            keyword = missionListDefault[1];

            isSuccess = int.TryParse(missionListDefault[2], out int_difficulty);
            if (isSuccess) difficulty = int_difficulty;
            else Debug.Log("MissionsManager :: Mission difficulty for " + description + " is not an integer");

            isSuccess = int.TryParse(missionListDefault[3], out int_target);
            if (isSuccess) target = int_target;
            else Debug.Log("MissionsManager :: Mission target for " + description + " is not an integer");

            // Enum.Parse throws on a type name that is not a MissionType member, which ends the
            // whole load at that row.
            type = (MissionType)System.Enum.Parse(typeof(MissionType), missionListDefault[4]);
            itemEnum = missionListDefault[5];
            gpId = missionListDefault[8];

            // A row counts as complete when its gpId equals an entry of MissionCompletedIds; with
            // that list empty the search is skipped and every row loads as open.
            bool isCompleted = false;

            if (MissionCompletedIds.Count != 0) {
                for (int i = 0; i < MissionCompletedIds.Count; ++i) {
                    if (MissionCompletedIds[i] == gpId) {
                        isCompleted = true;
                        break;
                    }
                }
            }

            // CheckType is supplied by MissionDataInfo from the values passed here and decides
            // which list the mission joins.
            MissionDataInfo missionInfo = new MissionDataInfo(missionid, keyword, difficulty, target, type, itemEnum, title, description, isCompleted, gpId);
            CheckType missionCheckType = missionInfo.CheckType;

            // Completion is tested before the check type, so a finished mission goes only to
            // missionsComplete whatever its type.
            if (missionInfo.Completed) {
                // Mission has already been completed
                missionsComplete.Add(missionInfo);

            } else if (missionCheckType == CheckType.RoundEnd) {
                missionInfo_roundEnd.Add(missionInfo);

            } else if (missionCheckType == CheckType.Store) {
                missionInfo_store.Add(missionInfo);

            } else if (missionCheckType == CheckType.Coins) {
                // Boost for Coin Missions
                missionInfo_coins.Add(missionInfo);

            } else if (missionCheckType == CheckType.Share) {
                //Boost for Bragging
                missionInfo_share.Add(missionInfo);

            } else if (missionCheckType == CheckType.Navigation) {
                //Boost for Navigation Missions
                missionInfo_navigation.Add(missionInfo);

            } else if (missionCheckType == CheckType.NinjaStar) {
                // Boost for Ninja Star Functions
                missionInfo_ninjaStar.Add(missionInfo);
            } else {
                // Such rows are logged and stored in no list, so they never appear in the menu and
                // never complete.
                Debug.Log("MissionsManager :: Mission CheckType for " + description + " was not found.");
            }

        }
    }

    /// <summary>
    /// Runs every check type in a fixed order; each call sends its own batch to googlePlayManager
    /// and schedules its own popups.
    /// </summary>
    public void CheckAllMissionCompletion()
    {
        CheckMissionCompletion(CheckType.RoundEnd);
        CheckMissionCompletion(CheckType.Store);
        CheckMissionCompletion(CheckType.Coins);
        CheckMissionCompletion(CheckType.Share);
        CheckMissionCompletion(CheckType.Navigation);
        CheckMissionCompletion(CheckType.NinjaStar);
    }
    /*
    *
    *	Load All Missions
    *	
    *		- For already completed missions, check if items already exist, don't make a new one; if not, make a new one
    *		- For missions not completed, make a new once
    *
    */
    public void LoadAllMissions()
    {
        // update new missions
        CheckAllMissionCompletion();

        // load items from each list
        LoadBattleItems();
        // New rows are added without removing earlier ones, so calling this twice without
        // ClearAllMissions in between leaves duplicate rows in each tab.
        LoadOtherItems();
        LoadDojoItems();
        LoadCompItems();
    }

    /// <summary>
    /// Destroys the rows of all four tabs; the mission data lists are left as they are, so
    /// LoadAllMissions can rebuild the menu from them.
    /// </summary>
    public void ClearAllMissions()
    {
        ClearMissionItems(MissionItemCategory.Battle);
        ClearMissionItems(MissionItemCategory.Dojo);
        ClearMissionItems(MissionItemCategory.Other);
        ClearMissionItems(MissionItemCategory.Completed);
    }

    /// <summary>
    /// Selects which tab's rows ClearMissionItems destroys.
    /// </summary>
    public enum MissionItemCategory { Battle, Dojo, Other, Completed }
    void ClearMissionItems(MissionItemCategory category)
    {

        // The else-if chain acts on at most one tab per call, and a tab that has no rows falls
        // through with nothing done.
        if ((itemBattleList.Count != 0) && (category == MissionItemCategory.Battle))
        {
            for (int i = 0; i < itemBattleList.Count; i++)
            {
                // DestroyImmediate removes the row at once rather than at the end of the frame, so
                // a rebuild in the same frame does not sit next to old rows; the true argument
                // also permits destroying assets.
                DestroyImmediate(itemBattleList[i], true);
            }

            // Emptying the list drops the references to destroyed objects so the next clear does
            // not visit them again.
            itemBattleList.Clear();

        }
        else if ((itemDojoList.Count != 0) && (category == MissionItemCategory.Dojo))
        {
            for (int i = 0; i < itemDojoList.Count; i++)
            {
                DestroyImmediate(itemDojoList[i], true);
            }

            itemDojoList.Clear();

        }
        else if ((itemOtherList.Count != 0) && (category == MissionItemCategory.Other))
        {

            for (int i = 0; i < itemOtherList.Count; i++)
            {
                DestroyImmediate(itemOtherList[i], true);
            }

            itemOtherList.Clear();

        }
        else if ((itemCompList.Count != 0) && (category == MissionItemCategory.Completed))
        {
            for (int i = 0; i < itemCompList.Count; i++)
            {
                DestroyImmediate(itemCompList[i], true);
            }

            itemCompList.Clear();
        }
    }


    /// <summary>
    /// Gathers the four smaller check lists into one temporary list for the Other tab, in the order
    /// coins, share, navigation, ninja star, before LoadMissionItems sorts it.
    /// </summary>
    void LoadOtherItems()
    {
        // Only Coins, Share, Navigation, and Ninja Star are allowed to show in Other list
        List<MissionDataInfo> otherData = new List<MissionDataInfo>();

        for (int i = 0; i < missionInfo_coins.Count; i++)
        {
            otherData.Add(missionInfo_coins[i]);
        }
        for (int i = 0; i < missionInfo_share.Count; i++)
        {
            otherData.Add(missionInfo_share[i]);
        }
        for (int i = 0; i < missionInfo_navigation.Count; i++)
        {
            otherData.Add(missionInfo_navigation[i]);
        }
        for (int i = 0; i < missionInfo_ninjaStar.Count; i++)
        {
            otherData.Add(missionInfo_ninjaStar[i]);
        }
        // Because otherData is a new list, the sort inside LoadMissionItems reorders only it and
        // leaves the four source lists in load order.
        LoadMissionItems(otherData, itemOtherList, itemOtherHolder);
    }

    void LoadBattleItems()
    {
        // Only Round-End Missions are allowed to show in battle
        LoadMissionItems(missionInfo_roundEnd, itemBattleList, itemBattleHolder);
    }

    void LoadDojoItems()
    {
        // Only Store Missions are allowed to show in dojo; Characters, Accessories, and Arenas
        LoadMissionItems(missionInfo_store, itemDojoList, itemDojoHolder);
    }

    void LoadCompItems()
    {
        // Only Already-Completed Missions are allowed to show in Completion
        LoadMissionItems(missionsComplete, itemCompList, itemCompHolder);
    }

    /// <summary>
    /// Creates one menu row per mission under holder and records it in itemList; the list is sorted
    /// in place, so for the battle, dojo and completed tabs the stored mission lists are reordered
    /// as well.
    /// </summary>
    void LoadMissionItems(List<MissionDataInfo> list, List<GameObject> itemList, GameObject holder)
    {
        // SortByDifficulty orders easiest first; List.Sort is not stable, so missions of equal
        // difficulty may change their relative order.
        list.Sort(SortByDifficulty);

        for (int i = 0; i < list.Count; i++) {
            GameObject missionItem = Instantiate(missionItemPrefab);
            missionItem.transform.SetParent(holder.transform);
            // Rows step down by spacing: i = 0 sits at y = -50 and i = 3 at y = -80, while x stays
            // at 90.
            missionItem.transform.localPosition = new Vector3(90f, -50f + -i * spacing, 0f);
            missionItem.transform.localScale = new Vector3(1f, 1f, 1f);

            MissionItem itemComponent = missionItem.GetComponent<MissionItem>();
            itemComponent.Description = list[i].Description;
            itemComponent.TargetValue = list[i].Target;
            itemComponent.CurrValue = list[i].CurrTarget;
            itemComponent.ItemEnum = list[i].Item;
            itemComponent.MissionType = list[i].MissionType;

            // Both lookups search sprite lists by name and leave the row's field as it was when no
            // name matches.
            UpdateIconMissionItem(list[i].Keyword, itemComponent);
            FindDifficultyMissionItem(list[i].Difficulty, itemComponent);

            // The completed flag comes from MissionDataInfo.Completed, set either at load or by
            // CheckMissionCompletion.
            if (!list[i].Completed) {
                itemComponent.IncompleteState();
            } else {
                itemComponent.CompleteState();
            }
            missionItem.SetActive(true);
            itemList.Add(missionItem);
        }
    }

    /// <summary>
    /// XP granted for each completed mission by AddXPFromAchievement.
    /// </summary>
    int xpToAdd = 25;

    /// <summary>
    /// Assigns the first sprite in ninjasUI.MissionImages whose name matches; for an open row the
    /// name searched is the atlas prefix followed by the mission's keyword, such as 0_battle.
    /// </summary>
    void UpdateIconMissionItem(string _keyword, MissionItem item)
    {
        // insert icon for mission type
        string keywordForIcon = "MasterAtlas_Missions_" + _keyword;
        // A Complete row uses the shared completed icon instead of its keyword icon.
        if (item.itemButtonState == MissionItemUIState.Complete) {
            for (int i = 0; i < ninjasUI.MissionImages.Count; ++i) {
                if (ninjasUI.MissionImages[i].name == completedIconName) {
                    Sprite missionImageToAdd = ninjasUI.MissionImages[i];
                    item.Icon = missionImageToAdd;
                    return;
                }
            }
        } else {
            for (int i = 0; i < ninjasUI.MissionImages.Count; ++i) {
                if (ninjasUI.MissionImages[i].name == keywordForIcon) {
                    Sprite missionImageToAdd = ninjasUI.MissionImages[i];
                    item.Icon = missionImageToAdd;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Maps difficulty 1, 2 or 3 to a badge sprite name and assigns the first MissionDiffImages
    /// entry with that name; other difficulty values have no mapped name.
    /// </summary>
    void FindDifficultyMissionItem(int difficulty, MissionItem item)
    {
        // select mission difficulty
        string difficultyDescription = "";
        if (difficulty == 1)
            difficultyDescription = "MissionsYY_0";
        else if (difficulty == 2)
            difficultyDescription = "MissionsYY_1";
        else if (difficulty == 3)
            difficultyDescription = "MissionsYY_2";
        for (int i = 0; i < MissionDiffImages.Count; ++i) {
            if (MissionDiffImages[i].name == difficultyDescription) {
                Sprite difficultyImageToAdd = MissionDiffImages[i];
                item.Difficulty = difficultyImageToAdd;
                return;
            }
        }
    }

    /// <summary>
    /// Comparison for List.Sort: negative when item1 has the lower difficulty number, so difficulty
    /// 1 rows come before 3.
    /// </summary>
    private int SortByDifficulty(MissionDataInfo item1, MissionDataInfo item2)
    {
        return item1.Difficulty.CompareTo(item2.Difficulty);
    }

    /// <summary>
    /// Returns the current progress value of one mission, chosen first by check type and then by
    /// mission type or item text; CheckMissionCompletion stores it as CurrTarget and compares it
    /// with the target.
    /// </summary>
    int CheckCurrValue(CheckType _checkType, MissionType _missionType, int target, string itemEnum)
    {

        // A target below 1 returns 0 without reading any counter; since 0 >= target then holds,
        // CheckMissionCompletion completes such a mission on its first check.
        if (target >= 1) { //check to make sure that we are actually using the mission
            if (_checkType == CheckType.RoundEnd) {
                // ROUND END TRIGGERS

                if (_missionType == MissionType.Round) {

                    // ROUND TYPE
                    if (itemEnum == "giveup") {
                        // For Round missions the item text picks the counter; unknown text returns
                        // 0, so such a mission with a target of 1 or more never completes.
                        return givenUpRounds;

                    } else if (itemEnum == "win") {
                        return WinRound;

                    } else if (itemEnum == "lose") {
                        return LoseRound;

                    } else if (itemEnum == "play") {
                        // play counts both outcomes, so 3 wins and 2 losses give 5.
                        return (WinRound + LoseRound);

                    } else {

                        return 0;
                    }

                } else if (_missionType == MissionType.Attack) {

                    // ATTACKS SURVIVED TYPE
                    return AttacksSurvived;

                } else if (_missionType == MissionType.DefeatNinja) {

                    // NINJAS DEFEATED TYPE
                    return DefeatedNinjas;

                } else if (_missionType == MissionType.Level) {

                    // NINJA LEVEL
                    return levelManager.CurrLevel;

                } else {
                    Debug.Log("MissionsManager :: CheckCurrValue returning 0 because type is " + _missionType.ToString());
                    return 0;
                }
            } else if (_checkType == CheckType.Store) {

                // STORE TRIGGERED MISSIONS
                if (_missionType == MissionType.Character) {

                    // CHARACTER
                    CharacterManager.CharacterType type = (CharacterManager.CharacterType)System.Enum.Parse(typeof(CharacterManager.CharacterType), itemEnum);
                    // Character, Arena and Accessory missions return 1 if the named item's button
                    // is purchased and 0 otherwise, so only a target of 1 can be met; Enum.Parse
                    // throws if the item text is not a member name.
                    for (int i = 0; i < characterManager.characterListButtons.Count; i++) {
                        CharacterButton characterButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
                        if (characterButton.CharType == type && characterButton.IsPurchased) {
                            return 1;
                        }
                    }
                    return 0;
                } else if (_missionType == MissionType.Arena) {

                    // ARENA
                    ArenaSettingManager.Arena type = (ArenaSettingManager.Arena)System.Enum.Parse(typeof(ArenaSettingManager.Arena), itemEnum);
                    for (int i = 0; i < arenaManager.arenaListButtons.Count; i++) {
                        ArenaButton arenaButton = arenaManager.arenaListButtons[i].GetComponent<ArenaButton>();
                        if (arenaButton.Arena == type && arenaButton.IsPurchased) {
                            return 1;
                        }
                    }
                    return 0;
                } else if (_missionType == MissionType.Accessory) {

                    // ACCESSORY
                    CharacterManager.AcccessoryType type = (CharacterManager.AcccessoryType)System.Enum.Parse(typeof(CharacterManager.AcccessoryType), itemEnum);
                    for (int i = 0; i < characterManager.accessoryListButtons.Count; i++) {
                        AccessoryButton accessoryButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
                        if (accessoryButton.CharAccType == type && accessoryButton.IsPurchased) {
                            return 1;
                        }
                    }
                    return 0;
                } else if (_missionType == MissionType.Upgrade) {

                    // UPGRADE
                    int upgradeCounter = 0;
                    // Counts every purchased upgrade rather than one named upgrade; with 3
                    // purchased and a target of 2 the mission completes.
                    for (int i = 0; i < upgradesManager.upgradeButtons.Count; i++) {
                        UpgradeButton upgradeButton = upgradesManager.upgradeButtons[i].GetComponent<UpgradeButton>();
                        if (upgradeButton.IsPurchased && upgradeButton.UpgradeType != UpgradesManager.Upgrade.None) {
                            ++upgradeCounter;
                        }
                    }
                    return upgradeCounter;
                } else if (_missionType == MissionType.WordList) {

                    // WORDLIST
                    int wordListsCounter = 0;
                    // Uses the same word list filter as CalculateDojoItemsBought.
                    for (int i = 0; i < wordListsManager.wordListButtons.Count; i++) {
                        WordListButton wordButton = wordListsManager.wordListButtons[i].GetComponent<WordListButton>();
                        if (wordButton.IsPurchased &&
                            wordButton.Keyword != WordListsManager.wordListsKeywords[0] && //easy
                            wordButton.Keyword != WordListsManager.wordListsKeywords[1]) { //normal
                            ++wordListsCounter;
                        }
                    }
                    return wordListsCounter;
                } else if (itemEnum == "allGlasses") {

                    // AllGlasses
                    int totGlassesCounter = 0;
                    // From here the branch is chosen by item text alone, for Store missions whose
                    // type matched none of the checks above; glasses are decided by
                    // character.CheckAccessoryGlasses.
                    for (int i = 0; i < characterManager.accessoryListButtons.Count; i++) {
                        AccessoryButton accessoryButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
                        if (accessoryButton.IsPurchased
                            && character.CheckAccessoryGlasses(accessoryButton.CharAccType)) {
                            ++totGlassesCounter;
                        }
                    }
                    return totGlassesCounter;
                } else if (itemEnum == "allHats") {

                    // AllHats
                    int totHatsCounter = 0;
                    for (int i = 0; i < characterManager.accessoryListButtons.Count; i++) {
                        AccessoryButton accessoryButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
                        // Hats are purchased accessories whose placement, as reported by
                        // character, is Head.
                        if (accessoryButton.IsPurchased && character.CheckAccessoryPlacement(accessoryButton.CharAccType) == CharacterManager.AccessoryPlacement.Head) {
                            ++totHatsCounter;
                        }
                    }
                    return totHatsCounter;
                } else if (itemEnum == "twoWrestlers" || itemEnum == "threeWrestlers") {

                    // TwoWrestlers or ThreeWrestlers
                    int totWrestlersCounter = 0;
                    // Both wrestler item texts return the same count of purchased wrestlers among
                    // the three types; the mission's target decides whether two or three are
                    // needed.
                    for (int i = 0; i < characterManager.characterListButtons.Count; i++) {
                        CharacterButton characterButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
                        // && binds tighter than ||, so each line is one purchased-and-type test
                        // and any one passing adds 1.
                        if (characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.WrestlerMale01
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.WrestlerMale02
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.WrestlerMale03) {
                            ++totWrestlersCounter;
                        }
                    }
                    return totWrestlersCounter;
                } else if (itemEnum == "allFemales") {

                    // AllFemales
                    int totFemaleCounter = 0;
                    // Counts purchased characters among five named types, including KFuFemale01,
                    // which CalculateDojoItemsBought leaves out.
                    for (int i = 0; i < characterManager.characterListButtons.Count; i++) {
                        CharacterButton characterButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
                        if (characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.MuiTaiFemale01
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.MuiTaiFemale02
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.KFuFemale02
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.WushuFemale01
                            || characterButton.IsPurchased && characterButton.CharType == CharacterManager.CharacterType.KFuFemale01) {
                            ++totFemaleCounter;
                        }
                    }
                    return totFemaleCounter;
                } else // Dojo has everything --> anything not allowed will have already been filtered out
                {
                    // Any other Store mission measures the total of purchased Dojo items.
                    return CalculateDojoItemsBought();
                }
            } else if (_checkType == CheckType.Coins) {
                // COIN TRIGGERS

                if (_missionType == MissionType.CoinTotal) {

                    // Read at check time, so progress tracks the coin total whenever the Coins
                    // check runs.
                    return coinsManager.TotalCoins;

                } else {
                    Debug.Log("MissionsManager :: CheckCurrValue returning 0 because type is " + _missionType.ToString());
                    return 0;
                }

            } else if (_checkType == CheckType.Share) {

                // BRAGGING TRIGGERS
                if (_missionType == MissionType.Brag) {
                    return Brags;
                } else {
                    Debug.Log("MissionsManager :: CheckCurrValue returning 0 because type is " + _missionType.ToString());
                    return 0;
                }
            } else if (_checkType == CheckType.Navigation) {

                // NAVIGATION TRIGGERS
                if (itemEnum == "Credit") {
                    // Navigation missions are told apart by item text, Credit or Leaderboard, not
                    // by mission type.
                    return creditsNav;
                } else if (itemEnum == "Leaderboard") {
                    return leaderboardNav;
                } else {
                    Debug.Log("MissionsManager :: CheckCurrValue returning 0 because type " + _missionType.ToString() + " with item enum " + itemEnum + " could not be identified");
                    return 0;
                }
            } else if (_checkType == CheckType.NinjaStar) {

                // NINJA STAR TRIGGERS
                if (_missionType == MissionType.NinjaStar) {
                    // Stars used as reported by ninjaStarManager.
                    return ninjaStarManager.StarsUsed;
                } else {
                    Debug.Log("MissionsManager :: CheckCurrValue returning 0 because type is " + _missionType.ToString());
                    return 0;
                }
            } else {
                // This branch only logs and falls through to the final return of 0.
                Debug.Log("MissionsManager :: CheckCurrValue returning 0 because check type is not correct");
            }

        } else {
            Debug.Log("MissionsManager :: CheckCurrValue returning 0 because mission type is not correct");
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Recomputes progress for every open mission of one check type and completes those that reach
    /// their target. missionList is set to the stored field list itself, so the removals below
    /// shrink the real list; the empty list made first is only kept for None or unknown types.
    /// </summary>
    public void CheckMissionCompletion(CheckType checkType)
    {

        // Collects the gpIds completed in this call so they go to googlePlayManager in a single
        // update.
        List<string> gpIDs = new List<string>();

        List<MissionDataInfo> missionList = new List<MissionDataInfo>();

        if (checkType == CheckType.RoundEnd) {

            missionList = missionInfo_roundEnd;
            for (int i = 0; i < missionList.Count; i++) {

                // CurrTarget is stored on the mission so its menu row can show current progress
                // against the target.
                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    // Completing a mission records its gpId, flags it, moves it into
                    // missionsComplete and MissionCompletedIds, and creates its popup.
                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);

                    // Removing the current element shifts later ones down one slot; stepping i
                    // back makes the loop visit the element that moved into slot i. With three
                    // missions where the first completes, i goes 0, -1, 0 and the former second
                    // mission is checked next.
                    missionList.Remove(missionList[i]);
                    --i;

                    // Each completion grants 25 XP and 10 coins straight away, inside the loop.
                    AddXPFromAchievement();
                }
            }
        } else if (checkType == CheckType.Store) {

            // Same steps as the RoundEnd branch, applied to the store list.
            missionList = missionInfo_store;
            for (int i = 0; i < missionList.Count; i++) {
                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);

                    missionList.Remove(missionList[i]);
                    --i;

                    AddXPFromAchievement();
                }
            }
        } else if (checkType == CheckType.Coins) {

            // Same steps applied to the coins list.
            missionList = missionInfo_coins;
            for (int i = 0; i < missionList.Count; i++) {

                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);

                    missionList.Remove(missionList[i]);
                    --i;

                    AddXPFromAchievement();
                }
            }
        } else if (checkType == CheckType.Navigation) {

            // Same steps applied to the navigation list.
            missionList = missionInfo_navigation;
            for (int i = 0; i < missionList.Count; i++) {

                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);


                    missionList.Remove(missionList[i]);
                    --i;

                    AddXPFromAchievement();
                }
            }
        } else if (checkType == CheckType.NinjaStar) {

            // Same steps applied to the ninja star list.
            missionList = missionInfo_ninjaStar;
            for (int i = 0; i < missionList.Count; i++) {
                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);

                    missionList.Remove(missionList[i]);
                    --i;

                    AddXPFromAchievement();
                }
            }
        } else if (checkType == CheckType.Share) {

            // Same steps applied to the share list.
            missionList = missionInfo_share;
            for (int i = 0; i < missionList.Count; i++) {
                missionList[i].CurrTarget = CheckCurrValue(missionList[i].CheckType, missionList[i].MissionType, missionList[i].Target, missionList[i].Item);

                //adding item logic if currTarget is greater or equal to the target and the mission is not yet completed; also includes adding to instantiation for the mission menu complete list
                if (missionList[i].CurrTarget >= missionList[i].Target && missionList[i].Completed == false) {

                    gpIDs.Add(missionList[i].GpId);
                    missionList[i].Completed = true;

                    missionsComplete.Add(missionList[i]);
                    MissionCompletedIds.Add(missionList[i].GpId);
                    CreateAchievementItem(missionList[i]);

                    missionList.Remove(missionList[i]);
                    --i;

                    AddXPFromAchievement();
                }
            }

        } else if (checkType == CheckType.None) {

            Debug.Log("MissionsManager :: Missions came up as checktype of none");

        } else {
            Debug.Log("MissionsManager :: Did you forget to add a checktype to CheckMissionCompletion? (list is coming up empty)");
        }

        // mark completed achievements
        if (gpIDs.Count > 0) {
            // Sent only when at least one mission completed in this call.
            googlePlayManager.AchievementUpdate(gpIDs.ToArray());
        }
        // Schedules removal of every popup in achievementList and empties it, so popups made here
        // disappear after their delays.
        if (achievementList.Count > 0) {
            ShowAchievements();
        }
    }

    /// <summary>
    /// Records the mission's ID, clones the popup prefab under itemAchHolder with the mission's
    /// title and description, and adds it to achievementList for ShowAchievements.
    /// </summary>
    void CreateAchievementItem(MissionDataInfo achievementInfo)
    {
        playerCompMissionsList.Add(achievementInfo.ID);
        GameObject achievementObj = Instantiate(itemAchPrefab);
        achievementObj.transform.SetParent(itemAchHolder.transform);
        // Every popup gets the same local position, so several popups from one pass stack on top
        // of each other.
        achievementObj.transform.localPosition = new Vector3(18f, 217.5f, 0f);
        achievementObj.transform.localScale = new Vector3(1f, 1f, 1f);

        AchievementItem achievementComponent = achievementObj.GetComponent<AchievementItem>();
        achievementComponent.Description = achievementInfo.Description;
        achievementComponent.Title = achievementInfo.Title;

        // Setting name through the component renames its GameObject, giving each popup a
        // title-based name in the hierarchy.
        achievementComponent.name = "AchievementItem_" + achievementInfo.Title;

        achievementObj.SetActive(true);

        Debug.Log("MissionsManager :: Achievement created for " + achievementInfo.Description);
        // The popup stays in achievementList until ShowAchievements runs at the end of the same
        // CheckMissionCompletion call.
        achievementList.Add(achievementObj);
    }

    /// <summary>
    /// Schedules each popup's destruction with a rising delay, newest popup first.
    /// </summary>
    void ShowAchievements()
    {
        for (int i = 0; i < achievementList.Count; i++) {

            // Walks the list from its end: i = 0 takes the most recently added popup.
            int indexOfAchievement = achievementList.Count - 1 - i;
            // With three popups the newest goes after 2.5 s, the middle one after 3.5 s and the
            // oldest after 4.5 s.
            float time = despawnTime + i;

            Destroy(achievementList[indexOfAchievement], time);
        }
        // Clearing does not cancel the scheduled Destroy calls; the objects stay until their
        // delays pass.
        achievementList.Clear();
    }

    /// <summary>
    /// Maps a mission type to the check type that measures it: round, level, attack and defeat
    /// types go to RoundEnd; store, arena, word list, upgrade, character and accessory go to Store;
    /// the rest map one to one.
    /// </summary>
    MissionsManager.CheckType ReturnCheckType(MissionType _type)
    {
        if (_type == MissionType.Round || _type == MissionType.Level
            || _type == MissionType.Attack || _type == MissionType.DefeatNinja) {
            return CheckType.RoundEnd;
        }
        if (_type == MissionType.Store || _type == MissionType.Arena
            || _type == MissionType.WordList || _type == MissionType.Upgrade
            || _type == MissionType.Character || _type == MissionType.Accessory) {
            return CheckType.Store;
        }
        if (_type == MissionType.CoinTotal) {
            return CheckType.Coins;
        }
        if (_type == MissionType.Brag) {
            return CheckType.Share;
        }
        if (_type == MissionType.Navigation) {
            return CheckType.Navigation;
        }
        if (_type == MissionType.NinjaStar) {
            return CheckType.NinjaStar;
        }
        // Each of the fourteen MissionType members is handled above, so this is reached only by a
        // value outside the named members.
        Debug.Log("MissionDataInfo:: Did you forget to add a mission type or type it wrong into MissionsList1.txt for item with type: " + _type.ToString());
        return CheckType.None;
    }

    /// <summary>
    /// Reward for one completed mission, called once per completion by CheckMissionCompletion:
    /// xpToAdd XP to xpManager and 10 pickup coins to coinsManager.
    /// </summary>
    public void AddXPFromAchievement()
    {
        xpManager.AddAchievementXp(xpToAdd);
        coinsManager.AddPickupCoins(10);
    }
}

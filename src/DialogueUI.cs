/*
 * Supplies the game's on-screen text in English or French, choosing by the serialized
 * selectedLanguage reference. At Start it parses seven paired name/description dialogue files for
 * the current language, plus both level-message files, through CSVParser.parseCSV and appends each
 * row into the public lists. Most getters choose between an English and a French private string on
 * every call. A group of getters returns key strings for other lists rather than display text, and
 * four methods write a title and a description straight into caller-supplied UI Text components.
 * GetLevelMessage and GetLevelInfo index the level-message lists, so they rely on Start having
 * filled them first.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Nearly every entry follows one pattern: a private English field, a private French field, and a
/// method that reads selectedLanguage.GameLanguage at call time. French selects the French field,
/// and every other language value falls back to English. Because the check happens on each call, a
/// language change shows up in the next getter result. The lists loaded in Start are not reloaded
/// after a change.
/// </summary>
public class DialogueUI : MonoBehaviour
{
    //Text displayed at various points through the game.

    [Header("Word List Tutorial Text")]
    public List<string> WordListNames = new List<string>();
    public List<string> WordListDescriptions = new List<string>();

    [Header("Coin Packs Tutorial Text")]
    public List<string> CoinPackNames = new List<string>();
    public List<string> CoinPackDescriptions = new List<string>();

    [Header("Ninja Star Packs Tutorial Text")]
    public List<string> NinjaStarPackNames = new List<string>();
    public List<string> NinjaStarPackDescriptions = new List<string>();

    [Header("Arena List Tutorial Text")]
    public List<string> ArenaNames = new List<string>();
    public List<string> ArenaDescriptions = new List<string>();

    [Header("Character List Tutorial Text")]
    public List<string> CharacterNames = new List<string>();
    public List<string> CharacterDescriptions = new List<string>();

    [Header("Accessories List Tutorial Text")]
    public List<string> AccessoryNames = new List<string>();
    public List<string> AccessoryDescriptions = new List<string>();

    [Header("Upgrades List Tutorial Text")]
    public List<string> UpgradesNames = new List<string>();
    public List<string> UpgradesDescriptions = new List<string>();

    [Header("Tutorial Text")]
    public List<string> tutorialNames = new List<string>();
    public List<string> tutorialDescriptions = new List<string>();
    /// <summary>
    /// Key strings handed to CSVParser.parseCSV. Each French key is the base key with "_FR"
    /// appended, and the same rule holds for every pair below except the level-message pair, which
    /// carries "_EN" and "_FR" suffixes.
    /// </summary>
    private string tutorialText = "tutorialText";
    private string tutorialText_French = "tutorialText_FR";

    [Header("Select Word List Text")]
    public List<string> selectWordListNames = new List<string>();
    public List<string> selectWordListDescriptions = new List<string>();
    private string selectText = "selectWordListText";
    private string selectText_French = "selectWordListText_FR";

    [Header("Win Text")]
    public List<string> winNames = new List<string>();
    public List<string> winDescriptions = new List<string>();
    private string winText = "winText";
    private string winText_French = "winText_FR";

    [Header("Lose Text")]
    public List<string> loseNames = new List<string>();
    public List<string> loseDescriptions = new List<string>();
    private string loseText = "loseText";
    private string loseText_French = "loseText_FR";

    [Header("Share Text")]
    public List<string> shareNames = new List<string>();
    public List<string> shareDescriptions = new List<string>();
    private string shareText = "shareText";
    private string shareText_French = "shareText_FR";

    [Header("Profile Text")]
    public List<string> profileNames = new List<string>();
    public List<string> profileDescriptions = new List<string>();
    private string profileText = "profileList";
    private string profileText_French = "profileList_FR";

    [Header("Intro Text")]
    public List<string> introNames = new List<string>();
    public List<string> introDescriptions = new List<string>();
    private string introText = "introText";
    private string introText_French = "introText_FR";

    [Header("Level Msg Text")]
    public List<string> LevelMsg_EN = new List<string>();
    public List<string> LevelMsg_FR = new List<string>();
    private string levelMsgEn = "levelMessage_EN";
    private string levelMsgFr = "levelMessage_FR";

    [SerializeField]
    private SelectedLanguage selectedLanguage;
    /// <summary>
    /// English text for InsufficientFundsText; its French counterparts are declared next to that
    /// method.
    /// </summary>
    private string Title_Funds = "Insufficient Funds";
    private string Description_Funds = "Play more Ninjas to gain more coins!";


    /// <summary>
    /// Runs once, before the first frame. The French branch passes the "_FR" keys, and any other
    /// language passes the base keys. The same seven list pairs receive data in both branches, so
    /// nothing else here needs to know which branch ran.
    /// </summary>
    private void Start()
    {

        //Load and parse CSV texts into respective array
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            LoadDialogue(introText_French, introNames, introDescriptions);
            LoadDialogue(winText_French, winNames, winDescriptions);
            LoadDialogue(loseText_French, loseNames, loseDescriptions);
            LoadDialogue(shareText_French, shareNames, shareDescriptions);
            LoadDialogue(tutorialText_French, tutorialNames, tutorialDescriptions);
            LoadDialogue(selectText_French, selectWordListNames, selectWordListDescriptions);
            LoadDialogue(profileText_French, profileNames, profileDescriptions);
        }
        else
        {
            LoadDialogue(introText, introNames, introDescriptions);
            LoadDialogue(winText, winNames, winDescriptions);
            LoadDialogue(loseText, loseNames, loseDescriptions);
            LoadDialogue(shareText, shareNames, shareDescriptions);
            LoadDialogue(tutorialText, tutorialNames, tutorialDescriptions);
            LoadDialogue(selectText, selectWordListNames, selectWordListDescriptions);
            LoadDialogue(profileText, profileNames, profileDescriptions);
        }
        // Loaded outside the branch so both level-message lists exist after startup. This lets
        // GetLevelMessage and GetLevelInfo follow a later language switch, which the seven
        // dialogue lists above cannot do.
        LoadDialogue(levelMsgEn, LevelMsg_EN);
        LoadDialogue(levelMsgFr, LevelMsg_FR);
    }

    //------------------------------
    // ARRAY METHODS
    //------------------------------
    void LoadDialogue(string list, List<string> names, List<string> descriptions)
    {
        // Parses the file named by the key into rows of fields, split on ';'. Each row contributes
        // its field 0 as a name and its field 1 as a description.
        List<List<string>> dialogue = CSVParser.parseCSV(list, ';');

        // Example: if the rows parse as [A, x] and [B, y] and both lists start empty, the result
        // is names [A, B] and descriptions [x, y]. Fields past the second are ignored. A row with
        // fewer than two fields throws ArgumentOutOfRangeException at the indexer, and the rows
        // before it stay added.
        for (int i = 0; i < dialogue.Count; i++)
        {
            List<string> dialogueParams = dialogue[i];

            // Both Add calls happen in the same iteration, which keeps names and descriptions the
            // same length as long as no exception interrupts between them.
            names.Add(dialogueParams[0]);
            descriptions.Add(dialogueParams[1]);
        }

    }

    /// <summary>
    /// Single-column overload, used for the level-message files. It keeps field 0 of each row and
    /// discards the rest, so row i of the file becomes index i of names when the list starts empty.
    /// A row that parses to no fields throws ArgumentOutOfRangeException.
    /// </summary>
    void LoadDialogue(string list, List<string> names)
    {
        List<List<string>> dialogue = CSVParser.parseCSV(list, ';');

        for (int i = 0; i < dialogue.Count; i++)
        {
            List<string> dialogueParams = dialogue[i];

            names.Add(dialogueParams[0]);
        }

    }

    //------------------------------
    // ARRAY RETRIEVAL METHODS
    //------------------------------

    private string none = "None";
    private string none_FR = "Aucun";
    /// <summary>
    /// Returns "Aucun" for French and "None" otherwise. GetNoneUnlockedText and GetNoPowerupText
    /// return other strings, so pick the getter whose wording matches the label being filled.
    /// </summary>
    public string GetNoneTxt()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return none_FR;

        }
        else
        {
            return none;
        }
    }

    private string starText = "Ninja Stars";
    private string starText_FR = "Étoile Ninja";
    /// <summary>
    /// Label for the star currency. GetDojoStarMenuText returns the upper-case menu form.
    /// </summary>
    public string GetStarTxt()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return starText_FR;
        }
        else
        {
            return starText;
        }
    }

    private string round = "Round ";
    private string round_FR = "Ronde ";
    /// <summary>
    /// Both strings end with a space, so a number can be concatenated directly. For example,
    /// GetRound() + 3 gives "Round 3" in English and "Ronde 3" in French.
    /// </summary>
    public string GetRound()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return round_FR;
        }
        else
        {
            return round;
        }
    }

    private string on = "ON";
    private string on_fR = "SUR";
    /// <summary>
    /// Paired with GetOffText. A toggle label would call one or the other based on its state, and
    /// each call reads the language anew.
    /// </summary>
    public string GetOnText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return on_fR;
        }
        else
        {
            return on;
        }
    }

    private string off = "OFF";
    private string off_FR = "ÉTEINT";
    public string GetOffText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return off_FR;
        }
        else
        {
            return off;
        }
    }

    private string upgradeMenuText = "UPGRADES";
    private string upgradeMenuText_French = "AMÈLIORATIONS";
    /// <summary>
    /// First of the dojo menu getters. They all return upper-case headings, and the French strings
    /// are not always the same length as the English ones, so layouts must fit both.
    /// </summary>
    public string GetDojoUpgradeMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return upgradeMenuText_French;
        }
        else
        {
            return upgradeMenuText;
        }
    }

    private string wordMenuText = "WORD LISTS";
    private string wordMenuText_French = "LISTE DE MOTS";
    public string GetDojoWordMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return wordMenuText_French;
        }
        else
        {
            return wordMenuText;
        }
    }

    private string profileMenuText = "PROFILE";
    private string profileMenuText_French = "PROFIL";
    public string GetDojoProfileMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return profileMenuText_French;
        }
        else
        {
            return profileMenuText;
        }
    }

    private string starMenuText = "NINJA STARS";
    private string starMenuText_French = "ÉTOILE NINJA";
    public string GetDojoStarMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return starMenuText_French;
        }
        else
        {
            return starMenuText;
        }
    }

    private string arenaMenuText = "ARENA";
    private string arenaMenuText_French = "ARÈNE";
    public string GetDojoArenaMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return arenaMenuText_French;
        }
        else
        {
            return arenaMenuText;
        }
    }

    private string charMenuText = "CHARACTER";
    private string charMenuText_French = "PERSONNAGE";
    /// <summary>
    /// Returns "PERSONNAGE" for French, which is longer than "CHARACTER"; the same length
    /// difference applies to the other menu headings.
    /// </summary>
    public string GetDojoCharMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return charMenuText_French;
        }
        else
        {
            return charMenuText;
        }
    }

    private string coinsMenuText = "COINS";
    private string coinsMenuText_French = "MONNAIE";
    public string GetDojoCoinsMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return coinsMenuText_French;
        }
        else
        {
            return coinsMenuText;
        }
    }

    private string dojoMenuText = "THE DOJO";
    private string dojoMenuText_French = "LE DOJO";
    /// <summary>
    /// Heading for the dojo menu itself, as opposed to its sections above.
    /// </summary>
    public string GetDojoMenuText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return dojoMenuText_French;
        }
        else
        {
            return dojoMenuText;
        }
    }


    private string Title_Funds_French = "Fonds Insuffisants";
    private string Description_Funds_French = "Jouez plus de Ninjas pour gagner plus de pièces!";
    /// <summary>
    /// Writes into the two Text components passed in instead of returning strings. Both assignments
    /// sit in the same branch, so the title and the description always end up in the same language.
    /// Any text already on the components is replaced.
    /// </summary>
    public void InsufficientFundsText(Text title, Text description)
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            title.text = Title_Funds_French;
            description.text = Description_Funds_French;
        }
        else
        {
            title.text = Title_Funds;
            description.text = Description_Funds;
        }
    }

    private string Title_NA = "Not Available";
    private string Description_NA = "This item is only available for purchase through in game coins, not as in app purchase!";
    private string Title_NA_French = "Indisponible";
    private string Description_NA_French = "Cet article est uniquement disponible à l'achat dans les pièces de jeu, pas comme dans l'achat de l'application!";
    /// <summary>
    /// Same write-into-Text pattern as InsufficientFundsText. Its title strings are equal to those
    /// of LeaderboardText and AchievementsText, and only the descriptions differ.
    /// </summary>
    public void UnavailableText(Text title, Text description)
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            title.text = Title_NA_French;
            description.text = Description_NA_French;
        }
        else
        {
            title.text = Title_NA;
            description.text = Description_NA;
        }
    }

    private string Title_leaderboard = "Not Available";
    private string Description_leaderboard = "Sorry! The leaderboard is not available at this time. Check your Wi-Fi connection.";
    private string Title_leaderboard_French = "Indisponible";
    private string Description_leaderboard_French = "Pardon! Le classement n'est pas disponible pour le moment. Vérifiez votre connexion Wi-Fi.";
    /// <summary>
    /// Sets the unavailable-leaderboard message on the given components. The French description is
    /// chosen in the same branch as the French title.
    /// </summary>
    public void LeaderboardText(Text title, Text description)
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            title.text = Title_leaderboard_French;
            description.text = Description_leaderboard_French;
        }
        else
        {
            title.text = Title_leaderboard;
            description.text = Description_leaderboard;
        }
    }

    private string Title_achievements = "Not Available";
    private string Description_achievements = "Sorry! Your achievements are not available at this time. Check your Wi-Fi connection.";
    private string Title_achievements_French = "Indisponible";
    private string Description_achievements_French = "Pardon! Vos réalisations ne sont pas disponibles pour le moment. Vérifiez votre connexion Wi-Fi.";
    /// <summary>
    /// Like LeaderboardText, but with a description about achievements instead of the leaderboard.
    /// </summary>
    public void AchievementsText(Text title, Text description)
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            title.text = Title_achievements_French;
            description.text = Description_achievements_French;
        }
        else
        {
            title.text = Title_achievements;
            description.text = Description_achievements;
        }
    }


    private string LevelText = "Level";
    private string LevelText_French = "Niveau";
    /// <summary>
    /// Unlike GetRound, these strings carry no trailing space, so any number placed after them
    /// needs its own separator.
    /// </summary>
    public string GetLevelText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return LevelText_French;
        }
        else
        {
            return LevelText;
        }
    }

    private string CoinText = "Coins";
    private string CoinText_French = "Monnaie";
    public string GetCoinText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return CoinText_French;
        }
        else
        {
            return CoinText;
        }
    }

    private string NoPowerup = "None Unlocked";
    private string NoPowerup_French = "Aucun Déverrouillé";
    /// <summary>
    /// Returns "None Unlocked" in English. GetNoneUnlockedText below returns "None" in English and
    /// the same French string as this method.
    /// </summary>
    public string GetNoPowerupText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return NoPowerup_French;
        }
        else
        {
            return NoPowerup;
        }
    }

    private string NoneUnlocked = "None";
    private string NoneUnlocked_French = "Aucun Déverrouillé";
    public string GetNoneUnlockedText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return NoneUnlocked_French;
        }
        else
        {
            return NoneUnlocked;
        }
    }

    private string ninjaWordList = "NinjaWordLists";
    private string ninjaWordList_French = "NinjaWordLists_FR";
    /// <summary>
    /// Returns a key string rather than display text. The French key is the English key with "_FR"
    /// appended, the same convention as the dialogue keys loaded in Start.
    /// </summary>
    public string GetWordList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaWordList_French;
        }
        else
        {
            return ninjaWordList;
        }
    }

    private string ninjaCharacterList = "CharactersList";
    private string ninjaCharacterList_French = "CharactersList_FR";
    /// <summary>
    /// Key for the character list. It follows the same "_FR" suffix rule as GetWordList.
    /// </summary>
    public string GetCharacterList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaCharacterList_French;
        }
        else
        {
            return ninjaCharacterList;
        }
    }

    private string ninjaAccessoryList = "AccessoriesList";
    private string ninjaAccessoryList_French = "AccessoriesList_FR";
    public string GetAccessoryList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaAccessoryList_French;
        }
        else
        {
            return ninjaAccessoryList;
        }
    }

    private string ninjaUpgradeList = "UpgradesList";
    private string ninjaUpgradeList_French = "UpgradesList_FR";
    public string GetUpgradeList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaUpgradeList_French;
        }
        else
        {
            return ninjaUpgradeList;
        }
    }

    /// <summary>
    /// The key includes a "Missions/" prefix, and the French key appends "_FR" after the whole
    /// path, giving "Missions/MissionList1_FR".
    /// </summary>
    private string ninjaMissionList = "Missions/MissionList1";
    private string ninjaMissionList_French = "Missions/MissionList1_FR";
    public string GetMissionsList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaMissionList_French;
        }
        else
        {
            return ninjaMissionList;
        }
    }

    private string ninjaArenaList = "ArenasList";
    private string ninjaArenaList_French = "ArenasList_FR";
    public string GetArenaList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaArenaList_French;
        }
        else
        {
            return ninjaArenaList;
        }
    }

    private string ninjaStarList = "GetNinjaStarsList";
    private string ninjaStarList_French = "GetNinjaStarsList_FR";
    /// <summary>
    /// Key string "GetNinjaStarsList", used as it stands; the French variant appends "_FR" like the
    /// other keys.
    /// </summary>
    public string GetStarList()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return ninjaStarList_French;
        }
        else
        {
            return ninjaStarList;
        }
    }

    private string FacebookLogin = "Logged in as ";
    private string FacebookLogin_French = "Connecté dans un ";
    /// <summary>
    /// Both strings end with a space so that a name can be appended directly after them.
    /// </summary>
    public string GetFacebookLoginText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return FacebookLogin_French;
        }
        else
        {
            return FacebookLogin;
        }
    }

    private string steamleaderboard = "Check out your score on the Steam community leaderboard!";
    private string steamleaderboard_French = "Découvrez votre score sur le classement de la communauté Steam!";
    /// <summary>
    /// Full sentence returned as is, with no placeholder to fill.
    /// </summary>
    public string GetSteamLeaderboardText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return steamleaderboard_French;
        }
        else
        {
            return steamleaderboard;
        }
    }

    private string FacebookNotLogged = "You are not logged in.";
    private string FacebookNotLogged_French = "Vous n'êtes pas connecté.";
    /// <summary>
    /// Returned whole. It needs no appended value, unlike GetFacebookLoginText.
    /// </summary>
    public string GetFacebookNotLoggedText()
    {

        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return FacebookNotLogged_French;
        }
        else
        {
            return FacebookNotLogged;
        }
    }

    private string FacebookOnShare = "Thanks for sharing!";
    private string FacebookOnShare_French = "Merci d'avoir partagé!";
    public string GetFacebookShareText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return FacebookOnShare_French;
        }
        else
        {
            return FacebookOnShare;
        }
    }

    private string OnnTitle = "Oh No! Ninjas!";
    private string OnnTitle_French = "Oh Non! Ninjas!";
    /// <summary>
    /// Game title text. The English and French forms differ only in "No" versus "Non".
    /// </summary>
    public string GetTitleText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return OnnTitle_French;
        }
        else
        {
            return OnnTitle;
        }
    }

    private string onnDescription = "Oh no! Ninjas are attacking!  Type the words to defeat them!";
    private string onnDescription_French = "Oh non! Les ninjas attaquent! Tapez les mots pour les vaincre!";
    /// <summary>
    /// One-line description of the game. The English string contains two spaces after the first
    /// sentence; the French string has one.
    /// </summary>
    public string GetDescriptionText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return onnDescription_French;
        }
        else
        {
            return onnDescription;
        }
    }

    /// <summary>
    /// Indexes the list for the current language directly, with no bounds check. level must be
    /// between 0 and Count-1 of that list, or ArgumentOutOfRangeException is thrown. Before Start
    /// has run, both lists are empty, so any call throws. GetLevelInfo pairs level n with index n,
    /// so level 1 reads the second parsed row.
    /// </summary>
    public string GetLevelMessage(int level)
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return LevelMsg_FR[level];
        }
        else
        {
            return LevelMsg_EN[level];
        }
    }

    /// <summary>
    /// Builds a new 16-entry array of new LevelDataInfo objects on each call, so changes a caller
    /// makes to its copy do not reach later calls. The two branches hold identical values and
    /// differ only in which level-message list supplies the last argument, so any change to a level
    /// must be made in both. Entry n uses message index n for n from 1 to 16, and index 0 is never
    /// read here.
    /// </summary>
    public LevelDataInfo[] GetLevelInfo()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            // French branch. A French message list with fewer than 17 entries throws
            // ArgumentOutOfRangeException while this array is being built.
            return new LevelDataInfo[]
            {
            new LevelDataInfo(1, 50, 1000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.TopHat, CharacterManager.AcccessoryType.Aviators, ArenaSettingManager.Arena.none, LevelMsg_FR[1]),
            new LevelDataInfo(2, 250, 2000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.MuiTaiFemale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.Fez, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[2]),
            new LevelDataInfo(3, 250, 3000, UpgradesManager.Upgrade.PowerUp4, CharacterManager.CharacterType.MuiTaiFemale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.GagaGlass, CharacterManager.AcccessoryType.TruckerHat, ArenaSettingManager.Arena.none, LevelMsg_FR[3]),
            new LevelDataInfo(4, 250, 4000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.RetroGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[4]),
            new LevelDataInfo(5, 500, 5000, UpgradesManager.Upgrade.PowerUp1, CharacterManager.CharacterType.PunkMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.alleyWay, LevelMsg_FR[5]),
            new LevelDataInfo(6, 500, 6000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Robot01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.PoliceHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[6]),
            new LevelDataInfo(7, 500, 7000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale03, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.ConstrHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[7]),
            new LevelDataInfo(8, 500, 8000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.KFuFemale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.PotterGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[8]),
            new LevelDataInfo(9, 500, 9000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.MonkMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.SillyGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[9]),
            new LevelDataInfo(10, 1000, 10000, UpgradesManager.Upgrade.PowerUp2, CharacterManager.CharacterType.WushuFemale01, CharacterManager.CharacterType.MonkMale02, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.wrestlingRing, LevelMsg_FR[10]),
            new LevelDataInfo(11, 1000, 11000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.KarateMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.SailorHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[11]),
            new LevelDataInfo(12, 1000, 12000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Skeleton01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.LaserEyes, CharacterManager.AcccessoryType.PandaHat, ArenaSettingManager.Arena.none, LevelMsg_FR[12]),
            new LevelDataInfo(13, 1000, 13000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Troll01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[13]),
            new LevelDataInfo(14, 1000, 14000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Alien01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.WizHat, CharacterManager.AcccessoryType.CowboyHat, ArenaSettingManager.Arena.none, LevelMsg_FR[14]),
            new LevelDataInfo(15, 1500, 15000, UpgradesManager.Upgrade.PowerUp3, CharacterManager.CharacterType.CFu01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.MonitorHead, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.zenGarden, LevelMsg_FR[15]),
            new LevelDataInfo(16, 2000, 16000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.None, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_FR[16]),
            };
        }
        else
        {
            // English branch, used for every language other than French. Each row must stay in
            // step with its twin in the French branch above.
            return new LevelDataInfo[]
            {
            new LevelDataInfo(1, 50, 1000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.TopHat, CharacterManager.AcccessoryType.Aviators, ArenaSettingManager.Arena.none, LevelMsg_EN[1]),
            new LevelDataInfo(2, 250, 2000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.MuiTaiFemale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.Fez, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[2]),
            new LevelDataInfo(3, 250, 3000, UpgradesManager.Upgrade.PowerUp4, CharacterManager.CharacterType.MuiTaiFemale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.GagaGlass, CharacterManager.AcccessoryType.TruckerHat, ArenaSettingManager.Arena.none, LevelMsg_EN[3]),
            new LevelDataInfo(4, 250, 4000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.RetroGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[4]),
            new LevelDataInfo(5, 500, 5000, UpgradesManager.Upgrade.PowerUp1, CharacterManager.CharacterType.PunkMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.alleyWay, LevelMsg_EN[5]),
            new LevelDataInfo(6, 500, 6000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Robot01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.PoliceHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[6]),
            new LevelDataInfo(7, 500, 7000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.WrestlerMale03, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.ConstrHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[7]),
            new LevelDataInfo(8, 500, 8000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.KFuFemale02, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.PotterGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[8]),
            new LevelDataInfo(9, 500, 9000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.MonkMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.SillyGlass, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[9]),
            new LevelDataInfo(10, 1000, 10000, UpgradesManager.Upgrade.PowerUp2, CharacterManager.CharacterType.WushuFemale01, CharacterManager.CharacterType.MonkMale02, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.wrestlingRing, LevelMsg_EN[10]),
            new LevelDataInfo(11, 1000, 11000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.KarateMale01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.SailorHat, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[11]),
            new LevelDataInfo(12, 1000, 12000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Skeleton01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.LaserEyes, CharacterManager.AcccessoryType.PandaHat, ArenaSettingManager.Arena.none, LevelMsg_EN[12]),
            new LevelDataInfo(13, 1000, 13000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Troll01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[13]),
            new LevelDataInfo(14, 1000, 14000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.Alien01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.WizHat, CharacterManager.AcccessoryType.CowboyHat, ArenaSettingManager.Arena.none, LevelMsg_EN[14]),
            new LevelDataInfo(15, 1500, 15000, UpgradesManager.Upgrade.PowerUp3, CharacterManager.CharacterType.CFu01, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.MonitorHead, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.zenGarden, LevelMsg_EN[15]),
            new LevelDataInfo(16, 2000, 16000, UpgradesManager.Upgrade.None, CharacterManager.CharacterType.None, CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, CharacterManager.AcccessoryType.None, ArenaSettingManager.Arena.none, LevelMsg_EN[16]),
            };
        }

    }

    private string successTxt = "Your purchase was successful! Thank you!";
    private string successTxt_FR = "Votre achat a été réussi! Je vous remercie!";
    /// <summary>
    /// Returned after a purchase succeeds; GetPurchaseFailText is its counterpart.
    /// </summary>
    public string GetPurchaseSuccessText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return successTxt_FR;
        }
        else
        {
            return successTxt;
        }
    }

    private string failTxt = "Please try again. Your purchase failed.";
    private string failTxt_FR = "Veuillez réessayer.Votre achat a échoué.";
    /// <summary>
    /// Failure message. The French string has no space after the first period, and it is returned
    /// exactly as stored.
    /// </summary>
    public string GetPurchaseFailText()
    {
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French)
        {
            return failTxt_FR;
        }
        else
        {
            return failTxt;
        }
    }

}

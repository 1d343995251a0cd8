/*
 * Saves player progress as a UTF-8 JSON file under Unity's persistent data path and copies it into
 * the game's managers. Serializable classes group the state by system, and SaveStateData bundles
 * one of each, with defaults when built empty. On Awake the manager builds the file path, writes a
 * default save if no file exists or reads the existing one, then pushes the values into every
 * referenced manager. SaveGameState works the other way: it snapshots each manager into fresh data
 * objects and overwrites the file.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Marked serializable with public fields so JsonUtility writes and reads each group as a nested
/// JSON object.
/// </summary>
[System.Serializable]
public class SaveStateData
{
    public static SaveStateData currentGame;

    public AudioData AudioData;
    public MusicData MusicData;
    public ArenaData ArenaData;
    public CharacterData CharacterData;
    public CoinData CoinData;
    public LevelData LevelData;
    public NinjaStarData NinjaStarData;
    public WordListsData WordListsData;
    public MissionData_GameLoop MissionData_GameLoop;
    public MissionData_MissionManager MissionData_MissionManager;

    /// <summary>
    /// Default state, used on first launch and as the fallback when the file cannot be read; each
    /// group's parameterless constructor supplies its own defaults.
    /// </summary>
    public SaveStateData()
    {
        CharacterData = new CharacterData();
        AudioData = new AudioData();
        MusicData = new MusicData();
        ArenaData = new ArenaData();
        CoinData = new CoinData();
        LevelData = new LevelData();
        NinjaStarData = new NinjaStarData();
        WordListsData = new WordListsData();
        MissionData_GameLoop = new MissionData_GameLoop();
        MissionData_MissionManager = new MissionData_MissionManager();
    }

    /// <summary>
    /// Stores the given group objects as they are, so the new instance shares them with the caller
    /// instead of copying them.
    /// </summary>
    public SaveStateData(CharacterData characterData, AudioData audioData, MusicData musicData, ArenaData arenaData, CoinData coinData, LevelData levelData, NinjaStarData ninjaStarData, WordListsData wordListData, MissionData_GameLoop missionData_GameLoop, MissionData_MissionManager missionData_MissionManager)
    {
        CharacterData = characterData;
        AudioData = audioData;
        MusicData = musicData;
        ArenaData = arenaData;
        CoinData = coinData;
        LevelData = levelData;
        NinjaStarData = ninjaStarData;
        WordListsData = wordListData;
        MissionData_GameLoop = missionData_GameLoop;
        MissionData_MissionManager = missionData_MissionManager;
    }

}

[System.Serializable]
public class CharacterData
{
    public CharacterManager.CharacterType CharacterType;
    public CharacterManager.AcccessoryType AccessoryBoth;
    public CharacterManager.AcccessoryType AccessoryFace;
    public CharacterManager.AcccessoryType AccessoryHead;

    public CharacterData(CharacterManager.CharacterType characterType, CharacterManager.AcccessoryType accessoryBoth, CharacterManager.AcccessoryType accessoryFace, CharacterManager.AcccessoryType accessoryHead)
    {
        CharacterType = characterType;
        AccessoryBoth = accessoryBoth;
        AccessoryFace = accessoryFace;
        AccessoryHead = accessoryHead;
    }

    /// <summary>
    /// Default appearance: KFuMale01 body with None in all three accessory slots.
    /// </summary>
    public CharacterData()
    {
        CharacterType = CharacterManager.CharacterType.KFuMale01;
        AccessoryBoth = CharacterManager.AcccessoryType.None;
        AccessoryFace = CharacterManager.AcccessoryType.None;
        AccessoryHead = CharacterManager.AcccessoryType.None;
    }
}


[System.Serializable]
public class AudioData
{
    /// <summary>
    /// Both the initializer and the parameterless constructor give true, so sound effects start
    /// enabled in a new save.
    /// </summary>
    public bool SfxEnabled = true;

    public AudioData(bool sfxEnabled)
    {
        SfxEnabled = sfxEnabled;
    }

    public AudioData()
    {
        SfxEnabled = true;
    }
}


[System.Serializable]
public class MusicData
{
    public bool MfxEnabled;


    public MusicData(bool mfxEnabled)
    {
        MfxEnabled = mfxEnabled;
    }

    public MusicData()
    {
        MfxEnabled = true;
    }
}


[System.Serializable]
public class ArenaData
{
    public ArenaSettingManager.Arena Arena;

    public ArenaData()
    {
        Arena = ArenaSettingManager.Arena.dojoStudio;
    }

    public ArenaData(ArenaSettingManager.Arena arena)
    {
        Arena = arena;
    }
}


[System.Serializable]
public class CoinData
{
    public int Coins;
    public int TotalCoins;
    public int CoinsUsedDojo;
    public System.Collections.Generic.List<string> CoinPurchaseIDs;

    /// <summary>
    /// A new save starts with 1000 coins, counted in both the spendable and the total figures, 0
    /// used in the dojo, and an empty purchase ID list.
    /// </summary>
    public CoinData()
    {
        Coins = 1000;
        TotalCoins = 1000;
        CoinsUsedDojo = 0;
        CoinPurchaseIDs = new System.Collections.Generic.List<string>();
    }

    /// <summary>
    /// The list passed in is stored as is, not copied.
    /// </summary>
    public CoinData(int coins, int totalCoins, int coinsUsedDojo, System.Collections.Generic.List<string> coinPurchaseIDs)
    {
        Coins = coins;
        TotalCoins = totalCoins;
        CoinsUsedDojo = coinsUsedDojo;
        CoinPurchaseIDs = coinPurchaseIDs;
    }
}


[System.Serializable]
public class LevelData
{
    public int Level;
    public int Xp;
    public UpgradesManager.Upgrade CurrentUpgrade;

    /// <summary>
    /// Level and XP both start at 0, with no active upgrade.
    /// </summary>
    public LevelData()
    {
        Level = 0;
        Xp = 0;
        CurrentUpgrade = UpgradesManager.Upgrade.None;
    }

    public LevelData(int level, int xp, UpgradesManager.Upgrade currentUpgrade)
    {
        Level = level;
        Xp = xp;
        CurrentUpgrade = currentUpgrade;
    }
}

[System.Serializable]
public class NinjaStarData
{
    public int NinjaStars;
    public int StarsTotal;
    public int StarsUsed;
    public int StarPack1_NumPurchased;
    public int StarPack2_NumPurchased;
    public int StarPack3_NumPurchased;
    public int StarPack4_NumPurchased;
    public int StarPack5_NumPurchased;

    /// <summary>
    /// Every star count and every pack purchase count starts at zero.
    /// </summary>
    public NinjaStarData()
    {
        NinjaStars = 0;
        StarsTotal = 0;
        StarsUsed = 0;
        StarPack1_NumPurchased = 0;
        StarPack2_NumPurchased = 0;
        StarPack3_NumPurchased = 0;
        StarPack4_NumPurchased = 0;
        StarPack5_NumPurchased = 0;
    }

    public NinjaStarData(int ninjaStars, int starsTotal, int starsUsed, int pack1Num, int pack2Num, int pack3Num, int pack4Num, int pack5Num)
    {
        NinjaStars = ninjaStars;
        StarsTotal = starsTotal;
        StarsUsed = starsUsed;
        StarPack1_NumPurchased = pack1Num;
        StarPack2_NumPurchased = pack2Num;
        StarPack3_NumPurchased = pack3Num;
        StarPack4_NumPurchased = pack4Num;
        StarPack5_NumPurchased = pack5Num;
    }
}


/// <summary>
/// Every serialized reference must be assigned in the Inspector. LoadInData,
/// UpdatePlayerDataFromFile and SaveGameStateToFile read or write them without null checks, and
/// LoadInData already runs during Awake.
/// </summary>
public class SaveGameManager : MonoBehaviour
{
    [SerializeField] private Character character;
    [SerializeField] private CharacterManager characterManager;

    [SerializeField] private AudioManager audioManager;
    [SerializeField] private MusicManager musicManager;
    [SerializeField] private ArenaSettingManager arenaManager;

    [SerializeField] private CoinsManager coinsManager;
    [SerializeField] private LevelManager levelManager;
    [SerializeField] private XpManager xpManager;
    [SerializeField] private UpgradesManager upgradesManager;
    [SerializeField] private NinjaStarManager ninjaStarManager;
    [SerializeField] private WordListsManager wordListsManager;
    [SerializeField] private GameLoop gameloop;
    [SerializeField] private MissionsManager missionsManager;

    /// <summary>
    /// Set in Awake and empty before that, so none of the file methods can work before Awake has
    /// run.
    /// </summary>
    private string saveGameFilePath = "";

    private bool startGame;

    /// <summary>
    /// Working copy of the save. LoadInData reads from it, and SaveGameStateToFile replaces all of
    /// its groups before serializing it.
    /// </summary>
    SaveStateData currSaveData;

    /// <summary>
    /// The path is built first because CreateSaveDataFile checks for this file, writes or reads it,
    /// and then applies the data, all within this call.
    /// </summary>
    private void Awake()
    {
        saveGameFilePath = Application.persistentDataPath + "/ninjaSaveGameFile.dat";
        CreateSaveDataFile();
    }


    /// <summary>
    /// Applies currSaveData to the game. Unlike UpdatePlayerDataFromFile, it also calls the load
    /// methods for the arena, character, accessories and music, not just the property setters.
    /// </summary>
    public void LoadInData()
    {
        // load in final save data file into corresponding in-game systems
        arenaManager.CurrentArena = ArenaSettingManager.Arena.none;
        // CurrentArena is set to none just before this call, so LoadArena always starts from none,
        // even when the saved arena equals the one already shown.
        arenaManager.LoadArena(currSaveData.ArenaData.Arena);

        character.CharBodyType = CharacterManager.CharacterType.None;
        // Follows the arena's pattern: the body type is cleared to None right before the saved
        // character is loaded.
        character.LoadCharacter(currSaveData.CharacterData.CharacterType);

        character.CharBothAccType = currSaveData.CharacterData.AccessoryBoth;
        character.CharFaceAccType = currSaveData.CharacterData.AccessoryFace;
        character.CharHeadAccType = currSaveData.CharacterData.AccessoryHead;
        // All three accessory types are assigned before this reload call, so they already hold the
        // saved values when it runs.
        character.ReloadCurrAccessories(true);

        audioManager.SFXEnabled = currSaveData.AudioData.SfxEnabled;
        // The cross toggle is turned off when effects are enabled and on when they are disabled,
        // so its state is the opposite of the stored flag.
        if (audioManager.SFXEnabled)
            audioManager.SfxCrossToggleOff();
        else
            audioManager.SfxCrossToggleOn();

        musicManager.MFXEnabled = currSaveData.MusicData.MfxEnabled;
        // The saved music flag is assigned before the loop starts, so StartMusicLoop runs with the
        // restored setting.
        musicManager.StartMusicLoop();

        coinsManager.PlayerCoins = currSaveData.CoinData.Coins;
        coinsManager.TotalCoins = currSaveData.CoinData.TotalCoins;
        coinsManager.CoinsUsedDojo = currSaveData.CoinData.CoinsUsedDojo;
        coinsManager.CoinPurchaseIDs = currSaveData.CoinData.CoinPurchaseIDs;

        levelManager.CurrLevel = currSaveData.LevelData.Level;
        xpManager.PlayerXPs = currSaveData.LevelData.Xp;
        upgradesManager.ActiveUpgrade = currSaveData.LevelData.CurrentUpgrade;

        ninjaStarManager.PlayerNinjaStars = currSaveData.NinjaStarData.NinjaStars;
        ninjaStarManager.StarsTotal = currSaveData.NinjaStarData.StarsTotal;
        ninjaStarManager.StarsUsed = currSaveData.NinjaStarData.StarsUsed;
        ninjaStarManager.StarPack1_NumPurchased = currSaveData.NinjaStarData.StarPack1_NumPurchased;
        ninjaStarManager.StarPack2_NumPurchased = currSaveData.NinjaStarData.StarPack2_NumPurchased;
        ninjaStarManager.StarPack3_NumPurchased = currSaveData.NinjaStarData.StarPack3_NumPurchased;
        ninjaStarManager.StarPack4_NumPurchased = currSaveData.NinjaStarData.StarPack4_NumPurchased;
        ninjaStarManager.StarPack5_NumPurchased = currSaveData.NinjaStarData.StarPack5_NumPurchased;

        wordListsManager.General1_TimesUsed = currSaveData.WordListsData.General1_TimesUsed;
        wordListsManager.PopCulture_TimesUsed = currSaveData.WordListsData.PopCulture_TimesUsed;
        wordListsManager.Sports_TimesUsed = currSaveData.WordListsData.Sports_TimesUsed;
        wordListsManager.FoodDrink_TimesUsed = currSaveData.WordListsData.FoodDrink_TimesUsed;
        wordListsManager.WorldTour_TimesUsed = currSaveData.WordListsData.WorldTour_TimesUsed;
        wordListsManager.School_TimesUsed = currSaveData.WordListsData.School_TimesUsed;
        wordListsManager.Books_TimesUsed = currSaveData.WordListsData.Books_TimesUsed;
        wordListsManager.Technology_TimesUsed = currSaveData.WordListsData.Technology_TimesUsed;
        wordListsManager.Science_TimesUsed = currSaveData.WordListsData.Science_TimesUsed;
        wordListsManager.VideoGames_TimesUsed = currSaveData.WordListsData.VideoGames_TimesUsed;
        wordListsManager.TVShows_TimesUsed = currSaveData.WordListsData.TVShows_TimesUsed;
        wordListsManager.Movies_TimesUsed = currSaveData.WordListsData.Movies_TimesUsed;
        wordListsManager.Music_TimesUsed = currSaveData.WordListsData.Music_TimesUsed;
        wordListsManager.Cartoons_TimesUsed = currSaveData.WordListsData.Cartoons_TimesUsed;
        wordListsManager.ComicBooks_TimesUsed = currSaveData.WordListsData.ComicBooks_TimesUsed;
        wordListsManager.Comedy_TimesUsed = currSaveData.WordListsData.Comedy_TimesUsed;
        wordListsManager.SciFi_TimesUsed = currSaveData.WordListsData.SciFi_TimesUsed;

        // Round and streak statistics are stored in the GameLoop group.
        gameloop.OverallAccuracy = currSaveData.MissionData_GameLoop.PrevAccuracy;
        gameloop.BestWordStreak = currSaveData.MissionData_GameLoop.WordStreak;
        gameloop.RoundNumberStreak = currSaveData.MissionData_GameLoop.RoundStreak;
        gameloop.roundNumber = currSaveData.MissionData_GameLoop.RoundNumber;

        // Completed mission IDs come from MissionData_GameLoop, not MissionData_MissionManager,
        // and SaveGameStateToFile writes them to that same group, so both sides must change
        // together.
        missionsManager.MissionCompletedIds = currSaveData.MissionData_GameLoop.AchCompleted;
        missionsManager.WinRound = currSaveData.MissionData_MissionManager.RoundsWon;
        missionsManager.LoseRound = currSaveData.MissionData_MissionManager.RoundsLost;
        missionsManager.GivenUpRounds = currSaveData.MissionData_MissionManager.RoundsGivenUp;
        missionsManager.AttacksSurvived = currSaveData.MissionData_MissionManager.AttacksSurvived;
        missionsManager.DefeatedNinjas = currSaveData.MissionData_MissionManager.DefeatedNinjas;
        missionsManager.Brags = currSaveData.MissionData_MissionManager.Brags;
        missionsManager.CreditsNav = currSaveData.MissionData_MissionManager.CreditsNav;
        missionsManager.LeaderboardNav = currSaveData.MissionData_MissionManager.LeaderboardNav;
    }

    /// <summary>
    /// Public entry point that writes every manager's current state to disk at once, on the calling
    /// thread.
    /// </summary>
    public void SaveGameState()
    {
        Debug.Log("SaveGameManager :: save game called, saving game...");
        SaveGameStateToFile();
    }

    /// <summary>
    /// Assigns the same values as LoadInData, but calls no load, reload, toggle or music method. It
    /// also leaves CreditsNav and LeaderboardNav on missionsManager as they are.
    /// </summary>
    private void UpdatePlayerDataFromFile()
    {
        Debug.Log("SaveGameManager :: updating player data from file.");
        // update values
        character.CharBodyType = currSaveData.CharacterData.CharacterType;
        character.CharBothAccType = currSaveData.CharacterData.AccessoryBoth;
        character.CharFaceAccType = currSaveData.CharacterData.AccessoryFace;
        character.CharHeadAccType = currSaveData.CharacterData.AccessoryHead;

        audioManager.SFXEnabled = currSaveData.AudioData.SfxEnabled;

        musicManager.MFXEnabled = currSaveData.MusicData.MfxEnabled;

        arenaManager.CurrentArena = currSaveData.ArenaData.Arena;

        coinsManager.PlayerCoins = currSaveData.CoinData.Coins;
        coinsManager.TotalCoins = currSaveData.CoinData.TotalCoins;
        coinsManager.CoinsUsedDojo = currSaveData.CoinData.CoinsUsedDojo;
        coinsManager.CoinPurchaseIDs = currSaveData.CoinData.CoinPurchaseIDs;

        levelManager.CurrLevel = currSaveData.LevelData.Level;
        xpManager.PlayerXPs = currSaveData.LevelData.Xp;
        upgradesManager.ActiveUpgrade = currSaveData.LevelData.CurrentUpgrade;

        ninjaStarManager.PlayerNinjaStars = currSaveData.NinjaStarData.NinjaStars;
        ninjaStarManager.StarsTotal = currSaveData.NinjaStarData.StarsTotal;
        ninjaStarManager.StarsUsed = currSaveData.NinjaStarData.StarsUsed;
        ninjaStarManager.StarPack1_NumPurchased = currSaveData.NinjaStarData.StarPack1_NumPurchased;
        ninjaStarManager.StarPack2_NumPurchased = currSaveData.NinjaStarData.StarPack2_NumPurchased;
        ninjaStarManager.StarPack3_NumPurchased = currSaveData.NinjaStarData.StarPack3_NumPurchased;
        ninjaStarManager.StarPack4_NumPurchased = currSaveData.NinjaStarData.StarPack4_NumPurchased;
        ninjaStarManager.StarPack5_NumPurchased = currSaveData.NinjaStarData.StarPack5_NumPurchased;

        wordListsManager.General1_TimesUsed = currSaveData.WordListsData.General1_TimesUsed;
        wordListsManager.PopCulture_TimesUsed = currSaveData.WordListsData.PopCulture_TimesUsed;
        wordListsManager.Sports_TimesUsed = currSaveData.WordListsData.Sports_TimesUsed;
        wordListsManager.FoodDrink_TimesUsed = currSaveData.WordListsData.FoodDrink_TimesUsed;
        wordListsManager.WorldTour_TimesUsed = currSaveData.WordListsData.WorldTour_TimesUsed;
        wordListsManager.School_TimesUsed = currSaveData.WordListsData.School_TimesUsed;
        wordListsManager.Books_TimesUsed = currSaveData.WordListsData.Books_TimesUsed;
        wordListsManager.Technology_TimesUsed = currSaveData.WordListsData.Technology_TimesUsed;
        wordListsManager.Science_TimesUsed = currSaveData.WordListsData.Science_TimesUsed;
        wordListsManager.VideoGames_TimesUsed = currSaveData.WordListsData.VideoGames_TimesUsed;
        wordListsManager.TVShows_TimesUsed = currSaveData.WordListsData.TVShows_TimesUsed;
        wordListsManager.Movies_TimesUsed = currSaveData.WordListsData.Movies_TimesUsed;
        wordListsManager.Music_TimesUsed = currSaveData.WordListsData.Music_TimesUsed;
        wordListsManager.Cartoons_TimesUsed = currSaveData.WordListsData.Cartoons_TimesUsed;
        wordListsManager.ComicBooks_TimesUsed = currSaveData.WordListsData.ComicBooks_TimesUsed;
        wordListsManager.Comedy_TimesUsed = currSaveData.WordListsData.Comedy_TimesUsed;
        wordListsManager.SciFi_TimesUsed = currSaveData.WordListsData.SciFi_TimesUsed;

        gameloop.OverallAccuracy = currSaveData.MissionData_GameLoop.PrevAccuracy;
        gameloop.BestWordStreak = currSaveData.MissionData_GameLoop.WordStreak;
        gameloop.RoundNumberStreak = currSaveData.MissionData_GameLoop.RoundStreak;
        gameloop.roundNumber = currSaveData.MissionData_GameLoop.RoundNumber;

        missionsManager.MissionCompletedIds = currSaveData.MissionData_GameLoop.AchCompleted;
        missionsManager.WinRound = currSaveData.MissionData_MissionManager.RoundsWon;
        missionsManager.LoseRound = currSaveData.MissionData_MissionManager.RoundsLost;
        missionsManager.GivenUpRounds = currSaveData.MissionData_MissionManager.RoundsGivenUp;
        missionsManager.AttacksSurvived = currSaveData.MissionData_MissionManager.AttacksSurvived;
        missionsManager.DefeatedNinjas = currSaveData.MissionData_MissionManager.DefeatedNinjas;
        missionsManager.Brags = currSaveData.MissionData_MissionManager.Brags;
    }

    /// <summary>
    /// Always starts from default data. If the file is missing, those defaults are written as JSON.
    /// If it exists, the loaded groups replace the defaults only when LoadGameStateFromFile returns
    /// non-null; otherwise the defaults remain. In both cases LoadInData then applies whatever
    /// currSaveData holds. When a file is loaded, its group objects are passed by reference into a
    /// new SaveStateData and are not cloned.
    /// </summary>
    private void CreateSaveDataFile()
    {
        // first launch, create this file
        currSaveData = new SaveStateData();

        // check if file exists at this location
        if (!File.Exists(saveGameFilePath))
        {
            // file doesn't exist, so create it fresh
            FileStream file = File.Create(saveGameFilePath);

            // File.Create leaves the new file open, so the finally block below closes it whether
            // or not serialization succeeds.
            try
            {
                // JsonUtility turns the default SaveStateData into JSON text, which is then
                // encoded as UTF-8 bytes.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(currSaveData));
                file.Write(bytes, 0, bytes.Length);
            }
            catch (System.Exception ex)
            {
                // The error is logged and not rethrown, so startup continues and LoadInData still
                // applies the defaults.
                Debug.LogError("Failed to serialize. Reason: " + ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            // file exists, load it
            SaveStateData loadedData = LoadGameStateFromFile();

            // set current info and pass along to game
            if (loadedData != null)
                currSaveData = new SaveStateData(loadedData.CharacterData, loadedData.AudioData, loadedData.MusicData, loadedData.ArenaData, loadedData.CoinData, loadedData.LevelData, loadedData.NinjaStarData, loadedData.WordListsData, loadedData.MissionData_GameLoop, loadedData.MissionData_MissionManager);
        }
        // file created or loaded successfully, now choose which information to load
        // load in final save data file into corresponding in-game systems
        LoadInData();
    }

    /// <summary>
    /// Opening with FileMode.Create truncates an existing file to zero length, or creates it if
    /// missing, so the new JSON replaces the old content instead of being appended to it.
    /// </summary>
    private void SaveGameStateToFile()
    {
        // overwrite the save data file
        FileStream file = File.Open(saveGameFilePath, FileMode.Create);

        // Each group is rebuilt from the managers' current values, replacing the group objects
        // loaded at startup rather than changing them in place.
        currSaveData.CharacterData = new CharacterData(character.CharBodyType, character.CharBothAccType, character.CharFaceAccType, character.CharHeadAccType);
        currSaveData.AudioData = new AudioData(audioManager.SFXEnabled);
        currSaveData.MusicData = new MusicData(musicManager.MFXEnabled);
        currSaveData.ArenaData = new ArenaData(arenaManager.CurrentArena);
        // The manager's purchase ID list is passed to the constructor, which stores it without
        // copying.
        currSaveData.CoinData = new CoinData(coinsManager.PlayerCoins, coinsManager.TotalCoins, coinsManager.CoinsUsedDojo, coinsManager.CoinPurchaseIDs);
        currSaveData.LevelData = new LevelData(levelManager.CurrLevel, xpManager.PlayerXPs, upgradesManager.ActiveUpgrade);
        currSaveData.NinjaStarData = new NinjaStarData(ninjaStarManager.PlayerNinjaStars, ninjaStarManager.StarsTotal, ninjaStarManager.StarsUsed, ninjaStarManager.StarPack1_NumPurchased, ninjaStarManager.StarPack2_NumPurchased, ninjaStarManager.StarPack3_NumPurchased, ninjaStarManager.StarPack4_NumPurchased, ninjaStarManager.StarPack5_NumPurchased);
        currSaveData.WordListsData = new WordListsData(wordListsManager.General1_TimesUsed, wordListsManager.PopCulture_TimesUsed, wordListsManager.Sports_TimesUsed, wordListsManager.FoodDrink_TimesUsed,
            wordListsManager.WorldTour_TimesUsed, wordListsManager.School_TimesUsed, wordListsManager.Books_TimesUsed, wordListsManager.Technology_TimesUsed,
            wordListsManager.Science_TimesUsed, wordListsManager.VideoGames_TimesUsed, wordListsManager.TVShows_TimesUsed, wordListsManager.Movies_TimesUsed,
            wordListsManager.Music_TimesUsed, wordListsManager.Cartoons_TimesUsed, wordListsManager.ComicBooks_TimesUsed, wordListsManager.Comedy_TimesUsed, wordListsManager.SciFi_TimesUsed);
        // MissionCompletedIds is saved in the GameLoop group, which is where LoadInData reads it
        // from.
        currSaveData.MissionData_GameLoop = new MissionData_GameLoop(gameloop.OverallAccuracy, gameloop.BestWordStreak, gameloop.RoundNumberStreak, gameloop.roundNumber, missionsManager.MissionCompletedIds);
        // Also records CreditsNav and LeaderboardNav, which LoadInData restores on the next
        // launch.
        currSaveData.MissionData_MissionManager = new MissionData_MissionManager(missionsManager.WinRound, missionsManager.LoseRound, missionsManager.GivenUpRounds, missionsManager.AttacksSurvived, missionsManager.DefeatedNinjas, missionsManager.Brags, missionsManager.CreditsNav, missionsManager.LeaderboardNav);

        // A serialization error is logged and not rethrown, and the finally block closes the
        // stream in every case.
        try
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(currSaveData));
            file.Write(bytes, 0, bytes.Length);
            Debug.Log("SaveGameManager :: save game successful.");
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Failed to serialize. Reason: " + ex.Message);
        }
        finally
        {
            file.Close();
        }
    }

    /// <summary>
    /// Returns null unless the file exists and its contents parse. An exception while reading or
    /// parsing is logged, and null is returned.
    /// </summary>
    private SaveStateData LoadGameStateFromFile()
    {
        SaveStateData loadedData = null;

        if (File.Exists(saveGameFilePath))
        {
            // FileMode.Open needs an existing file; the File.Exists check above ensures this call
            // only happens when one is there.
            FileStream file = new FileStream(saveGameFilePath, FileMode.Open);

            try
            {
                StreamReader reader = new StreamReader(file);
                // Reads the whole file as text and lets JsonUtility build a SaveStateData from it.
                loadedData = JsonUtility.FromJson<SaveStateData>(reader.ReadToEnd());
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Failed to deserialize. Reason: " + ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
        // A null result tells CreateSaveDataFile to keep its default data.
        return loadedData;
    }
}

/*
 * Holds the XP requirement, rewards, unlocks and message for levels, each in its own array indexed
 * by level. The constructor gives every slot of an array the single value passed in for it, so all
 * indexes return the same data. Each Get method returns one slot of one array.
 */
using UnityEngine;

public class LevelDataInfo
{
    /// <summary>
    /// Stored as given and only exposed through CurrLevel; the Get methods take their own index and
    /// do not use it.
    /// </summary>
    private int Level;
    public int CurrLevel { get { return Level; } }

    /// <summary>
    /// Sets the length of every array, but only when the constructor runs; changing it afterwards
    /// does not resize arrays already built. With the default of 16, valid indexes are 0 to 15.
    /// </summary>
    public int maxLevels = 16;

    /// <summary>
    /// XPLevel returns this array itself, so a caller that writes into it changes what GetXPtoLevel
    /// returns.
    /// </summary>
    private int[] XPLevels;
    public int[] XPLevel { get { return XPLevels; } }

    private int[] RewardCoins;
    private UpgradesManager.Upgrade[] RewardPowerUps;

    private CharacterManager.CharacterType[] UnlockChars1;
    private CharacterManager.CharacterType[] UnlockChars2;
    private CharacterManager.AcccessoryType[] UnlockAccs1;
    private CharacterManager.AcccessoryType[] UnlockAccs2;
    private ArenaSettingManager.Arena[] UnlockArenas;

    private string[] MessagesEng;
    private string[] MessageFr;

    public LevelDataInfo(int level, int xpToLevel, int rewardCoin, UpgradesManager.Upgrade rewardPowerUp, CharacterManager.CharacterType unlockChar1, CharacterManager.CharacterType unlockChar2, CharacterManager.AcccessoryType unlockAcc1, CharacterManager.AcccessoryType unlockAcc2, ArenaSettingManager.Arena unlockArena, string messageEng)
    {
        Level = level;

        // Each array gets maxLevels slots, all holding the same argument; for example xpToLevel
        // 500 makes GetXPtoLevel(0) through GetXPtoLevel(15) all return 500.
        XPLevels = new int[maxLevels];
        for (int i = 0; i < XPLevels.Length; i++)
        {
            XPLevels[i] = xpToLevel;
        }

        RewardCoins = new int[maxLevels];
        for (int i = 0; i < RewardCoins.Length; i++)
        {
            RewardCoins[i] = rewardCoin;
        }

        RewardPowerUps = new UpgradesManager.Upgrade[maxLevels];
        for (int i = 0; i < RewardPowerUps.Length; i++)
        {
            RewardPowerUps[i] = rewardPowerUp;
        }

        UnlockChars1 = new CharacterManager.CharacterType[maxLevels];
        for (int i = 0; i < UnlockChars1.Length; i++)
        {
            UnlockChars1[i] = unlockChar1;
        }

        UnlockChars2 = new CharacterManager.CharacterType[maxLevels];
        for (int i = 0; i < UnlockChars2.Length; i++)
        {
            UnlockChars2[i] = unlockChar2;
        }

        UnlockAccs1 = new CharacterManager.AcccessoryType[maxLevels];
        for (int i = 0; i < UnlockAccs1.Length; i++)
        {
            UnlockAccs1[i] = unlockAcc1;
        }

        UnlockAccs2 = new CharacterManager.AcccessoryType[maxLevels];
        for (int i = 0; i < UnlockAccs2.Length; i++)
        {
            UnlockAccs2[i] = unlockAcc2;
        }

        UnlockArenas = new ArenaSettingManager.Arena[maxLevels];
        for (int i = 0; i < UnlockArenas.Length; i++)
        {
            UnlockArenas[i] = unlockArena;
        }

        MessagesEng = new string[maxLevels];
        for (int i = 0; i < MessagesEng.Length; i++)
        {
            MessagesEng[i] = messageEng;
        }
    }

    /// <summary>
    /// Indexes the array directly, so a _level below 0 or at least maxLevels throws
    /// IndexOutOfRangeException; the same holds for every getter below.
    /// </summary>
    public int GetXPtoLevel(int _level)
    {
        return XPLevels[_level];
    }
    public int GetRewardCoin(int _level)
    {
        return RewardCoins[_level];
    }
    public UpgradesManager.Upgrade GetRewardPowerUp(int _level)
    {
        return RewardPowerUps[_level];
    }
    public CharacterManager.CharacterType GetUnlockChar1(int _level)
    {
        return UnlockChars1[_level];
    }
    public CharacterManager.CharacterType GetUnlockChar2(int _level)
    {
        return UnlockChars2[_level];
    }
    public CharacterManager.AcccessoryType GetUnlockAccs1(int _level)
    {
        return UnlockAccs1[_level];
    }
    public CharacterManager.AcccessoryType GetUnlockAccs2(int _level)
    {
        return UnlockAccs2[_level];
    }
    public ArenaSettingManager.Arena GetUnlockArena(int _level)
    {
        return UnlockArenas[_level];
    }
    /// <summary>
    /// Returns the English message passed to the constructor for that slot.
    /// </summary>
    public string GetMessage(int _level)
    {
        return MessagesEng[_level];
    }
}

using UnityEngine;

/// <summary>
/// Ties end-of-game rewards and level-ups to the XP, coin, star, save and analytics managers.
/// levelInfo is filled in Start from dialogueUI.
/// </summary>
public class LevelManager : MonoBehaviour
{
    [Header("Managers")]
    [SerializeField]
    private NinjasUI ninjasUI;
    [SerializeField]
    private CharacterManager characterManager;
    [SerializeField]
    private ArenaSettingManager arenaManager;
    [SerializeField]
    private UpgradesManager upgradeManager;
    [SerializeField]
    private XpManager xpManager;
    [SerializeField]
    private CoinsManager coinsManager;
    [SerializeField]
    private Player player;
    [SerializeField]
    private DialogueUI dialogueUI;
    [SerializeField]
    private NinjaStarManager ninjaStarManager;
    [SerializeField]
    private AudioItem levelAudioItem;
    [SerializeField]
    private AudioManager audioManager;
    [SerializeField]
    private SaveGameManager saveGameManager;
    [SerializeField]
    private NinjasUnityAnalyticsManager analyticsManager;

    private int maxLevel = 15;
    /// <summary>
    /// CheckXPLevel allows no level-up once CurrLevel reaches this cap.
    /// </summary>
    public static int MAX_LEVEL = 15;

    [Header("Level Up Items")]
    [SerializeField] private LevelPanel levelPanel;

    private float despawnTime = 2f;
    private Vector3 levelUpLocation = new Vector3(0, 0.5f, 0);
    private int index;
    private int intLevel;

    public LevelDataInfo[] levelInfo;
    private int currLevel;

    public int CurrLevel
    {
        get { return currLevel; }
        set { currLevel = value; }
    }

    // Start is called before the first frame update
    void Start()
    {
        // get level info from dialogueUI
        levelInfo = dialogueUI.GetLevelInfo();

        // Must follow the levelInfo assignment, since GetXPtoNextLevel indexes into it.
        Debug.Log("LevelManager :: current level is " + CurrLevel + " with required xp of " + GetXPtoNextLevel());
    }

    /// <summary>
    /// Levels 0 to 14 map to their own entry and anything higher maps to entry 15, so levelInfo
    /// needs at least 16 entries.
    /// </summary>
    private int GetLevelIndex()
    {
        // get level index
        if (CurrLevel <= 14)
        {
            index = CurrLevel;
        }
        else
        {
            index = 15;
        }

        return index;
    }

    // retrieve the xp to level up
    public int GetXPtoNextLevel()
    {
        index = GetLevelIndex();
        // return xp required for next level
        return levelInfo[index].GetXPtoLevel(index);
    }

    // check if the player has enough xp to level up
    public bool CheckXPLevel()
    {
        // True only when the player's XP meets the requirement and CurrLevel is still below
        // MAX_LEVEL.
        index = GetLevelIndex();
        // level data
        var _levelData = levelInfo[index];

        // get next level's xp requirement
        if (GetXPtoNextLevel() <= xpManager.PlayerXPs && CurrLevel < MAX_LEVEL)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Zero kills gives 1 star. Otherwise the integer division floors before rounding, so 7 kills
    /// give 1 star and 4 give 0. The doubler then doubles the result.
    /// </summary>
    public int DetermineStarsReward(int ninjasDefeated)
    {
        int starsReward = 1;

        if (ninjasDefeated != 0)
        {
            starsReward = Mathf.RoundToInt(ninjasDefeated / 5);
        }

        // if doubler is on
        if (ninjaStarManager.NinjaStarDoubler)
        {
            starsReward *= 2;
        }

        Debug.Log("LevelManager :: Player ninja stars reward is " + starsReward + " for ninjas defeated of " + ninjasDefeated);

        return starsReward;
    }

    // retrieve coin reward
    public int DetermineCoinReward(float accuracy)
    {
        // Accuracy is read as a percentage. Anything below 20 or above 100 falls to the 50 coin
        // band. For example, 85 gives 250 coins, or 500 with the doubler.
        int playerCoins = 0;
        if (accuracy >= 80 && accuracy <= 100)
        {
            playerCoins = 250;
        }
        else if (accuracy < 80 && accuracy >= 60)
        {
            playerCoins = 200;
        }
        else if (accuracy < 60 && accuracy >= 40)
        {
            playerCoins = 150;
        }
        else if (accuracy < 40 && accuracy >= 20)
        {
            playerCoins = 100;
        }
        else
        {
            playerCoins = 50;
        }
        // if doubler is on
        if (coinsManager.CoinDoubler)
        {
            playerCoins *= 2;
        }

        Debug.Log("LevelManager :: Player coins reward is " + playerCoins + " for accuracy of " + accuracy);

        return playerCoins;
    }

    // retrieve xp reward
    public int DetermineXpReward(float accuracy)
    {
        // xp reward container
        int xp = 0;

        // depending on the accuracy of the player
        if (accuracy >= 80 && accuracy <= 100)
        {
            // Same bands as the coin reward, with no doubler. For example, 85 gives 50 XP, and 19
            // or 101 give 10.
            xp = 50;
        }
        else if (accuracy < 80 && accuracy >= 60)
        {
            xp = 40;
        }
        else if (accuracy < 60 && accuracy >= 40)
        {
            xp = 30;
        }
        else if (accuracy < 40 && accuracy >= 20)
        {
            xp = 20;
        }
        else
        {
            xp = 10;
        }

        Debug.Log("LevelManager :: Player xp reward is " + xp + " for accuracy of " + accuracy);

        return xp;
    }

    // called at the end of the game. this updates player coins
    public void UpdateLevel()
    {
        // spawn level up particle 
        SpawnLevelUpParticle();
        // get xp to level up per level
        int xpToLevelUp = GetXPtoNextLevel();
        // we reset player xp
        xpManager.ResetXPLevel(xpToLevelUp);

        // get level index
        index = GetLevelIndex();

        // get level data
        var _levelData = levelInfo[index];

        // get player coins
        var _playerCoins = _levelData.GetRewardCoin(index);
        // add player coin
        coinsManager.AddPlayerCoins(_playerCoins);
        // power up reward
        var _powerUpReward = _levelData.GetRewardPowerUp(index);
        // acquire character rewards
        var _unlockChar1 = _levelData.GetUnlockChar1(index);
        var _unlockChar2 = _levelData.GetUnlockChar2(index);
        // acquire dojo rewards
        var _unlockAccs1 = _levelData.GetUnlockAccs1(index);
        var _unlockAccs2 = _levelData.GetUnlockAccs2(index);
        // acquire arena unlock
        var _arenaUnlock = _levelData.GetUnlockArena(index);
        // retrieve message
        var _message = _levelData.GetMessage(index);


        // level up
        CurrLevel += 1;

        // update level panel

        levelPanel.UpdateLevelText(CurrLevel, _playerCoins.ToString(), upgradeManager.GetUpgradeName(_powerUpReward), characterManager.GetCharacterName(_unlockChar1), characterManager.GetCharacterName(_unlockChar2),
            characterManager.GetAccessoryName(_unlockAccs1), characterManager.GetAccessoryName(_unlockAccs2), arenaManager.GetArenaName(_arenaUnlock), _message);

        // The XP reset and all rewards used the index from before CurrLevel was incremented, so
        // they belong to the level just completed, while the panel shows the new level.
        Debug.Log("LevelManager :: current level is now " + CurrLevel);

        // update UI
        levelPanel.SlidePanelIn();
        // pause the game while the level up menu is active
        ninjasUI.UpdateGamePaused();
        // save game
        saveGameManager.SaveGameState();
        // save CurrLevel to analytics
        analyticsManager.OnLevelUp();

    }

    /// <summary>
    /// Returns the Name of the first button whose UpgradeType matches, or null when no button
    /// matches.
    /// </summary>
    private string GetUpgradeName(UpgradesManager.Upgrade _upgrade)
    {
        for (int i = 0; i < upgradeManager.upgradeButtons.Count; i++)
        {
            var _upgradeButton = upgradeManager.upgradeButtons[i].GetComponent<UpgradeButton>();
            if (_upgradeButton.UpgradeType == _upgrade)
            {
                return _upgradeButton.Name;
            }
        }

        return null;
    }

    private void SpawnLevelUpParticle()
    {
        player.PlayLevelUpPS();
        LevelUpSound();
    }

    public void LevelUpSound()
    {
        Debug.Log("LevelManager :: play level up sound!");
        levelAudioItem.PlayMusicClip(audioManager.levelUpSoundClip);
    }

    public void DebugAddXP()
    {
        xpManager.DebugAddXp(100);
        // Saves straight away so the added XP is kept.
        saveGameManager.SaveGameState();
    }
}

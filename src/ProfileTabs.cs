using UnityEngine;
using UnityEngine.UI;

//Responsible for updating all text in Profile panel
public class ProfileTabs : MonoBehaviour
{
    ///---Managers---
    [Header("Managers")]
    [SerializeField] CharacterManager characterManager;
    [SerializeField] ArenaSettingManager arenaManager;
    [SerializeField] UpgradesManager upgradesManager;
    [SerializeField] WordListsManager wordListsManager;
    [SerializeField] GameLoop gameloop;
    [SerializeField] LevelManager levelManager;
    [SerializeField] XpManager xpManager;
    [SerializeField] MissionsManager missionsManager;
    [SerializeField] CoinsManager coinsManager;
    [SerializeField] NinjaStarManager ninjaStarManager;
    [SerializeField] LevelContainer levelContainer;
    [SerializeField] DialogueUI dialogueUI;

    //REFERENCE to Level Tab
    [Header("Level Tab")]
    [SerializeField] Text levelTitle; //Title of next level
    [SerializeField] Text currentXP; //Current xp
    [SerializeField] Text xpNeeded; //xp needed to reach next level
    [SerializeField] Text missionsCompleted; //missions completed

    //REFERENCES to Bests Tab
    [Header("Personal Bests Tab")]
    [SerializeField] Text totalNinjaAttacks; //Total number of attacks during this session
    [SerializeField] Text totalNinjasDefeated; //Total number of ninjas defeated during this session
    [SerializeField] Text roundStreak; //Rounds correctly completed in a row

    //REFERENCES to Currency Tab
    [Header("Currency Tab")]
    [SerializeField] Text totalCoinsCollected; //Total number of coins collected in one session
    [SerializeField] Text coinsUsedinDojo; //Total number of coins used for purchases

    //REFERENCES to Words Tab
    [Header("Words Tab")]
    [SerializeField] Image mostUsedWordList; //The word list used the most times out of all game sessions
    [SerializeField] Text wordListsOwnedText; //number of total wordlist
    [SerializeField] Text totalWordsTyped; //Complete word total
    [SerializeField] Text wordStreak; //best word streak

    //REFERENCES to Dojo Tab
    [Header("Dojo Tab")]
    [SerializeField] Text upgradesPurchased; //Total number of dojo upgrades purchased
    [SerializeField] Text ninjaStarsCollected; //Total number of ninja stars collected
    [SerializeField] Text accessoriesPurchased; //Total number of accessories purchased
    [SerializeField] Text charactersPurchased; //Total number of characters purchased
    [SerializeField] Text arenasPurchased; //Total number of arenas owned

    /// <summary>
    /// Refreshes the Level tab. Like the other Update*Tab methods, it writes a Text only when its
    /// value changed, since assigning Text.text marks the UI for a rebuild.
    /// </summary>
    public void UpdateLevelTab()
    {
        levelContainer.UpdateLevelContainer(); //updates boolean of which level achievement reached

        // The title is the localized label, a space, then the level number. The same joined string
        // is what gets compared against the current title.
        string levelText = dialogueUI.GetLevelText() + " ";
        if ((levelText + levelManager.CurrLevel.ToString()) != levelTitle.text) { levelTitle.text = levelText + levelManager.CurrLevel.ToString(); }

        if (xpManager.PlayerXPs.ToString() != currentXP.text) { currentXP.text = xpManager.PlayerXPs.ToString(); }

        // This is the level threshold minus the player's XP, e.g. 500 - 320 = 180. It is not
        // clamped.
        int xpNeededCalc = levelManager.GetXPtoNextLevel() - xpManager.PlayerXPs;
        if (xpNeededCalc.ToString() != xpNeeded.text) { xpNeeded.text = xpNeededCalc.ToString(); }

        if (missionsManager.MissionsCompleted.ToString() != missionsCompleted.text) { missionsCompleted.text = missionsManager.MissionsCompleted.ToString(); }
    }


    public void UpdateBestsTab()
    {
        if (missionsManager.AttacksSurvived.ToString() != totalNinjaAttacks.text) { totalNinjaAttacks.text = missionsManager.AttacksSurvived.ToString(); } //attacks survived
        if (missionsManager.DefeatedNinjas.ToString() != totalNinjasDefeated.text) { totalNinjasDefeated.text = missionsManager.DefeatedNinjas.ToString(); } //ninja defeats
        if (gameloop.RoundNumberStreak.ToString() != roundStreak.text) { roundStreak.text = gameloop.RoundNumberStreak.ToString(); } //round streak
    }


    public void UpdateCurrencyTab()
    {
        if (coinsManager.TotalCoins.ToString() != totalCoinsCollected.text) { totalCoinsCollected.text = coinsManager.TotalCoins.ToString(); } //total coins collected overall
        if (coinsManager.CoinsUsedDojo.ToString() != coinsUsedinDojo.text) { coinsUsedinDojo.text = coinsManager.CoinsUsedDojo.ToString(); }
    }


    public void UpdateWordsTab()
    {
        //Sprite for most used category
        Sprite s = wordListsManager.FindMostUsedWordList_Icon();
        if (s != mostUsedWordList) { mostUsedWordList.sprite = s; }

        //Total owned word lists
        int wordlistCount = 0;
        // Every entry in wordListButtons must carry a WordListButton component. Otherwise
        // tempButton is null and the IsPurchased read throws.
        for (int i = 0; i < wordListsManager.wordListButtons.Count; i++)
        {
            WordListButton tempButton = wordListsManager.wordListButtons[i].GetComponent<WordListButton>();
            // The first two word-list keywords are skipped, so lists in those slots never count as
            // owned even when IsPurchased is set.
            if (tempButton.IsPurchased && tempButton.Keyword != WordListsManager.wordListsKeywords[0] && tempButton.Keyword != WordListsManager.wordListsKeywords[1]) { wordlistCount++; }
        }
        if (wordlistCount.ToString() != wordListsOwnedText.text) { wordListsOwnedText.text = wordlistCount.ToString(); }

        if (missionsManager.DefeatedNinjas.ToString() != totalWordsTyped.text) { totalWordsTyped.text = missionsManager.DefeatedNinjas.ToString(); }
        if (gameloop.BestWordStreak.ToString() != wordStreak.text) { wordStreak.text = gameloop.BestWordStreak.ToString(); } //word stats
    }



    public void UpdateDojoTab()
    {
        //Check for bought upgrades
        int upgradeCount = 0;
        for (int i = 0; i < upgradesManager.upgradeButtons.Count; i++)
        {
            UpgradeButton tempButton = upgradesManager.upgradeButtons[i].GetComponent<UpgradeButton>();
            // UpgradesManager always marks the None upgrade as purchased, so it is excluded here
            // to count only bought upgrades.
            if (tempButton.IsPurchased && tempButton.UpgradeType != UpgradesManager.Upgrade.None) { upgradeCount++; }
        }

        if (upgradeCount.ToString() != upgradesPurchased.text) { upgradesPurchased.text = upgradeCount.ToString(); }

        if (ninjaStarManager.StarsTotal.ToString() != ninjaStarsCollected.text) { ninjaStarsCollected.text = ninjaStarManager.StarsTotal.ToString(); }

        //Check for bought accessories
        int accCount = 0;
        for (int i = 0; i < characterManager.accessoryListButtons.Count; i++)
        {
            AccessoryButton tempButton = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();
            // Accessories of type None are never counted, even when flagged purchased.
            if (tempButton.IsPurchased && tempButton.CharAccType != CharacterManager.AcccessoryType.None) { accCount++; }
        }

        if (accCount.ToString() != accessoriesPurchased.text) { accessoriesPurchased.text = accCount.ToString(); }

        //Check for bought characters
        int charCount = 0;
        for (int i = 0; i < characterManager.characterListButtons.Count; i++)
        {
            CharacterButton tempButton = characterManager.characterListButtons[i].GetComponent<CharacterButton>();
            // None and the two KFu starting characters are excluded, so only characters beyond
            // those are counted.
            if (tempButton.IsPurchased && tempButton.CharType != CharacterManager.CharacterType.None
                && tempButton.CharType != CharacterManager.CharacterType.KFuMale01 && tempButton.CharType != CharacterManager.CharacterType.KFuFemale01) { charCount++; }
        }

        if (charCount.ToString() != charactersPurchased.text) { charactersPurchased.text = charCount.ToString(); }

        //Check for bought arenas
        int arenaCount = 0;
        for (int i = 0; i < arenaManager.arenaListButtons.Count; i++)
        {
            ArenaButton tempButton = arenaManager.arenaListButtons[i].GetComponent<ArenaButton>();
            // none and dojoStudio are excluded from the owned arena count.
            if (tempButton.IsPurchased && tempButton.Arena != ArenaSettingManager.Arena.none && tempButton.Arena != ArenaSettingManager.Arena.dojoStudio) { arenaCount++; }
        }

        if (arenaCount.ToString() != arenasPurchased.text) { arenasPurchased.text = arenaCount.ToString(); }
    }
}

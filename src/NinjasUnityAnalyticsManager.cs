using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends Unity Analytics custom events built from the current state of the referenced managers.
/// </summary>
public class NinjasUnityAnalyticsManager : MonoBehaviour
{
    // Defines the scripts that need to be referenced to access data for analytic data events
    [SerializeField] private LevelManager levelManager;
    [SerializeField] private MissionsManager missionManager;
    [SerializeField] private CoinsManager coinsManager;
    [SerializeField] private CharacterManager characterManager;
    [SerializeField] private ArenaSettingManager arenaManager;
    [SerializeField] private WordListsManager wordListsManager;
    [SerializeField] private UpgradesManager upgradesManager;
    [SerializeField] private NinjaStarManager ninjaStarManager;

    // Functions to insert at certain parts of your game where you want to collect data
    public void OnLevelUp()
    {
        // This event would be called when the player levels up in the game
        // The data you want to send to Unity Analytics should be added here
        string eventName = "LevelCompleted";
        // Key names are the parameter names the event reports, so renaming a key changes what is
        // sent.
        IDictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("level", levelManager.CurrLevel);
        eventData.Add("ninjasDefeated", missionManager.DefeatedNinjas);
        eventData.Add("roundsWon", missionManager.WinRound);
        eventData.Add("roundsLost", missionManager.LoseRound);
        eventData.Add("coinsCount", coinsManager.PlayerCoins);
        eventData.Add("earnedCoins", coinsManager.TotalCoins);
        eventData.Add("completedMissions", missionManager.MissionsCompleted);
        // The result is not checked, so a failed send is not retried.
        AnalyticsResult analyticsResult = Analytics.CustomEvent(eventName, eventData);
    }

    // Send an Event on Purchase
    public void OnPurchase(string keyword, bool iap)
    {
        // keyword: the item that was bought
        // iap: was it bought with real money? (yes = true, no = false)
        // This event would be called when the player purchases anything in the DojoManager using coins or real money          
        // The data you want to send to Unity Analytics should be added here
        string eventName = "ItemPurchased";
        IDictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("keyword", keyword);
        // the items bought, counted as the profile's Dojo and Words tabs count them (free items left out)
        eventData.Add("charactersOwned", characterManager.characterListButtons.Select(b => b.GetComponent<CharacterButton>()).Count(b => b.IsPurchased && b.CharType != CharacterManager.CharacterType.None
            && b.CharType != CharacterManager.CharacterType.KFuMale01 && b.CharType != CharacterManager.CharacterType.KFuFemale01));
        // The none and dojoStudio arenas are left out of the count.
        eventData.Add("arenasPurchased", arenaManager.arenaListButtons.Select(b => b.GetComponent<ArenaButton>()).Count(b => b.IsPurchased && b.Arena != ArenaSettingManager.Arena.none && b.Arena != ArenaSettingManager.Arena.dojoStudio));
        // The first two word lists by keyword are left out of the count.
        eventData.Add("wordListsPurchased", wordListsManager.wordListButtons.Select(b => b.GetComponent<WordListButton>()).Count(b => b.IsPurchased
            && b.Keyword != WordListsManager.wordListsKeywords[0] && b.Keyword != WordListsManager.wordListsKeywords[1]));
        // Only upgrades with a real type are counted.
        eventData.Add("upgradesPurchased", upgradesManager.upgradeButtons.Select(b => b.GetComponent<UpgradeButton>()).Count(b => b.IsPurchased && b.UpgradeType != UpgradesManager.Upgrade.None));
        eventData.Add("accessoriesPurchased", characterManager.accessoryListButtons.Select(b => b.GetComponent<AccessoryButton>()).Count(b => b.IsPurchased && b.CharAccType != CharacterManager.AcccessoryType.None));
        // Counts packs bought, not stars received. The doubler has no counter here.
        eventData.Add("ninjaStarsPurchased", ninjaStarManager.StarPack1_NumPurchased + ninjaStarManager.StarPack2_NumPurchased + ninjaStarManager.StarPack3_NumPurchased
            + ninjaStarManager.StarPack4_NumPurchased + ninjaStarManager.StarPack5_NumPurchased);
        eventData.Add("coinsUsedInDojo", coinsManager.CoinsUsedDojo);
        eventData.Add("itemsPurchased", missionManager.CalculateDojoItemsBought());
        // The key contains a space and a question mark; reports must use it exactly as written.
        eventData.Add("IAP Purchase?", iap);
        AnalyticsResult analyticsResult = Analytics.CustomEvent(eventName, eventData);
    }

    // Send an Event when the Round is Complete
    public void OnRoundFinish(bool roundWon, float roundAccuracy, float overallAccuracy, int ninjasDefeated)
    {
        // roundWon: was the round won by the player?
        // roundAccuracy: the accuracy of the current round?
        // overallAccuracy: the overall accuracy of ther player through the whole game
        // ninjasDefeated: how many ninjas did the player defeat in the round
        // This event would be called on the end round screens for wins and losses
        // The data you want to send to Unity Analytics should be added here
        string eventName = "RoundFinished";
        IDictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("roundWon?", roundWon);
        eventData.Add("roundAccuracy", roundAccuracy);
        eventData.Add("overallAccuracy", overallAccuracy);
        eventData.Add("ninjasDefeated", ninjasDefeated);
        eventData.Add("overallNinjasDefeated", missionManager.DefeatedNinjas);
        eventData.Add("level", levelManager.CurrLevel);
        eventData.Add("completedMissions", missionManager.MissionsCompleted);
        eventData.Add("roundsWon", missionManager.WinRound);
        eventData.Add("roundsLost", missionManager.LoseRound);
        eventData.Add("coinsCount", coinsManager.PlayerCoins);
        eventData.Add("earnedCoins", coinsManager.TotalCoins);
        AnalyticsResult analyticsResult = Analytics.CustomEvent(eventName, eventData);
    }
}

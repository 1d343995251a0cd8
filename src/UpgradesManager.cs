using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Description: This script controls the Dojo purchasable upgrades.
// Upgrades are loaded from the upgrade list, and each button's state reflects whether it is active, purchased, locked or available.

public class UpgradesManager : MonoBehaviour
{
    //references
    [SerializeField] DialogueUI dialogueUI;
    [SerializeField] NinjasUI ninjasUI;
    [SerializeField] LevelManager levelManager;
    [SerializeField] SaveGameManager saveGameManager;
    [SerializeField] CoinsManager coinsManager;
    [SerializeField] NinjasGooglePlayIAPManager iapManager;

    public enum Upgrade { None, PowerUp1, PowerUp2, PowerUp3, PowerUp4 }
    //1 is coin magnet ; 2 is Win Win ; 3 is heart ninjas, 4 is xp wizard
    private Upgrade currUpgrade;

    public enum UpgradeButtonUIState { None, Unpurchased, Purchased, Locked, Active }

    /// <summary>
    /// Index 0 is the default none keyword.
    /// </summary>
    [HideInInspector] public List<string> upgradeKeywords = new List<string> { "0_upgrade_none", "1_upgrade_coinmagnet", "2_upgrade_winwin", "3_upgrade_heartninjas", "4_upgrade_xpwizard" }; //first is default option
    #region PROPERTIES
    public Upgrade ActiveUpgrade { get { return currUpgrade; } set { currUpgrade = value; } }

    #endregion


    //3.3 Purchase Panel Section.
    //Game Object Array With Purchase Button Prefab in ScrollView game object "PurchaseOptionsContent".
    public GameObject dojoUpgradeButtonPrefab;
    [SerializeField] GameObject dojoUpgradeContent;
    [HideInInspector] public List<GameObject> upgradeButtons = new List<GameObject>();
    private const float spacing = 90;
    private const float rectSpacing = 40;
    private int intCost;
    private int intLevel;
    private Sprite tempSprite;




    // Start is called before the first frame update
    void Start()
    {
    }

    public void LoadAllUpgradeLists() //Creates gameobject of Button for each upgrade, and stats for each can be loaded
    {
        //Button contents contained instaniated prefab GameObject in Hierarchy of Canvas for Content Scroll View
        List<List<string>> bodyVar = CSVParser.parseCSV(dialogueUI.GetUpgradeList(), ';');

        // A length mismatch is only logged. Loading continues, and rows without a matching sprite
        // keep their prefab icon.
        if (bodyVar.Count != ninjasUI.UpgradeImages.Count) { Debug.Log("UpgradesManager :: UpgradesList.txt is not the same length as upgradeImages in NinjasUI"); }

        //Resize content box dynamically. First, the height.
        RectTransform contentRtc = dojoUpgradeContent.GetComponent<RectTransform>();
        // Height is 40 per row, e.g. 5 rows → 200.
        contentRtc.offsetMax = new Vector2(contentRtc.offsetMax.x, rectSpacing * bodyVar.Count);
        //Second, the y position.        
        contentRtc.localPosition = new Vector2(0f, 0f); ;

        for (int i = 0; i < bodyVar.Count; i++)
        {
            List<string> row = bodyVar[i];

            //Creates instance of scroll content prefab, parented to DojoUpgradesCanvas / Scroll View / Content.
            //Buttons will spawn as children of Content, each spaced below the previous one, first attaching NinjasUI reference.
            GameObject newButton = Instantiate(dojoUpgradeButtonPrefab);
            newButton.transform.SetParent(dojoUpgradeContent.transform);
            // Each button sits 90 below the previous one, e.g. i = 2 → y = -50 - 180 = -230.
            newButton.transform.localPosition = new Vector3(182.5f, -50f - (i * spacing), 0);
            newButton.transform.localScale = new Vector3(1, 1, 1);
            UpgradeButton upgradeButton = (UpgradeButton)newButton.GetComponentInChildren(typeof(UpgradeButton));

            upgradeButtons.Add(newButton);
            upgradeButton.AttachNinjasUI(ninjasUI);
            upgradeButton.AttachCoinsManager(coinsManager);
            upgradeButton.AttachUpgradesManager(this);


            //name is Strings[0]
            //cost is Strings[1]
            //level is Strings[2]
            //keyword is Strings[3]
            //upgrade type is Strings[4]
            //description is Strings[5]
            dialogueUI.UpgradesNames.Add(row[0]);
            upgradeButton.Name = row[0];

            // On a failed parse TryParse sets intCost to 0, but the button keeps its previous
            // Cost.
            if (int.TryParse(row[1], out intCost)) { upgradeButton.Cost = intCost; } //sets in coins
            else { Debug.Log("UpgradesManager :: Cost for " + upgradeButton.Name + " in UpgradesList is not an integer"); }
            
            if (int.TryParse(row[2], out intLevel)) { upgradeButton.Level = intLevel; }
            else { Debug.Log("UpgradesManager :: Level for " + upgradeButton.Name + " in UpgradesList is not an integer"); }

            upgradeButton.Keyword = row[3];
            // Enum.Parse is case-sensitive and throws on a value that names no Upgrade member,
            // which stops the rest of the rows from loading.
            Upgrade type = (Upgrade)Enum.Parse(typeof(Upgrade), row[4]);
            upgradeButton.UpgradeType = type;

            dialogueUI.UpgradesDescriptions.Add(row[5]);

            FindUpgradeIcon(upgradeButton);
            UpdateButtonState(upgradeButton);
            newButton.SetActive(true);
        }
    }


    private void UpdateButtonState(UpgradeButton btn)
    {
        // The active upgrade is checked first so it shows as Active rather than Purchased. It is
        // also forced to purchased with zero cost.
        if (btn.UpgradeType == this.ActiveUpgrade)
        {
            // State methods run only on a change, so repeated refreshes leave a button that is
            // already in the right state alone.
            if (btn.ButtonState != UpgradeButtonUIState.Active)
            {
                btn.IsPurchased = true;
                btn.Cost = 0;
                btn.ActiveState();
            }
        }
        else if (btn.IsPurchased || CheckifPurchasedIAP(btn) || CheckifPurchasedCoin(btn) || btn.UpgradeType == Upgrade.None)
        {
            if (btn.ButtonState != UpgradeButtonUIState.Purchased)
            {
                btn.IsPurchased = true;
                btn.Cost = 0;
                btn.PurchasedState();
            }
        }
        else if (btn.Level != levelManager.CurrLevel && btn.Level >= levelManager.CurrLevel && btn.Level != 0 && !btn.IsPurchased)
        {
            if (btn.ButtonState != UpgradeButtonUIState.Locked) { btn.LockedState(); }
        }
        else { if (btn.ButtonState != UpgradeButtonUIState.Unpurchased) { btn.UnpurchasedState(); } }
    }

    public void RefreshButtonStates()
    {
        for (int i = 0; i < upgradeButtons.Count; i++)
        {
            UpgradeButton btn = (UpgradeButton)upgradeButtons[i].GetComponent(typeof(UpgradeButton));
            UpdateButtonState(btn);
        }
    }

    private bool CheckifPurchasedIAP(UpgradeButton btn)
    {
        bool purchased = false;
        //make sure button object isn't "none"
        if (btn.UpgradeType != Upgrade.None)
        {
            //first, check to see if current button is already purchased through iap
            if (iapManager.IsItemPurchased(btn.Keyword))
            {
                purchased = true;
                Debug.Log("UpgradeManager :: item " + btn.Name + " is iap purchase.");
            }
        }
        return purchased;
    }

    private bool CheckifPurchasedCoin(UpgradeButton btn)
    {
        bool purchased = false;

        // An empty coin list skips the scan. None never matches.
        if ((coinsManager.CoinPurchaseIDs.Count != 0) && (btn.UpgradeType != Upgrade.None))
        {
            for (int i = 0; i < coinsManager.CoinPurchaseIDs.Count; ++i)
            {
                if (coinsManager.CoinPurchaseIDs[i] == btn.Keyword) 
                {
                    purchased = true;
                    Debug.Log("UpgradeManager :: item " + btn.Name + " is coin purchase.");
                    break;
                }
            }
        }
        return purchased;
    }



    #region UPGRADES
    //1. Manages the active upgrade.
    public void UpdateActiveUpgrade(Upgrade currUpgradeType)
    {
        // The save runs on every change of active upgrade.
        ActiveUpgrade = currUpgradeType;
        SaveGame();
    }
    #endregion

    public void SaveGame()
    {
        saveGameManager.SaveGameState();
    }

    private void FindUpgradeIcon(UpgradeButton u_btn)
    {
        //first, find the upgrade category keyword to set the image.
        //format: MasterAtlas_2_upgrade_winwin
        string search = "MasterAtlas_" + u_btn.Keyword;

        for (int i = 0; i < ninjasUI.UpgradeImages.Count; ++i)
        {
            if (ninjasUI.UpgradeImages[i].name == search)
            {
                Sprite s = ninjasUI.UpgradeImages[i];
                if (u_btn.IconImage != s) { u_btn.IconImage = s; }
                break;
            }
        }
    }

    /// <summary>
    /// UpgradesNames gets one entry per row in file order from LoadAllUpgradeLists, so these
    /// indices rely on that row order. Index 0 is the none row.
    /// </summary>
    public string GetUpgradeName(Upgrade upgradeType) //WARNING - returned display name must equal wording in upgrade text file
    {
        string displayName = "None"; //follows none option

        if (upgradeType == Upgrade.PowerUp4) { displayName = dialogueUI.UpgradesNames[1]; } //1st item in file
        else if (upgradeType == Upgrade.PowerUp1) { displayName = dialogueUI.UpgradesNames[2]; } //2nd item in file
        else if (upgradeType == Upgrade.PowerUp2) { displayName = dialogueUI.UpgradesNames[3]; } //3rd item in file
        else if (upgradeType == Upgrade.PowerUp3) { displayName = dialogueUI.UpgradesNames[4]; } //4th item in file
        
        Debug.Log("UpgradeManager :: upgrade name for " + upgradeType.ToString() + " is " + displayName);
        return displayName;
    }
}

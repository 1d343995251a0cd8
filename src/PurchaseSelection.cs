using UnityEngine;
using UnityEngine.UI;
using System;

//This passes on button type to display to PurchaseMenu canvas.

public class PurchaseSelection : MonoBehaviour
{
    //Display Contents (What will be displayed to player)
    [SerializeField] GameObject itemGoImage_other; //image object of item to display on purchase panel - used for everything except arenas
    [SerializeField] GameObject itemGoImage_Arena; //image object of item to display on purchase panel - used only for arenas
    [SerializeField] Text itemCoinCost; //Number to display of the cost of the item in coins
    [SerializeField] Image itemImage_Other; //Sprite to display on purchase panel (excluding arenas)
    [SerializeField] Image itemImage_Arena; //Sprite to display on purchase panel (arenas only)
    [SerializeField] Text itemTitle; //Title to display on purchase panel

    //Button Contents (the object type)
    private CharacterButton CharButton;
    private AccessoryButton AccButton;
    private ArenaButton ArenaButton;
    private NinjaStarButton NinjaStarButton;
    private UpgradeButton UpgradeButton;
    private WordListButton WordButton;

    //Managers
    [SerializeField] CoinsManager coinsManager;
    [SerializeField] NinjasUI ninjasUI;
    [SerializeField] GameObject coinPurchaseButton; //GameObject of the purchase button in the scene

    //IAP
    [SerializeField] GameObject iapPurchaseButton; //GameObject of the iap button in the scene
    [SerializeField] GameObject OrText; //text that says 'or'.
    [SerializeField] NinjasGooglePlayIAPManager IapManager; //reference to the IAP manager script. This handles all purchases.
    [SerializeField] PurchaseOutcome purchaseOutcome;

    [SerializeField] NinjasUnityAnalyticsManager analyticsManager;


    /// <summary>
    /// Item ids are shared as keywords with the coin purchase list and the IAP manager.
    /// </summary>
    private string itemId = "";
    private int coinCost;
    private PurchaseType purchaseType;
    private bool iapAvailable;
    private bool onIAPPurchase; //role of this bool is to check for iap purchase so that onIapPurchaseSuccess can invoke the purchase UI

    #region PROPERTIES
    public CharacterButton CharButtonType { get { return CharButton; } set { CharButton = value; } }
    public AccessoryButton AccButtonType { get { return AccButton; } set { AccButton = value; } }
    public ArenaButton ArenaButtonType { get { return ArenaButton; } set { ArenaButton = value; } }
    public NinjaStarButton NinjaStarButtonType { get { return NinjaStarButton; } set { NinjaStarButton = value; } }
    public UpgradeButton UpgradeButtonType { get { return UpgradeButton; } set { UpgradeButton = value; } }
    public WordListButton WordButtonType { get { return WordButton; } set { WordButton = value; } }

    public string ItemId { get { return itemId; } set { itemId = value; } }
    public int CoinCost { get { return coinCost; } set { coinCost = value; } }
    public PurchaseType Type { get { return purchaseType; } set { purchaseType = value; } }
    public bool IapAvailable { get { return iapAvailable; } set { iapAvailable = value; } }
    #endregion


    // Start is called before the first frame update
    void Start()
    {
    }

    //Update UI display based on button type since different item types may contain different fields of info to display
    public void UpdateDisplayedItem(Sprite sprite, string text, int coinCost)
    {
        itemTitle.text = text;
        itemCoinCost.text = coinCost.ToString();

        // Arenas use their own image object, so exactly one of the two image objects is active
        // after this.
        if (purchaseType == PurchaseType.arena)
        {
            itemGoImage_Arena.SetActive(true);
            itemGoImage_other.SetActive(false);
            itemImage_Arena.sprite = sprite;
        }
        else
        {
            itemGoImage_Arena.SetActive(false);
            itemGoImage_other.SetActive(true);
            itemImage_Other.sprite = sprite;
        }
    }

    //for purchasing with coins
    public void PurchaseWithCoinsButton()
    {
        // Both buttons are disabled at once so a second press cannot start another purchase while
        // this one runs.
        ChangeButtonsStates(false, false);
        Debug.Log("PurchaseSelection :: Buy with Coins Button Pressed!");

        // Equality is enough, so a cost equal to the player's coins is allowed.
        if (coinsManager.PlayerCoins >= coinCost)
        {
            UpdateButtonState();

            ninjasUI.CoinPurchaseConfirmed(coinCost); //deduct from master coin count

            coinsManager.AddToPurchaseCoinList(itemId); //adds to id list.

            purchaseOutcome.OpenPanel(true, "");

            analyticsManager.OnPurchase(itemId, false);
        } 
        else { ninjasUI.InsufficientFundsTutorialPanel(); }
    }

    //for purchasing with iap
    public void PurchaseAsIAPButton()
    {
        ChangeButtonsStates(false, false);

        // Ninja stars are coin-only. The IAP path shows the unavailable panel and never reaches
        // the store.
        if (purchaseType == PurchaseType.ninjaStar) { ninjasUI.IAPUnavailableTutorialPanel(); } //if trying to purchase ninja star, return
        else
        {
            // Set before the store call so OnIapPurchaseSuccess can tell a purchase started here
            // from a restore, which never sets it.
            onIAPPurchase = true;
            if (purchaseType == PurchaseType.accessory) { IapManager.BuyAccessory(ItemId); }
            else if (purchaseType == PurchaseType.arena) { IapManager.BuyArena(ItemId); }
            else if (purchaseType == PurchaseType.character) { IapManager.BuyCharacter(ItemId); }
            else if (purchaseType == PurchaseType.upgrade) { IapManager.BuyUpgrade(ItemId); }
            else if (purchaseType == PurchaseType.wordList) { IapManager.BuyWordList(ItemId); }
            else { Debug.Log("PurchaseSelection :: check purchase type"); } //shouldn't hit this...
        }
    }

    //change button state after purchase
    public void OnIapPurchaseSuccess()
    {
        if (onIAPPurchase) //check to make sure only to invoke the UI if it's a purchase and not restore
        {
            // Cleared first so a later restore callback cannot reopen the outcome panel or update
            // this item again.
            onIAPPurchase = false;
            ninjasUI.IapPurchaseConfirmed();

            purchaseOutcome.OpenPanel(true, "");

            UpdateButtonState(); //ensures the correct button gets updated
            analyticsManager.OnPurchase(itemId, true);
        }
    }

    //if purchase fails, open outcome panel
    public void OnIapPurchaseFail(string reason)
    {
        // On failure the coin button is re-enabled. The IAP button comes back only if IAP is
        // available for this item.
        onIAPPurchase = false;
        purchaseOutcome.OpenPanel(false, reason);
        ChangeButtonsStates(true, iapAvailable);
    }

    //open dialogue panel to display iap purchases are unavailable for this item
    public void PurchaseUnavailable() { ninjasUI.IAPUnavailableTutorialPanel(); }

    //Updates state of the item button depending on the purchaseType
    public void UpdateButtonState()
    {
        // Each branch also needs its button reference set. A matching type with a null reference
        // falls through to the log below.
        if (purchaseType == PurchaseType.ninjaStar && NinjaStarButton != null) { NinjaStarButton.PurchasedConfirmed(); }
        else if (purchaseType == PurchaseType.character && CharButton != null) { CharButton.PurchasedState(); CharButton.LoadCharacter(); }
        else if (purchaseType == PurchaseType.accessory && AccButton != null) { AccButton.PurchasedState(); AccButton.LoadAccessory(); }
        else if (purchaseType == PurchaseType.arena && ArenaButton != null) { ArenaButton.PurchasedState(); ArenaButton.LoadArena(); }
        else if (purchaseType == PurchaseType.wordList && WordButton != null) { WordButton.PurchasedState(); }
        else if (purchaseType == PurchaseType.upgrade && UpgradeButton != null) { UpgradeButton.PurchasedState(); UpgradeButton.LoadUpgrade(); }
        else { Debug.Log("PurchaseSelection :: purchase type not recognized"); }
    }

    //change button state
    public void ChangeButtonsStates(bool coinButton, bool iapButton)
    {
        Button coinButtonObject = coinPurchaseButton.GetComponent<Button>();
        Button iapButtonObject = iapPurchaseButton.GetComponent<Button>();

        coinButtonObject.interactable = coinButton;
        // Without IAP the "or" text and the IAP button are hidden. The interactable flag is still
        // applied, so it holds if the button is shown later.
        if (iapAvailable)
        {
            OrText.SetActive(true);
            iapPurchaseButton.SetActive(true);
            iapButtonObject.interactable = iapButton;
        }
        else
        {
            OrText.SetActive(false);
            iapPurchaseButton.SetActive(false);
            iapButtonObject.interactable = iapButton;
        } 
    }

    //restoring purchases
    public void PurchasesRestored(Button restoreButton)
    {
        restoreButton.interactable = false;
        // The restore button stays disabled until the callback fires, and the callback re-enables
        // it whatever the message says.
        IapManager.RestorePurchasesIOS((string message) =>
        {
            restoreButton.interactable = true;
            purchaseOutcome.OpenPanel(message);
        });
    }

    public enum PurchaseType
    {
        none,
        character,
        accessory,
        arena,
        ninjaStar,
        wordList,
        upgrade
    }

}

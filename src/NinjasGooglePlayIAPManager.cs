/*
 * Sells a fixed catalog of non-consumable items through Unity IAP and passes each store outcome to
 * a PurchaseSelection component. Awake starts the asynchronous store setup, which registers every
 * product ID constant. OnInitialized later stores the controller and extension provider that every
 * lookup and purchase depends on. The per-category Buy methods check an incoming ID against their
 * own category and hand it to BuyProductID, which starts the store purchase. The store answers
 * later through ProcessPurchase or OnPurchaseFailed, which report success or failure to
 * purchaseSelection. Calls made before OnInitialized has run find no store and fall back to a log
 * line, an empty price or a false result.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Implements IStoreListener, so Unity IAP calls back into this same object with OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed. That works because
/// InitializePurchasing passes `this` to UnityPurchasing.Initialize.
/// </summary>
public class NinjasGooglePlayIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Assigned in the Inspector. It receives PurchaseUnavailable, OnIapPurchaseSuccess and
    /// OnIapPurchaseFail. No method here checks it for null, so each of those paths expects it to
    /// be set before a purchase or a store callback happens.
    /// </summary>
    [SerializeField] PurchaseSelection purchaseSelection;

    /// <summary>
    /// Null until OnInitialized runs. IsInitialized, GetPrice and every product lookup read it, so
    /// it gates every store query in this class.
    /// </summary>
    private IStoreController storeController;
    /// <summary>
    /// Set together with storeController in OnInitialized. Apart from IsInitialized, only
    /// RestorePurchasesIOS uses it, to reach the Apple extension.
    /// </summary>
    private IExtensionProvider storeExtensionProvider;

    /// <summary>
    /// Backing field for IapSuccess. It starts false and changes only through the property.
    /// </summary>
    private bool iapSuccess = false;
    /// <summary>
    /// Each Buy method sets this to true as soon as its ID passes the category check, before the
    /// store has answered. True therefore means a request was handed to BuyProductID, not that the
    /// store confirmed the purchase. Nothing in this class sets it back to false.
    /// </summary>
    public bool IapSuccess
    {
        get { return iapSuccess; }
        set { iapSuccess = value; }
    }

    // START ACCESSORY PRODUCT IDs
    public const string iap_tophat = "1_acc_tophat";
    /// <summary>
    /// Product IDs grouped by category, accessories first. They are const because the Buy methods
    /// use them as switch case labels, which C# requires to be compile-time constants. Each value
    /// is registered verbatim in InitializePurchasing and matched exactly (ordinal, case-sensitive)
    /// in ProcessPurchase, so it must match the ID configured in the store. Changing a string
    /// changes which store product it refers to.
    /// </summary>
    public const string iap_aviators = "2_acc_aviators";
    public const string iap_fez = "3_acc_fez";
    public const string iap_gagaglasses = "4_acc_gagaglasses";
    public const string iap_truckerhat = "5_acc_truckerhat";
    public const string iap_retroglasses = "6_acc_retroglasses";
    public const string iap_policehat = "7_acc_policehat";
    public const string iap_constructionhat = "8_acc_constructionhat";
    public const string iap_hpglasses = "9_acc_hpglasses";
    public const string iap_sillyglasses = "10_acc_sillyglasses";
    public const string iap_sailorhat = "11_acc_sailorhat";
    public const string iap_lasereyes = "12_acc_lasereyes";
    public const string iap_pandahat = "13_acc_pandahat";
    public const string iap_wizardhat = "15_acc_wizardhat";
    public const string iap_cowboyhat = "16_acc_cowboyhat";
    public const string iap_monitorhead = "17_acc_monitorhead";
    // END ACCESSORY PRODUCT IDs

    // START ARENA PRODUCT IDs
    public const string iap_alleyway = "1_arena_alleyway";
    /// <summary>
    /// Arena IDs. BuyArena accepts only these three.
    /// </summary>
    public const string iap_wrestlingring = "2_arena_wrestlingring";
    public const string iap_zengarden = "3_arena_zengarden";
    // END ARENA PRODUCT IDs

    // START UPGRADE PRODUCT IDs
    public const string iap_coinmagnet = "1_upgrade_coinmagnet";
    /// <summary>
    /// Upgrade IDs. BuyUpgrade accepts only these four, and they are the first branches tested in
    /// ProcessPurchase.
    /// </summary>
    public const string iap_winwin = "2_upgrade_winwin";
    public const string iap_heartninjas = "3_upgrade_heartninjas";
    public const string iap_xpwizard = "4_upgrade_xpwizard";
    // END UPGRADE PRODUCT IDs

    // START CHARACTER PRODUCT IDs
    public const string iap_wrestlermale01 = "2_char_wrestlermale01";
    /// <summary>
    /// Character IDs. BuyCharacter accepts exactly these sixteen.
    /// </summary>
    public const string iap_muitaifemale01 = "3_char_muitaifemale01";
    public const string iap_muitaifemale02 = "4_char_muitaifemale02";
    public const string iap_wrestlermale02 = "5_char_wrestlermale02";
    public const string iap_punkmale01 = "6_char_punkmale01";
    public const string iap_robot01 = "7_char_robot01";
    public const string iap_wrestlermale03 = "8_char_wrestlermale03";
    public const string iap_kungfufemale02 = "9_char_kungfufemale02";
    public const string iap_monkmale01 = "10_char_monkmale01";
    public const string iap_wushufemale01 = "11_char_wushufemale01";
    public const string iap_monkmale02 = "12_char_monkmale02";
    public const string iap_karatemale01 = "13_char_karatemale01";
    public const string iap_skeleton01 = "14_char_skeleton01";
    public const string iap_troll01 = "15_char_troll01";
    public const string iap_alien01 = "16_char_alien01";
    public const string iap_cfu01 = "17_char_cfu01";
    // END CHARACTER PRODUCT IDs

    // START WORDLIST PACK PRODUCT IDs
    public const string iap_sports = "2_wordlist_sports";
    /// <summary>
    /// Word-list IDs. BuyWordList accepts exactly these fifteen. Adding an ID to any category takes
    /// three matching edits: an AddProduct call in InitializePurchasing, a case in that category's
    /// Buy method and a branch in ProcessPurchase. Missing the first makes the product
    /// unresolvable; missing the last makes ProcessPurchase log it as unrecognized.
    /// </summary>
    public const string iap_foodanddrink = "3_wordlist_foodanddrink";
    public const string iap_worldtour = "4_wordlist_worldtour";
    public const string iap_school = "5_wordlist_school";
    public const string iap_books = "6_wordlist_books";
    public const string iap_technology = "7_wordlist_technology";
    public const string iap_science = "8_wordlist_science";
    public const string iap_videogames = "9_wordlist_videogames";
    public const string iap_television = "10_wordlist_television";
    public const string iap_movies = "11_wordlist_movies";
    public const string iap_music = "12_wordlist_music";
    public const string iap_cartoons = "13_wordlist_cartoons";
    public const string iap_comics = "14_wordlist_comics";
    public const string iap_comedy = "15_wordlist_comedy";
    public const string iap_scifi = "16_wordlist_scifi";
    // END WORDLIST PACK PRODUCT IDs

    [SerializeField] Text statusText;           // Android conversion needs Text for Android status instead of TextMeshPro
    /// <summary>
    /// Only Awake writes to this, setting it to a placeholder. Nothing else in this class updates
    /// it afterwards.
    /// </summary>
    [SerializeField] Text coinDoublerStatusText;

    /// <summary>
    /// Runs once when the component loads, so this is where the store connection starts. Anything
    /// that queries prices or ownership needs OnInitialized to have fired some time after this.
    /// </summary>
    void Awake()
    {
        // When testing need to change multiple texts
        if (statusText != null && coinDoublerStatusText != null)
        {
            // The status text is cleared only when both text references are set. A scene that
            // assigns just statusText keeps its Inspector text, and dprint appends below it.
            statusText.text = "";
            coinDoublerStatusText.text = "Unknown...";

            // Logged after the clear, so it becomes the first line of the on-screen log.
            dprint("Starting...");
        }


        // If we haven't set up the Unity Purchasing reference
        if (storeController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Can also be called from outside. The IsInitialized guard turns any call after a successful
    /// setup into an immediate return. Before OnInitialized has fired, though, the guard still sees
    /// null references, so a second call in that window registers and initializes again.
    /// </summary>
    public void InitializePurchasing()
    {
        //////////////////// ISINITIALIZED
        if (IsInitialized())
        {
            // Already connected: returning here keeps a second UnityPurchasing.Initialize from
            // running over a working controller.
            return;
        }
        ////////////////////

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // equivalent to unity asset store template
        builder.AddProduct(iap_coinmagnet, ProductType.NonConsumable);
        // Every product is registered as NonConsumable, so the store treats each as a one-time
        // purchase it keeps a receipt for. An ID left out of these calls would not resolve through
        // storeController.products.WithID. GetPrice would then return an empty string and
        // BuyProductID would report the product as unavailable.
        builder.AddProduct(iap_heartninjas, ProductType.NonConsumable);
        builder.AddProduct(iap_winwin, ProductType.NonConsumable);
        builder.AddProduct(iap_xpwizard, ProductType.NonConsumable);

        // Word lists: fifteen IDs, in the same order as their constants.
        builder.AddProduct(iap_sports, ProductType.NonConsumable);
        builder.AddProduct(iap_foodanddrink, ProductType.NonConsumable);
        builder.AddProduct(iap_worldtour, ProductType.NonConsumable);
        builder.AddProduct(iap_school, ProductType.NonConsumable);
        builder.AddProduct(iap_books, ProductType.NonConsumable);
        builder.AddProduct(iap_technology, ProductType.NonConsumable);
        builder.AddProduct(iap_science, ProductType.NonConsumable);
        builder.AddProduct(iap_videogames, ProductType.NonConsumable);
        builder.AddProduct(iap_television, ProductType.NonConsumable);
        builder.AddProduct(iap_movies, ProductType.NonConsumable);
        builder.AddProduct(iap_music, ProductType.NonConsumable);
        builder.AddProduct(iap_cartoons, ProductType.NonConsumable);
        builder.AddProduct(iap_comics, ProductType.NonConsumable);
        builder.AddProduct(iap_comedy, ProductType.NonConsumable);
        builder.AddProduct(iap_scifi, ProductType.NonConsumable);

        // Accessories: sixteen IDs.
        builder.AddProduct(iap_tophat, ProductType.NonConsumable);
        builder.AddProduct(iap_aviators, ProductType.NonConsumable);
        builder.AddProduct(iap_fez, ProductType.NonConsumable);
        builder.AddProduct(iap_gagaglasses, ProductType.NonConsumable);
        builder.AddProduct(iap_truckerhat, ProductType.NonConsumable);
        builder.AddProduct(iap_retroglasses, ProductType.NonConsumable);
        builder.AddProduct(iap_policehat, ProductType.NonConsumable);
        builder.AddProduct(iap_constructionhat, ProductType.NonConsumable);
        builder.AddProduct(iap_hpglasses, ProductType.NonConsumable);
        builder.AddProduct(iap_sillyglasses, ProductType.NonConsumable);
        builder.AddProduct(iap_sailorhat, ProductType.NonConsumable);
        builder.AddProduct(iap_lasereyes, ProductType.NonConsumable);
        builder.AddProduct(iap_pandahat, ProductType.NonConsumable);
        builder.AddProduct(iap_wizardhat, ProductType.NonConsumable);
        builder.AddProduct(iap_cowboyhat, ProductType.NonConsumable);
        builder.AddProduct(iap_monitorhead, ProductType.NonConsumable);

        // Arenas: three IDs.
        builder.AddProduct(iap_alleyway, ProductType.NonConsumable);
        builder.AddProduct(iap_wrestlingring, ProductType.NonConsumable);
        builder.AddProduct(iap_zengarden, ProductType.NonConsumable);

        // Characters: sixteen IDs. Together with the groups above, 54 products are registered in
        // total.
        builder.AddProduct(iap_wrestlermale01, ProductType.NonConsumable);
        builder.AddProduct(iap_muitaifemale01, ProductType.NonConsumable);
        builder.AddProduct(iap_muitaifemale02, ProductType.NonConsumable);
        builder.AddProduct(iap_wrestlermale02, ProductType.NonConsumable);
        builder.AddProduct(iap_punkmale01, ProductType.NonConsumable);
        builder.AddProduct(iap_robot01, ProductType.NonConsumable);
        builder.AddProduct(iap_wrestlermale03, ProductType.NonConsumable);
        builder.AddProduct(iap_kungfufemale02, ProductType.NonConsumable);
        builder.AddProduct(iap_monkmale01, ProductType.NonConsumable);
        builder.AddProduct(iap_wushufemale01, ProductType.NonConsumable);
        builder.AddProduct(iap_monkmale02, ProductType.NonConsumable);
        builder.AddProduct(iap_karatemale01, ProductType.NonConsumable);
        builder.AddProduct(iap_skeleton01, ProductType.NonConsumable);
        builder.AddProduct(iap_troll01, ProductType.NonConsumable);
        builder.AddProduct(iap_alien01, ProductType.NonConsumable);
        builder.AddProduct(iap_cfu01, ProductType.NonConsumable);

        // Returns before the store answers. The result arrives later on this object through
        // OnInitialized or OnInitializeFailed, so storeController is still null right after this
        // call returns.
        UnityPurchasing.Initialize(this, builder);
    }

    // Original Unity IAP tutorial method
    bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized, so both being non-null means
        // setup succeeded. If OnInitializeFailed ran instead, this stays false, and every purchase
        // and ownership path stops early.
        return (storeController != null && storeExtensionProvider != null);
    }


    ////////////////////////////////////////////// ITEM PURCHASED

    private bool ItemAvailableToPurchase(string productId)
    {
        // Defaults to false, so an uninitialized store and an unknown ID both read as not
        // available.
        bool isItemAvailable = false;

        if (IsInitialized())
        {
            // WithID returns null for an ID never registered in InitializePurchasing, such as a
            // misspelled string. The null check comes before any property is read.
            if (storeController.products.WithID(productId) == null)
            {
                dprint("ItemPurchasedCheck FAILED. productId '" + productId + "' did not resolve from storeController. Is this a valid product?");
            }
            else
            {
                // availableToPurchase is the store's own flag for this product, loaded during
                // initialization. The product is looked up a second time here rather than reusing
                // the first lookup.
                isItemAvailable = storeController.products.WithID(productId).availableToPurchase;

                dprint("ItemPurchasedCheck OK, returning availableToPurchase value.");
            }

        }
        else
        {
            dprint("ItemPurchasedCheck FAIL. Not initialized.");
        }

        // Example: an unregistered ID logs the FAILED line and returns false, while a registered
        // product the store marks available returns true.
        return isItemAvailable;

    }

    /// <summary>
    /// Reports ownership for any registered ID, whatever its category. The result is true only when
    /// the store is initialized, the product resolves, availableToPurchase is true and the product
    /// has a receipt. Every other case returns false without saying which condition failed. Before
    /// OnInitialized, that false comes without any log line.
    /// </summary>
    public bool IsItemPurchased(string productId)
    {
        bool itemPurchased = false;

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // Ownership is read only for products the store lists as available. A product that
            // resolves but is marked unavailable therefore reports false, whatever its receipt
            // state.
            if (ItemAvailableToPurchase(productId))
            {
                // hasReceipt comes from the store's product record, not from any local save, so
                // ownership follows what the store reported at initialization or after a purchase.
                itemPurchased = storeController.products.WithID(productId).hasReceipt;
            }
        }

        return itemPurchased;
    }


    ////////////////////////////////////////////// BUY ITEMS PER TYPE

    public void BuyAccessory(string ID)
    {
        // The empty string marks "no valid ID" and is checked after the switch.
        string productID = "";

        // Every case maps the ID to itself, so the switch works as a membership test: only
        // accessory IDs go on to the store. Example: BuyAccessory("1_acc_tophat") sets productID
        // to that string, while BuyAccessory("1_arena_alleyway") falls to default and buys
        // nothing.
        switch (ID)
        {
            case iap_tophat: productID = iap_tophat; break;
            case iap_aviators: productID = iap_aviators; break;
            case iap_fez: productID = iap_fez; break;
            case iap_gagaglasses: productID = iap_gagaglasses; break;
            case iap_truckerhat: productID = iap_truckerhat; break;
            case iap_retroglasses: productID = iap_retroglasses; break;
            case iap_policehat: productID = iap_policehat; break;
            case iap_constructionhat: productID = iap_constructionhat; break;
            case iap_hpglasses: productID = iap_hpglasses; break;
            case iap_sillyglasses: productID = iap_sillyglasses; break;
            case iap_sailorhat: productID = iap_sailorhat; break;
            case iap_lasereyes: productID = iap_lasereyes; break;
            case iap_pandahat: productID = iap_pandahat; break;
            case iap_wizardhat: productID = iap_wizardhat; break;
            case iap_cowboyhat: productID = iap_cowboyhat; break;
            case iap_monitorhead: productID = iap_monitorhead; break;
            // A null ID also lands here, since a string switch with no null case goes to default.
            // String concatenation prints the null as empty.
            default: dprint("BuyAccessory given bad accessory ID '" + ID + "'"); break;
        }

        // Skipped when the switch hit default, so a bad ID only produces the log line and leaves
        // IapSuccess as it was.
        if (!productID.Equals(""))
        {
            // Set before BuyProductID runs, so it is already true even if that call then finds the
            // store uninitialized or the product unavailable.
            IapSuccess = true;
            // Starts the store flow. The outcome comes back asynchronously through ProcessPurchase
            // or OnPurchaseFailed, never as a return value here.
            BuyProductID(productID);
        }
    }

    /// <summary>
    /// Same pattern as BuyAccessory, limited to the three arena IDs. Example:
    /// BuyArena("2_arena_wrestlingring") reaches BuyProductID, while BuyArena("2_upgrade_winwin")
    /// only logs "bad arena ID".
    /// </summary>
    public void BuyArena(string ID)
    {
        string productID = "";

        switch (ID)
        {
            case iap_alleyway: productID = iap_alleyway; break;
            case iap_wrestlingring: productID = iap_wrestlingring; break;
            case iap_zengarden: productID = iap_zengarden; break;
            default: dprint("BuyArena given bad arena ID '" + ID + "'"); break;
        }

        if (!productID.Equals(""))
        {
            IapSuccess = true;
            BuyProductID(productID);
        }
    }

    /// <summary>
    /// Same pattern for the four upgrade IDs. An ID from another category is rejected even though
    /// the store would recognize it.
    /// </summary>
    public void BuyUpgrade(string ID)
    {
        string productID = "";

        switch (ID)
        {
            case iap_coinmagnet: productID = iap_coinmagnet; break;
            case iap_winwin: productID = iap_winwin; break;
            case iap_heartninjas: productID = iap_heartninjas; break;
            case iap_xpwizard: productID = iap_xpwizard; break;
            default: dprint("BuyUpgrade given bad upgrade ID '" + ID + "'"); break;
        }

        if (!productID.Equals(""))
        {
            IapSuccess = true;
            BuyProductID(productID);
        }
    }

    /// <summary>
    /// Same pattern for the sixteen character IDs.
    /// </summary>
    public void BuyCharacter(string ID)
    {
        string productID = "";

        switch (ID)
        {
            case iap_wrestlermale01: productID = iap_wrestlermale01; break;
            case iap_muitaifemale01: productID = iap_muitaifemale01; break;
            case iap_muitaifemale02: productID = iap_muitaifemale02; break;
            case iap_wrestlermale02: productID = iap_wrestlermale02; break;
            case iap_punkmale01: productID = iap_punkmale01; break;
            case iap_robot01: productID = iap_robot01; break;
            case iap_wrestlermale03: productID = iap_wrestlermale03; break;
            case iap_kungfufemale02: productID = iap_kungfufemale02; break;
            case iap_monkmale01: productID = iap_monkmale01; break;
            case iap_wushufemale01: productID = iap_wushufemale01; break;
            case iap_monkmale02: productID = iap_monkmale02; break;
            case iap_karatemale01: productID = iap_karatemale01; break;
            case iap_skeleton01: productID = iap_skeleton01; break;
            case iap_troll01: productID = iap_troll01; break;
            case iap_alien01: productID = iap_alien01; break;
            case iap_cfu01: productID = iap_cfu01; break;
            default: dprint("BuyCharacter given bad character ID '" + ID + "'"); break;
        }

        if (!productID.Equals(""))
        {
            IapSuccess = true;
            BuyProductID(productID);
        }
    }

    /// <summary>
    /// Same pattern for the fifteen word-list IDs. Only the case list and the default message
    /// differ from the other Buy methods.
    /// </summary>
    public void BuyWordList(string ID)
    {
        string productID = "";

        switch (ID)
        {
            case iap_sports: productID = iap_sports; break;
            case iap_foodanddrink: productID = iap_foodanddrink; break;
            case iap_worldtour: productID = iap_worldtour; break;
            case iap_school: productID = iap_school; break;
            case iap_books: productID = iap_books; break;
            case iap_technology: productID = iap_technology; break;
            case iap_science: productID = iap_science; break;
            case iap_videogames: productID = iap_videogames; break;
            case iap_television: productID = iap_television; break;
            case iap_movies: productID = iap_movies; break;
            case iap_music: productID = iap_music; break;
            case iap_cartoons: productID = iap_cartoons; break;
            case iap_comics: productID = iap_comics; break;
            case iap_comedy: productID = iap_comedy; break;
            case iap_scifi: productID = iap_scifi; break;
            default: dprint("BuyWordList given bad word list ID '" + ID + "'"); break;
        }

        if (!productID.Equals(""))
        {
            IapSuccess = true;
            BuyProductID(productID);
        }
    }

    ////////////////////////////////////////////// GET PRICE

    public string GetPrice(string productID)
    {
        // Checks only storeController, not IsInitialized. Because both references are set
        // together, the outcome is the same. Before initialization, callers get an empty string in
        // place of a price.
        if (storeController == null)
        {
            return "";
        }

        // Accepts any registered ID, not just one category. An unregistered ID gives null here and
        // another empty string.
        Product product = storeController.products.WithID(productID);
        if (product != null)
        {
            // The price text from the product's store metadata, already localized and formatted by
            // the store, so it can be shown as is.
            return product.metadata.localizedPriceString;
        }
        else
        {
            return "";
        }
    }



    // ### original unity iap buy product ID
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = storeController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // Logs definition.id, the ID registered in InitializePurchasing, as opposed to the
                // store-specific ID logged in OnPurchaseFailed.
                dprint(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                storeController.InitiatePurchase(product);
            }
            else
            {
                dprint("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // PurchaseSelection is told the item cannot be bought. This is the only failure in
                // BuyProductID that reaches it; the uninitialized branch below only logs.
                purchaseSelection.PurchaseUnavailable();                // Shoud have already checked this in ItItemPurchased
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact dprint line below
            dprint("BuyProductID FAIL. Not initialized.");
        }
    }

    // Original Unity IAP tutorial method
    public void RestorePurchasesIOS(Action<string> popupWindow)
    {
        // A non-null extension provider means OnInitialized has run. Otherwise the popup gets the
        // failure text straight away, with no store call.
        if (storeExtensionProvider != null)
        {
            Debug.Log("RestorePurchases started ...");
            // Gets the Apple store extension from the provider. The restore request goes through
            // it.
            var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();
            // The request is asynchronous. Restored products are delivered through
            // ProcessPurchase, so purchaseSelection.OnIapPurchaseSuccess can fire once for each
            // restored item, separately from this callback.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result.ToString() + ". If no further messages, no purchases available to restore.");
                // Shown whatever the boolean result is. The result itself appears only in the log
                // line above.
                popupWindow("Purchases Restored.");
            });
        }
        else
        {
            // The newline splits the message across two lines in the popup.
            popupWindow("Purchases could not\nbe restored.");
        }
    }



    // *************************** IStoreListener methods for IAP validation and Error handling ***************************************

    // Original Unity IAP tutorial method
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        dprint("OnInitialized: PASS");
        // Overall Purchasing system, configured with products for this application.
        storeController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        storeExtensionProvider = extensions;
    }

    // Original Unity IAP tutorial method
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has failed
        dprint("OnInitializeFailed InitializationFailureReason:" + error.ToString());
    }

    /// <summary>
    /// Called by Unity IAP for each completed purchase, including those delivered during a restore.
    /// Compares the product ID with every registered constant using ordinal, case-sensitive
    /// equality. Every match does the same thing: log PASS and call OnIapPurchaseSuccess with no
    /// argument. The product's identity is therefore not passed on to purchaseSelection.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // UPGRADES
        if (String.Equals(args.purchasedProduct.definition.id, iap_coinmagnet, StringComparison.Ordinal))
        {
            // Example: a purchase of "2_upgrade_winwin" fails the coinmagnet and heartninjas
            // tests, matches the third, logs PASS with that ID and notifies purchaseSelection
            // once.
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_heartninjas, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_winwin, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_xpwizard, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }

        // WORDLIST CATEGORIES
        //////////////////////
        else if (String.Equals(args.purchasedProduct.definition.id, iap_sports, StringComparison.Ordinal))
        {
            // Word-list branches have the same shape. The grouping order here differs from
            // InitializePurchasing, which has no effect because each ID matches at most one
            // branch.
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_foodanddrink, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_worldtour, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_school, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_books, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_technology, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_science, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_videogames, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_television, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_movies, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_music, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cartoons, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_comics, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_comedy, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_scifi, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        //////////////////////

        // CHARACTERS
        /////////////
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wrestlermale01, StringComparison.Ordinal))
        {
            // Character branches: the same log line and notification.
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_muitaifemale01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_muitaifemale02, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wrestlermale02, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_punkmale01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_robot01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wrestlermale03, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_kungfufemale02, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_monkmale01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wushufemale01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_monkmale02, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_karatemale01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_skeleton01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_troll01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_alien01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cfu01, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        /////////////

        // ACCESSORIES
        //////////////
        else if (String.Equals(args.purchasedProduct.definition.id, iap_tophat, StringComparison.Ordinal))
        {
            // Accessory branches: the same log line and notification.
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_aviators, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_fez, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_gagaglasses, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_truckerhat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_retroglasses, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_policehat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_constructionhat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_hpglasses, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_sillyglasses, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_sailorhat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_lasereyes, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_pandahat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wizardhat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_cowboyhat, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_monitorhead, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        //////////////

        // ARENAS
        /////////
        else if (String.Equals(args.purchasedProduct.definition.id, iap_alleyway, StringComparison.Ordinal))
        {
            // Arena branches. With these, the chain covers all 54 IDs registered in
            // InitializePurchasing.
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_wrestlingring, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_zengarden, StringComparison.Ordinal))
        {
            dprint(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            purchaseSelection.OnIapPurchaseSuccess();
        }
        /////////

        else
        {
            // Reached only for an ID that no constant matches exactly, for example one differing
            // in case, and purchaseSelection is not notified. This path and the matched branches
            // both return Complete, which tells Unity IAP the purchase is finished and need not be
            // delivered again.
            dprint(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    // Original Unity IAP tutorial method
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs storeSpecificId, the ID as the store knows it, which can differ from the
        // definition.id used everywhere else in this class.
        dprint(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                 product.definition.storeSpecificId, failureReason));
        // The failure reason is passed as its enum name, such as "UserCancelled", so
        // purchaseSelection receives a string rather than the enum value.
        purchaseSelection.OnIapPurchaseFail(failureReason.ToString());
    }



    /// <summary>
    /// Central logger for every status message in this class. It always writes to the Unity console
    /// and, when statusText is assigned, appends the message and a newline to it.
    /// </summary>
    private void dprint(string message)
    {
        Debug.Log(message);
        // The on-screen text only grows, one line per message, for as long as the component
        // exists. Only Awake clears it.
        if (statusText != null) statusText.text += message + "\n";
    }

    public void BuyCoinPack(int packID)
    {
    }

    public void BuyCoinDoubler()
    {
    }



}

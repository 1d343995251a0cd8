using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab GetStarsButton, which NinjaStarManager instantiates into the Dojo ninja stars content.
//It sells a pack of ninja stars for coins, or the star doubler, which can only be bought once.

public class NinjaStarButton : MonoBehaviour
{
    //references to the managers, attached by NinjaStarManager
    private NinjasUI ninjasUI;
    private NinjaStarManager ninjaStarManager;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text titleText;
    [SerializeField] Text numStarsText; //stars in the pack
    [SerializeField] Text costText;
    [SerializeField] Text numPurchasedText; //packs bought so far
    [SerializeField] Image icon;

    [Header("State Objects")]
    [SerializeField] GameObject unpurchasedObject;
    [SerializeField] GameObject purchasedObject;

    //Non UI based vars
    private int ninjaStarsNum;
    private int ninjaStarsCoins;
    private string ninjaStarID;
    private NinjaStarManager.StarButtonUIState buttonState = NinjaStarManager.StarButtonUIState.unpurchased;

    //getters setters
    public string Name { get => titleText.text; set => titleText.text = value; }
    public int NinjaStarsNum { get => ninjaStarsNum; set { ninjaStarsNum = value; numStarsText.text = value.ToString(); } }
    public int NinjaStarsCoins { get => ninjaStarsCoins; set { ninjaStarsCoins = value; costText.text = value.ToString(); } }
    public string NinjaStarID { get => ninjaStarID; set => ninjaStarID = value; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachNinjaStarManager(NinjaStarManager _ninjaStarManager) { ninjaStarManager = _ninjaStarManager; }

    //The doubler is owned: double the stars from now on
    public void UpdateStateDoubler()
    {
        buttonState = NinjaStarManager.StarButtonUIState.purchased;
        ninjaStarManager.NinjaStarDoubler = true;
    }

    //An owned doubler is no longer for sale; packs always are
    public void ChangeButtonState()
    {
        unpurchasedObject.SetActive(buttonState == NinjaStarManager.StarButtonUIState.unpurchased);
        purchasedObject.SetActive(buttonState == NinjaStarManager.StarButtonUIState.purchased);
    }

    public void UpdateNumPurchasedText()
    {
        int numPurchased = 0;

        if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[1]) numPurchased = ninjaStarManager.StarPack1_NumPurchased;
        else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[2]) numPurchased = ninjaStarManager.StarPack2_NumPurchased;
        else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[3]) numPurchased = ninjaStarManager.StarPack3_NumPurchased;
        else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[4]) numPurchased = ninjaStarManager.StarPack4_NumPurchased;
        else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[5]) numPurchased = ninjaStarManager.StarPack5_NumPurchased;

        numPurchasedText.text = numPurchased.ToString();
    }

    //Called by PurchaseSelection once the coins are paid: give the stars, or the doubler
    public void PurchasedConfirmed()
    {
        if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[0])
        {
            UpdateStateDoubler();
            ChangeButtonState();
        }
        else
        {
            ninjaStarManager.AddPurchasedNinjaStars(ninjaStarsNum);

            if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[1]) ninjaStarManager.StarPack1_NumPurchased++;
            else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[2]) ninjaStarManager.StarPack2_NumPurchased++;
            else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[3]) ninjaStarManager.StarPack3_NumPurchased++;
            else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[4]) ninjaStarManager.StarPack4_NumPurchased++;
            else if (ninjaStarID == NinjaStarManager.ninjaStarsIDs[5]) ninjaStarManager.StarPack5_NumPurchased++;

            UpdateNumPurchasedText();
        }
    }

    //Open the purchase panel, unless this is the doubler and it is already owned
    public void OnSelect()
    {
        if (buttonState == NinjaStarManager.StarButtonUIState.unpurchased)
        {
            ninjasUI.BuyNinjaStarsButton(ninjaStarID, ninjaStarsCoins, icon.sprite, Name, this);
        }
    }

    //Show the pack's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.NinjaStar, Name);
    }
}

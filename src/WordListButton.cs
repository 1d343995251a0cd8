using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab DojoWordListButton, which WordListsManager instantiates into the Dojo word lists content.
//It holds one word list of the Dojo and shows whether it is for sale or owned.

public class WordListButton : MonoBehaviour
{
    //references to the managers, attached by WordListsManager
    private NinjasUI ninjasUI;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text titleText;
    [SerializeField] Text costText;
    [SerializeField] Image icon;

    [Header("State Objects")]
    [SerializeField] GameObject unpurchasedObject;
    [SerializeField] GameObject purchasedObject;

    //Non UI based vars
    private int cost;
    private string keyword;
    private bool isPurchased;
    private WordListsManager.WordListButtonUIState buttonState;

    //getters setters
    public string Name { get => titleText.text; set => titleText.text = value; }
    public Sprite Icon { get => icon.sprite; set => icon.sprite = value; }
    public int Cost { get => cost; set { cost = value; costText.text = value.ToString(); } }
    public string Keyword { get => keyword; set => keyword = value; }
    public bool IsPurchased { get => isPurchased; set => isPurchased = value; }
    public WordListsManager.WordListButtonUIState wlButtonState { get => buttonState; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { }

    private void ChangeButtonState(WordListsManager.WordListButtonUIState state)
    {
        buttonState = state;
        unpurchasedObject.SetActive(state == WordListsManager.WordListButtonUIState.Unpurchased);
        purchasedObject.SetActive(state == WordListsManager.WordListButtonUIState.Purchased);
    }

    public void UnpurchasedState() { ChangeButtonState(WordListsManager.WordListButtonUIState.Unpurchased); }

    public void PurchasedState()
    {
        isPurchased = true;
        ChangeButtonState(WordListsManager.WordListButtonUIState.Purchased);
    }

    //Buy the word list when it is for sale; an owned one is chosen in the select word list panel instead
    public void OnSelect()
    {
        if (buttonState == WordListsManager.WordListButtonUIState.Unpurchased)
        {
            ninjasUI.BuyWordListButton(keyword, cost, Icon, Name, this);
        }
    }

    //Show the word list's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.WordList, Name);
    }
}

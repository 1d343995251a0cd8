using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab AccessoryButton, which CharacterManager instantiates into the accessory list content.
//It holds one accessory of the Dojo and shows whether it is locked, for sale, owned or worn.

public class AccessoryButton : MonoBehaviour
{
    //references to the managers, attached by CharacterManager
    private NinjasUI ninjasUI;
    private Character character;
    private CharacterManager characterManager;
    private CoinsManager coinsManager;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text nameText;
    [SerializeField] Text costText;
    [SerializeField] Text levelText; //level needed to unlock
    [SerializeField] Image accessoryImage;

    [Header("State Objects")]
    [SerializeField] GameObject lockedObject;
    [SerializeField] GameObject unpurchasedObject;
    [SerializeField] GameObject purchasedObject;
    [SerializeField] GameObject activeObject;

    //Non UI based vars
    private int cost;
    private int level;
    private string keyword;
    private bool isPurchased;
    private CharacterManager.AcccessoryType accType;
    private CharacterManager.AccessoryButtonUIState buttonState;

    //getters setters
    public string Name { get => nameText.text; set => nameText.text = value; }
    public Sprite AccessoryImage { get => accessoryImage.sprite; set => accessoryImage.sprite = value; }
    public int Cost { get => cost; set { cost = value; costText.text = value.ToString(); } }
    public int Level { get => level; set { level = value; levelText.text = value.ToString(); } }
    public string Keyword { get => keyword; set => keyword = value; }
    public bool IsPurchased { get => isPurchased; set => isPurchased = value; }
    public CharacterManager.AcccessoryType CharAccType { get => accType; set => accType = value; }
    public CharacterManager.AccessoryButtonUIState accessoryButtonState { get => buttonState; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachCharacter(Character _character) { character = _character; }
    public void AttachCharacterManager(CharacterManager _characterManager) { characterManager = _characterManager; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { coinsManager = _coinsManager; }

    private void ChangeButtonState(CharacterManager.AccessoryButtonUIState state)
    {
        buttonState = state;
        lockedObject.SetActive(state == CharacterManager.AccessoryButtonUIState.Locked);
        unpurchasedObject.SetActive(state == CharacterManager.AccessoryButtonUIState.Unpurchased);
        purchasedObject.SetActive(state == CharacterManager.AccessoryButtonUIState.Purchased);
        activeObject.SetActive(state == CharacterManager.AccessoryButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Unpurchased); }

    public void PurchasedState()
    {
        isPurchased = true;
        ChangeButtonState(CharacterManager.AccessoryButtonUIState.Purchased);
    }

    public void ActiveState()
    {
        isPurchased = true;
        ChangeButtonState(CharacterManager.AccessoryButtonUIState.Active);
    }

    //Wear this accessory (None takes them all off), then show what is worn as active
    public void LoadAccessory()
    {
        character.LoadAccessoryType(accType);
        characterManager.RefreshAccBtnStates();
    }

    //Buy the accessory when it is for sale, wear it when it is owned; a locked or worn one does nothing
    public void OnSelect()
    {
        if (buttonState == CharacterManager.AccessoryButtonUIState.Unpurchased)
        {
            ninjasUI.BuyAccItemButton(keyword, cost, AccessoryImage, Name, this);
        }
        else if (buttonState == CharacterManager.AccessoryButtonUIState.Purchased)
        {
            LoadAccessory();
        }
    }

    //Show the accessory's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.Accessory, Name);
    }
}

using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab CharacterButton, which CharacterManager instantiates into the character list content.
//It holds one character of the Dojo and shows whether it is locked, for sale, owned or worn.

public class CharacterButton : MonoBehaviour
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
    [SerializeField] Image characterImage;

    [Header("State Objects")]
    [SerializeField] GameObject lockedObject;
    [SerializeField] GameObject unpurchasedObject;
    [SerializeField] GameObject purchasedObject;
    [SerializeField] GameObject activeObject;

    //Non UI based vars
    private int index;
    private int cost;
    private int level;
    private string keyword;
    private bool isPurchased;
    private CharacterManager.CharacterType charType;
    private CharacterManager.CharacterButtonUIState buttonState;

    //getters setters
    public string Name { get => nameText.text; set => nameText.text = value; }
    public Sprite CharacterImage { get => characterImage.sprite; set => characterImage.sprite = value; }
    public int Index { get => index; set => index = value; }
    public int Cost { get => cost; set { cost = value; costText.text = value.ToString(); } }
    public int Level { get => level; set { level = value; levelText.text = value.ToString(); } }
    public string Keyword { get => keyword; set => keyword = value; }
    public bool IsPurchased { get => isPurchased; set => isPurchased = value; }
    public CharacterManager.CharacterType CharType { get => charType; set => charType = value; }
    public CharacterManager.CharacterButtonUIState characterButtonState { get => buttonState; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachCharacter(Character _character) { character = _character; }
    public void AttachCharacterManager(CharacterManager _characterManager) { characterManager = _characterManager; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { coinsManager = _coinsManager; }

    private void ChangeButtonState(CharacterManager.CharacterButtonUIState state)
    {
        buttonState = state;
        lockedObject.SetActive(state == CharacterManager.CharacterButtonUIState.Locked);
        unpurchasedObject.SetActive(state == CharacterManager.CharacterButtonUIState.Unpurchased);
        purchasedObject.SetActive(state == CharacterManager.CharacterButtonUIState.Purchased);
        activeObject.SetActive(state == CharacterManager.CharacterButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Unpurchased); }

    public void PurchasedState()
    {
        isPurchased = true;
        ChangeButtonState(CharacterManager.CharacterButtonUIState.Purchased);
    }

    public void ActiveState()
    {
        isPurchased = true;
        ChangeButtonState(CharacterManager.CharacterButtonUIState.Active);
    }

    //Wear this character, then show it as the active one
    public void LoadCharacter()
    {
        character.LoadCharacter(charType);
        character.SaveCharacterData();
        characterManager.RefreshCharBtnStates();
    }

    //Buy the character when it is for sale, wear it when it is owned; a locked or worn one does nothing
    public void OnSelect()
    {
        if (buttonState == CharacterManager.CharacterButtonUIState.Unpurchased)
        {
            ninjasUI.BuyCharItemButton(keyword, cost, CharacterImage, Name, this);
        }
        else if (buttonState == CharacterManager.CharacterButtonUIState.Purchased)
        {
            LoadCharacter();
        }
    }

    //Show the character's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.Character, Name);
    }
}

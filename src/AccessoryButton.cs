using UnityEngine;

//This script is attached to prefab AccessoryButton, which CharacterManager instantiates into the accessory list content.
//It holds one accessory of the Dojo and shows whether it is locked, for sale, owned or worn.

public class AccessoryButton : DojoItemButton
{
    //references to the managers, attached by CharacterManager
    private Character character;
    private CharacterManager characterManager;

    //Non UI based vars
    private CharacterManager.AcccessoryType accType;
    private CharacterManager.AccessoryButtonUIState buttonState;

    //getters setters
    public Sprite AccessoryImage
    {
        set { itemImage.sprite = value; }
        get { return itemImage.sprite; }
    }

    public CharacterManager.AcccessoryType CharAccType
    {
        set { accType = value; }
        get { return accType; }
    }

    public CharacterManager.AccessoryButtonUIState accessoryButtonState
    {
        get { return buttonState; }
    }

    public void AttachCharacter(Character _character) { character = _character; }
    public void AttachCharacterManager(CharacterManager _characterManager) { characterManager = _characterManager; }

    private void ChangeButtonState(CharacterManager.AccessoryButtonUIState state)
    {
        buttonState = state;
        ShowState(state == CharacterManager.AccessoryButtonUIState.Locked,
            state == CharacterManager.AccessoryButtonUIState.Unpurchased,
            state == CharacterManager.AccessoryButtonUIState.Purchased,
            state == CharacterManager.AccessoryButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Unpurchased); }

    public void PurchasedState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Purchased); }

    public void ActiveState() { ChangeButtonState(CharacterManager.AccessoryButtonUIState.Active); }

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
            ninjasUI.BuyAccItemButton(Keyword, Cost, AccessoryImage, Name, this);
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

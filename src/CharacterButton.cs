using UnityEngine;

//This script is attached to prefab CharacterButton, which CharacterManager instantiates into the character list content.
//It holds one character of the Dojo and shows whether it is locked, for sale, owned or worn.

public class CharacterButton : DojoItemButton
{
    //references to the managers, attached by CharacterManager
    private Character character;
    private CharacterManager characterManager;

    //Non UI based vars
    private int index;
    private CharacterManager.CharacterType charType;
    private CharacterManager.CharacterButtonUIState buttonState;

    //getters setters
    public Sprite CharacterImage
    {
        set { itemImage.sprite = value; }
        get { return itemImage.sprite; }
    }

    public int Index
    {
        set { index = value; }
        get { return index; }
    }

    public CharacterManager.CharacterType CharType
    {
        set { charType = value; }
        get { return charType; }
    }

    public CharacterManager.CharacterButtonUIState characterButtonState
    {
        get { return buttonState; }
    }

    public void AttachCharacter(Character _character) { character = _character; }
    public void AttachCharacterManager(CharacterManager _characterManager) { characterManager = _characterManager; }

    private void ChangeButtonState(CharacterManager.CharacterButtonUIState state)
    {
        buttonState = state;
        ShowState(state == CharacterManager.CharacterButtonUIState.Locked,
            state == CharacterManager.CharacterButtonUIState.Unpurchased,
            state == CharacterManager.CharacterButtonUIState.Purchased,
            state == CharacterManager.CharacterButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Unpurchased); }

    public void PurchasedState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Purchased); }

    public void ActiveState() { ChangeButtonState(CharacterManager.CharacterButtonUIState.Active); }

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
            ninjasUI.BuyCharItemButton(Keyword, Cost, CharacterImage, Name, this);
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

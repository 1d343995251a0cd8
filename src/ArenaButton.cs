using UnityEngine;

//This script is attached to prefab ArenaButton, which ArenaSettingManager instantiates into the arena list content.
//It holds one arena of the Dojo and shows whether it is locked, for sale, owned or in use.

public class ArenaButton : DojoItemButton
{
    //references to the managers, attached by ArenaSettingManager
    private ArenaSettingManager arenaManager;

    //Non UI based vars
    private ArenaSettingManager.Arena arena;
    private ArenaSettingManager.ArenaButtonUIState buttonState;

    //getters setters
    public Sprite ArenaImage
    {
        set { itemImage.sprite = value; }
        get { return itemImage.sprite; }
    }

    public ArenaSettingManager.Arena Arena
    {
        set { arena = value; }
        get { return arena; }
    }

    public ArenaSettingManager.ArenaButtonUIState arenaButtonState
    {
        get { return buttonState; }
    }

    public void AttachArenaManager(ArenaSettingManager _arenaManager) { arenaManager = _arenaManager; }

    private void ChangeButtonState(ArenaSettingManager.ArenaButtonUIState state)
    {
        buttonState = state;
        ShowState(state == ArenaSettingManager.ArenaButtonUIState.Locked,
            state == ArenaSettingManager.ArenaButtonUIState.Unpurchased,
            state == ArenaSettingManager.ArenaButtonUIState.Purchased,
            state == ArenaSettingManager.ArenaButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Unpurchased); }

    public void PurchasedState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Purchased); }

    public void ActiveState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Active); }

    //Fight in this arena from now on (the arena manager shows it as the active one)
    public void LoadArena()
    {
        arenaManager.LoadArena(arena);
        arenaManager.SaveArenaData();
    }

    //Buy the arena when it is for sale, use it when it is owned; a locked or used one does nothing
    public void OnSelect()
    {
        if (buttonState == ArenaSettingManager.ArenaButtonUIState.Unpurchased)
        {
            ninjasUI.BuyArenaItemButton(Keyword, Cost, ArenaImage, Name, this);
        }
        else if (buttonState == ArenaSettingManager.ArenaButtonUIState.Purchased)
        {
            LoadArena();
        }
    }

    //Show the arena's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.Arena, Name);
    }
}

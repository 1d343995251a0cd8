using UnityEngine;

//This script is attached to prefab UpgradeButton, which UpgradesManager instantiates into the upgrades content.
//It holds one upgrade of the Dojo and shows whether it is locked, for sale, owned or in use.

public class UpgradeButton : DojoItemButton
{
    //references to the managers, attached by UpgradesManager
    private UpgradesManager upgradesManager;

    //Non UI based vars
    private UpgradesManager.Upgrade upgradeType;
    private UpgradesManager.UpgradeButtonUIState buttonState;

    //getters setters
    public Sprite IconImage
    {
        set { itemImage.sprite = value; }
        get { return itemImage.sprite; }
    }

    public UpgradesManager.Upgrade UpgradeType
    {
        set { upgradeType = value; }
        get { return upgradeType; }
    }

    public UpgradesManager.UpgradeButtonUIState ButtonState
    {
        get { return buttonState; }
    }

    public void AttachUpgradesManager(UpgradesManager _upgradesManager) { upgradesManager = _upgradesManager; }

    private void ChangeButtonState(UpgradesManager.UpgradeButtonUIState state)
    {
        buttonState = state;
        ShowState(state == UpgradesManager.UpgradeButtonUIState.Locked,
            state == UpgradesManager.UpgradeButtonUIState.Unpurchased,
            state == UpgradesManager.UpgradeButtonUIState.Purchased,
            state == UpgradesManager.UpgradeButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Unpurchased); }

    public void PurchasedState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Purchased); }

    public void ActiveState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Active); }

    //Make this the upgrade in use, then show it as the active one
    public void LoadUpgrade()
    {
        upgradesManager.UpdateActiveUpgrade(upgradeType);
        upgradesManager.RefreshButtonStates();
    }

    //Buy the upgrade when it is for sale, use it when it is owned; a locked or used one does nothing
    public void OnSelect()
    {
        if (buttonState == UpgradesManager.UpgradeButtonUIState.Unpurchased)
        {
            ninjasUI.BuyUpgradeButton(Keyword, Cost, IconImage, Name, this);
        }
        else if (buttonState == UpgradesManager.UpgradeButtonUIState.Purchased)
        {
            LoadUpgrade();
        }
    }

    //Show the upgrade's description
    public void OnInfo()
    {
        ninjasUI.tutorialDojoItemButtonPressed(NinjasUI.DojoItemType.Upgrade, Name);
    }
}

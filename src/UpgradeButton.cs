using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab UpgradeButton, which UpgradesManager instantiates into the upgrades content.
//It holds one upgrade of the Dojo and shows whether it is locked, for sale, owned or in use.

public class UpgradeButton : MonoBehaviour
{
    //references to the managers, attached by UpgradesManager
    private NinjasUI ninjasUI;
    private UpgradesManager upgradesManager;
    private CoinsManager coinsManager;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text nameText;
    [SerializeField] Text costText;
    [SerializeField] Text levelText; //level needed to unlock
    [SerializeField] Image iconImage;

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
    private UpgradesManager.Upgrade upgradeType;
    private UpgradesManager.UpgradeButtonUIState buttonState;

    //getters setters
    public string Name { get => nameText.text; set => nameText.text = value; }
    public Sprite IconImage { get => iconImage.sprite; set => iconImage.sprite = value; }
    public int Cost { get => cost; set { cost = value; costText.text = value.ToString(); } }
    public int Level { get => level; set { level = value; levelText.text = value.ToString(); } }
    public string Keyword { get => keyword; set => keyword = value; }
    public bool IsPurchased { get => isPurchased; set => isPurchased = value; }
    public UpgradesManager.Upgrade UpgradeType { get => upgradeType; set => upgradeType = value; }
    public UpgradesManager.UpgradeButtonUIState ButtonState { get => buttonState; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { coinsManager = _coinsManager; }
    public void AttachUpgradesManager(UpgradesManager _upgradesManager) { upgradesManager = _upgradesManager; }

    private void ChangeButtonState(UpgradesManager.UpgradeButtonUIState state)
    {
        buttonState = state;
        lockedObject.SetActive(state == UpgradesManager.UpgradeButtonUIState.Locked);
        unpurchasedObject.SetActive(state == UpgradesManager.UpgradeButtonUIState.Unpurchased);
        purchasedObject.SetActive(state == UpgradesManager.UpgradeButtonUIState.Purchased);
        activeObject.SetActive(state == UpgradesManager.UpgradeButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Unpurchased); }

    public void PurchasedState()
    {
        isPurchased = true;
        ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Purchased);
    }

    public void ActiveState()
    {
        isPurchased = true;
        ChangeButtonState(UpgradesManager.UpgradeButtonUIState.Active);
    }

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
            ninjasUI.BuyUpgradeButton(keyword, cost, IconImage, Name, this);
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

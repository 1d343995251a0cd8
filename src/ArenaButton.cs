using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab ArenaButton, which ArenaSettingManager instantiates into the arena list content.
//It holds one arena of the Dojo and shows whether it is locked, for sale, owned or in use.

public class ArenaButton : MonoBehaviour
{
    //references to the managers, attached by ArenaSettingManager
    private NinjasUI ninjasUI;
    private ArenaSettingManager arenaManager;
    private CoinsManager coinsManager;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text nameText;
    [SerializeField] Text costText;
    [SerializeField] Text levelText; //level needed to unlock
    [SerializeField] Image arenaImage;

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
    private ArenaSettingManager.Arena arena;
    private ArenaSettingManager.ArenaButtonUIState buttonState;

    //getters setters
    public string Name { get => nameText.text; set => nameText.text = value; }
    public Sprite ArenaImage { get => arenaImage.sprite; set => arenaImage.sprite = value; }
    public int Cost { get => cost; set { cost = value; costText.text = value.ToString(); } }
    public int Level { get => level; set { level = value; levelText.text = value.ToString(); } }
    public string Keyword { get => keyword; set => keyword = value; }
    public bool IsPurchased { get => isPurchased; set => isPurchased = value; }
    public ArenaSettingManager.Arena Arena { get => arena; set => arena = value; }
    public ArenaSettingManager.ArenaButtonUIState arenaButtonState { get => buttonState; }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachArenaManager(ArenaSettingManager _arenaManager) { arenaManager = _arenaManager; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { coinsManager = _coinsManager; }

    private void ChangeButtonState(ArenaSettingManager.ArenaButtonUIState state)
    {
        buttonState = state;
        lockedObject.SetActive(state == ArenaSettingManager.ArenaButtonUIState.Locked);
        unpurchasedObject.SetActive(state == ArenaSettingManager.ArenaButtonUIState.Unpurchased);
        purchasedObject.SetActive(state == ArenaSettingManager.ArenaButtonUIState.Purchased);
        activeObject.SetActive(state == ArenaSettingManager.ArenaButtonUIState.Active);
    }

    public void LockedState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Locked); }

    public void UnpurchasedState() { ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Unpurchased); }

    public void PurchasedState()
    {
        isPurchased = true;
        ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Purchased);
    }

    public void ActiveState()
    {
        isPurchased = true;
        ChangeButtonState(ArenaSettingManager.ArenaButtonUIState.Active);
    }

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
            ninjasUI.BuyArenaItemButton(keyword, cost, ArenaImage, Name, this);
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

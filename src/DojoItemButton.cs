using UnityEngine;
using UnityEngine.UI;

//The part the Dojo's lockable item buttons (CharacterButton, AccessoryButton, ArenaButton, UpgradeButton) share:
//the item's name, cost and level on the prefab's labels, and the one state object that shows whether it is locked, for sale, owned or in use.

public class DojoItemButton : MonoBehaviour
{
    //references to the managers, attached by the button's manager
    protected NinjasUI ninjasUI;

    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text nameText;
    [SerializeField] Text costText;
    [SerializeField] Text levelText; //level needed to unlock
    [SerializeField] protected Image itemImage;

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

    //getters setters
    public string Name
    {
        set { nameText.text = value; }
        get { return nameText.text; }
    }

    public int Cost
    {
        set { cost = value; costText.text = value.ToString(); }
        get { return cost; }
    }

    public int Level
    {
        set { level = value; levelText.text = value.ToString(); }
        get { return level; }
    }

    public string Keyword
    {
        set { keyword = value; }
        get { return keyword; }
    }

    public bool IsPurchased
    {
        set { isPurchased = value; }
        get { return isPurchased; }
    }

    public void AttachNinjasUI(NinjasUI _ninjasUI) { ninjasUI = _ninjasUI; }
    public void AttachCoinsManager(CoinsManager _coinsManager) { }

    //Shows exactly one state object; an item owned or in use is purchased
    protected void ShowState(bool locked, bool unpurchased, bool purchased, bool active)
    {
        lockedObject.SetActive(locked);
        unpurchasedObject.SetActive(unpurchased);
        purchasedObject.SetActive(purchased);
        activeObject.SetActive(active);
        if (purchased || active) isPurchased = true;
    }
}

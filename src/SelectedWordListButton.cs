using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab SelectedWordListButton, which is then attached to GameObject SelectedWordListContent.
//upon selecting a word list, button for that list will instantiate itself into Content.

public class SelectedWordListButton : MonoBehaviour
{
    //references to ninjas UI and word list manager
    private NinjasUI ninjasUI;
    private WordListsManager wordListsManager;


    //UI based vars
    [Header("UI Elements")]
    [SerializeField] Text titleText; //following two are button based UI elements
    [SerializeField] Image icon;

    //Non UI based vars
    private string keyword;

    //getters setters
    public string Name
    {
        // Name is stored only in the title Text, so reading it returns whatever that label
        // currently shows.
        set { titleText.text = value; }
        get { return titleText.text; }
    }

    public Sprite Icon
    {
        set { icon.sprite = value; }
        get { return icon.sprite; }
    }
    
    public string Keyword
    {
        set { keyword = value; }
        get { return keyword; }
    }
    

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find matches exact names among active objects only. If NinjasUICanvas or
        // DojoManagers is missing or inactive, the GetComponent call throws.
        GameObject ninjasUICanvas = GameObject.Find("NinjasUICanvas");
        ninjasUI = ninjasUICanvas.GetComponent<NinjasUI>();

        GameObject dojoManagers = GameObject.Find("DojoManagers");
        wordListsManager = dojoManagers.GetComponent<WordListsManager>();     
    }

    //update chosen category to this keyword
    public void OnSelect()
    {
        // The chosen category is set before the usage count is updated and the panel is closed.
        wordListsManager.ChosenCategory = this.keyword;

        //1. Update vars.
        wordListsManager.UpdateTimesUsed(this.keyword);
        

        //2. Close this panel when pressed.
        ninjasUI.gameWordListSelectedButtonPressed();

        Debug.Log(titleText.text + ": CHOSEN CATEGORY is " + this.Name + " with list keyword " + this.keyword);
    }

    public void DestroyObject()
    {
        // Removes the object now instead of at the end of the frame, so the content's child list
        // changes at once.
        DestroyImmediate(this.gameObject); //Destory the game object immediately.
    }
}

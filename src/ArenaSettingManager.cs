/*
 * Builds the arena selection list from a semicolon-separated arena table, tracks which arena is
 * active, and swaps the arena model and lighting when the player picks a new one.
 * LoadAllArenaLists creates one button per table row and sets its state. LoadArena destroys the
 * previous arena object, switches arenaState, fades the directional light toward that arena's
 * preset and spawns the prefab from Resources under _Arenas. Button states are recomputed from
 * arenaState, purchase records and the current level, so RefreshButtonStates has to run after any
 * of those change. The arenaKeyword order and the table's row order must agree, since names and
 * keywords are read by fixed index.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ArenaSettingManager : MonoBehaviour
{
    [SerializeField] private DialogueUI dialogueUI;
    [SerializeField] private NinjasUI ninjasUI;
    [SerializeField] private LevelManager levelManager;

    /// <summary>
    /// Values are parsed by name from the fifth column of each table row, so the spellings there
    /// must match these members exactly. none means no arena is loaded yet.
    /// </summary>
    public enum Arena
    {
        none,
        alleyWay,
        dojoStudio,
        wrestlingRing,
        zenGarden
    }

    /// <summary>
    /// Visual state of a selection button. UpdateButtonState picks one per button, in the priority
    /// Active, Purchased, Locked, Unpurchased.
    /// </summary>
    public enum ArenaButtonUIState
    {
        None,
        Locked,
        Unpurchased,
        Purchased,
        Active
    }
    
    /// <summary>
    /// Parent of the spawned arena. The per-arena positions, scales and rotations below are applied
    /// as local values relative to it.
    /// </summary>
    [SerializeField] private GameObject ArenaHolder;

    [SerializeField] private Light directionalLight;

    [SerializeField] private NinjasGooglePlayIAPManager iapManager;
    [SerializeField] private SaveGameManager saveGameManager;
    [SerializeField] private CoinsManager coinsManager;

    /// <summary>
    /// Starts as none, the enum's default, which LoadArena treats as a reason to load regardless of
    /// the chosen arena.
    /// </summary>
    private Arena arenaState;
    private string currArenaKeyword;
    private GameObject currArena;
    public Arena GetArena { get { return arenaState; } }
    /// <summary>
    /// Setting this changes the active arena without loading a model or light, so a later LoadArena
    /// with the same value is skipped.
    /// </summary>
    public Arena CurrentArena { get { return arenaState; } set { arenaState = value; } }
  
     

    [Header("Dojo Arenas")]
    [SerializeField] private GameObject arenaButtonPrefab;
    public GameObject arenaListsContent;
    /// <summary>
    /// Scratch targets for the TryParse calls in LoadAllArenaLists.
    /// </summary>
    private int intCost;
    private int intLevel;
    /// <summary>
    /// Horizontal distance between button centers, in the list content's local units.
    /// </summary>
    private const float spacing = 240;
    /// <summary>
    /// Half the content width added per row. LoadAllArenaLists widens the content by 2 * 50 = 100
    /// per arena.
    /// </summary>
    private const float rectSpacing = 50;

    /// <summary>
    /// Placement and lighting preset per arena, copied into the curr fields by LoadArenaData and
    /// UpdateLightSettings.
    /// </summary>
    Vector3 alleyWayPosition = new Vector3(-0.31f, 3.21f, 10.41f);
    Vector3 alleyWayScale = new Vector3(7.0f, 7.0f, 7.0f);
    Vector3 alleyWayRotation = new Vector3(0f, 180f, 0f);
    float alleyLightIntensity = 1.5f;
    Color32 alleyLightColor = new Color32(105, 105, 105, 255);

    Vector3 dojoStudioPosition = new Vector3(-0.47f, -0.035f, -1.5f);
    Vector3 dojoStudioScale = new Vector3(400f, 400f, 400f);
    Vector3 dojoStudioRotation = new Vector3(0f, 180f, 0f);
    float dojoLightIntensity = 0.8f;
    Color32 dojoLightColor = new Color32(255, 254, 206, 255);

    Vector3 wrestlingRingPosition = new Vector3(-1.62f, 0.34f, 8.46f);
    Vector3 wrestlingRingScale = new Vector3(3f, 3f, 3f);
    Vector3 wrestlingRingRotation = new Vector3(0f, 180f, 0f);
    float ringLightIntensity = 1.2f;
    Color32 ringLightColor = new Color32(166, 166, 187, 255);

    Vector3 zenGardenPosition = new Vector3(1.24f, -0.17f, -5.44f);
    Vector3 zenGardenScale = new Vector3(1f, 1f, 1f);
    Vector3 zenGardenRotation = new Vector3(0f, 90f, 0f);
    float gardenLightIntensity = 1.1f;
    Color32 gardenLightColor = new Color32(255, 211, 184, 255);

    /// <summary>
    /// Working copy of the selected arena's transform. LoadArenaData fills it before LoadArena
    /// applies it to the new object.
    /// </summary>
    Vector3 currArenaPosition = new Vector3(0f, 0f, 0f);
    Vector3 currArenaScale = new Vector3(0f, 0f, 0f);
    Vector3 currArenaRotation = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Length in seconds of the light fade run by UpdateLighting.
    /// </summary>
    float lightTimer = 0.5f;
    Color32 currLightColor = new Color32(0, 0, 0, 255);
    public List<GameObject> arenaListButtons = new List<GameObject>();
    /// <summary>
    /// Prefab resource names, also compared with the button keywords read from the table. Index 0
    /// is the default arena that UpdateButtonState always treats as owned, and the index order must
    /// match the table rows.
    /// </summary>
    public static string[] arenaKeyword =
        {
        "0_arena_dojostudio",
        "1_arena_alleyway",
        "2_arena_wrestlingring",
        "3_arena_zengarden"
    };
    

    void Start()
    {
    }
  
    /// <summary>
    /// Copies the preset matching arenaState into the working transform fields and keyword, then
    /// starts the light change. For none it keeps the previous values and only logs.
    /// </summary>
    private void LoadArenaData()
    {
        if (arenaState == Arena.alleyWay)
        {
            currArenaPosition = alleyWayPosition;
            currArenaScale = alleyWayScale;
            currArenaRotation = alleyWayRotation;
            currArenaKeyword = arenaKeyword[1];
        }
        else if (arenaState == Arena.dojoStudio)
        {
            currArenaPosition = dojoStudioPosition;
            currArenaScale = dojoStudioScale;
            currArenaRotation = dojoStudioRotation;
            currArenaKeyword = arenaKeyword[0];
        }
        else if (arenaState == Arena.wrestlingRing)
        {
            currArenaPosition = wrestlingRingPosition;
            currArenaScale = wrestlingRingScale;
            currArenaRotation = wrestlingRingRotation;
            currArenaKeyword = arenaKeyword[2];
        }
        else if (arenaState == Arena.zenGarden)
        {
            currArenaPosition = zenGardenPosition;
            currArenaScale = zenGardenScale;
            currArenaRotation = zenGardenRotation;
            currArenaKeyword = arenaKeyword[3];
        }
        else
        {
            Debug.Log("Arena Setting Manager:: Arena name does not exist in LoadArenaData");
        }
        UpdateLightSettings();
    }
    /// <summary>
    /// Picks the target intensity and color for arenaState and starts a fade only when that
    /// intensity differs from the light's current one. For none the target intensity is 1 and the
    /// color stays as it was.
    /// </summary>
    private void UpdateLightSettings()
    {
       float currIntensity = 1f;

        if (arenaState == Arena.alleyWay)
        {
           currIntensity = alleyLightIntensity;
           currLightColor = alleyLightColor;
        }
        else if (arenaState == Arena.dojoStudio)
        {
           currIntensity = dojoLightIntensity;
           currLightColor = dojoLightColor;
        }
        else if (arenaState == Arena.wrestlingRing)
        {
           currIntensity = ringLightIntensity;
           currLightColor = ringLightColor;
        }
        else if (arenaState == Arena.zenGarden)
        {
           currIntensity = gardenLightIntensity;
           currLightColor = gardenLightColor;
        }
        else
        {
           Debug.Log("Arena Setting Manager:: Arena name does not exist in UpdateLightSettings");
        }
       if (currIntensity != directionalLight.intensity )
          StartCoroutine(UpdateLighting(lightTimer, directionalLight.intensity, currIntensity, directionalLight.color, currLightColor));
    }


    /// <summary>
    /// Blends intensity and color over timer seconds. time runs from 0 to past 1 at 1/timer per
    /// second, so with the 0.5 s default it advances by 2 per second and ends after about half a
    /// second. Lerp clamps its factor, so the last frame lands on the end values.
    /// </summary>
    IEnumerator UpdateLighting(float timer, float intensityStart, float intensityEnd, Color colorStar, Color colorEnd)
    {
        float time = 0;
        float step = 1 / timer;
        while (time <= 1)
        {
            time += step * Time.deltaTime;
            directionalLight.intensity = Mathf.Lerp(intensityStart, intensityEnd, time);
            directionalLight.color = Color.Lerp(colorStar, colorEnd, time);
            yield return null;
        }
        // Pins the exact target intensity once the loop exits.
        directionalLight.intensity = intensityEnd;
    }

    /// <summary>
    /// Runs only when the choice differs from the current arena or nothing is loaded yet, so
    /// picking the active arena again keeps the existing object.
    /// </summary>
    public void LoadArena(Arena chosenArena)
    {
        if (chosenArena != arenaState || arenaState == Arena.none)
        {
            // The old arena is destroyed before the new one is spawned, so only one arena sits
            // under ArenaHolder.
            if (currArena != null)
            {
                Destroy(currArena);
                currArena = null;
            }
            
           
            
            // arenaState must be set before LoadArenaData and RefreshButtonStates, which both read
            // it. The refresh marks the new arena's button Active and moves the previous one back
            // to another state.
            arenaState = chosenArena;
            LoadArenaData();
            RefreshButtonStates();
            
            currArenaKeyword = GetArenaKeyword(chosenArena);
            // Loads the prefab named by the keyword. For example, zenGarden gives
            // _Arenas/3_arena_zengarden.
            GameObject item = Resources.Load("_Arenas/" + currArenaKeyword) as GameObject;
            currArena = Instantiate(item);
            // Local placement is applied after parenting, so the preset values are relative to
            // ArenaHolder.
            currArena.transform.SetParent(ArenaHolder.transform);
            currArena.transform.localPosition = currArenaPosition;
            currArena.transform.localScale = currArenaScale;
            currArena.transform.localEulerAngles = currArenaRotation;
        }
    }

    /// <summary>
    /// Saving is handed entirely to the save manager.
    /// </summary>
    public void SaveArenaData()
    {
        saveGameManager.SaveGameState();
    }

    /// <summary>
    /// Each table row needs at least six fields: name, cost, level, keyword, Arena member name and
    /// description. Calling this again appends a second set of buttons, names and descriptions.
    /// </summary>
    public void LoadAllArenaLists()
    {
        List<List<string>> parsedCSV = CSVParser.parseCSV(dialogueUI.GetArenaList(), ';');

        if (parsedCSV.Count != ninjasUI.ArenaImages.Count)
        {
            Debug.Log("ArenaSettingManager :: ArenaList.txt is not the same length as ArenaImages in NinjasUI");
        }
        // Sizes the scroll content to 100 units per row. For example, four rows give a right
        // offset of 400.
        arenaListsContent.GetComponent<RectTransform>().offsetMax = new Vector2(2 * rectSpacing * parsedCSV.Count, 0);

        for (int i = 0; i < parsedCSV.Count; i++)

        {
            List<string> row = parsedCSV[i];
            
            GameObject iconObject = Instantiate(arenaButtonPrefab);
            
            iconObject.transform.SetParent(arenaListsContent.transform);

            // Buttons are laid out in one row at x = 120 + 240 * i, so the first four sit at 120,
            // 360, 600 and 840.
            iconObject.transform.localPosition = new Vector3(120f + i * spacing, -100f, 0f);
            iconObject.transform.localScale = new Vector3(1f, 1f, 1f);

            ArenaButton arenaButton = (ArenaButton)iconObject.GetComponentInChildren(typeof(ArenaButton));

            // The root instance is stored, and RefreshButtonStates later looks up ArenaButton
            // directly on it with GetComponent.
            arenaListButtons.Add(iconObject);

            arenaButton.AttachArenaManager(this);
            arenaButton.AttachCoinsManager(coinsManager);
            arenaButton.AttachNinjasUI(ninjasUI);
            // Names and descriptions are appended in row order, which GetArenaName relies on when
            // it reads fixed indices.
            dialogueUI.ArenaNames.Add(row[0]);
            arenaButton.Name = row[0];
            
            // A non-integer cost or level is logged and replaced by 0. A level of 0 keeps the
            // button from ever being locked.
            if (Int32.TryParse(row[1], out intCost))
            {
                arenaButton.Cost = intCost;
            }
            else
            {
                Debug.Log("ArenaSettingsManager :: Cost for " + arenaButton.Name + " in ArenaList is not an integer");
                arenaButton.Cost = 0;
            }

            if (Int32.TryParse(row[2], out intLevel))
            {
                arenaButton.Level = intLevel;
            }
            else
            {
                Debug.Log("ArenaSettingsManager :: Level for " + arenaButton.Name + " in ArenaList is not an integer");
                arenaButton.Level = 0;
            }
            arenaButton.Keyword = row[3];

            // Enum.Parse throws when the text is not an Arena member name.
            Arena arena = (Arena)Enum.Parse(typeof(Arena), row[4]);
            arenaButton.Arena = arena;

            dialogueUI.ArenaDescriptions.Add(row[5]);

            // State and image are set before activation, so the button appears already styled.
            UpdateButtonState(arenaButton);
            iconObject.SetActive(true);

        }
    }


    /// <summary>
    /// True only for a real arena whose keyword the IAP manager reports as bought.
    /// </summary>
    private bool CheckifPurchasedIAP(ArenaButton btn)
    {
        bool isPurchased = false;
        if (btn.Arena != Arena.none)
        {

            if (iapManager.IsItemPurchased(btn.Keyword))
            {
                isPurchased = true;

            }
        }
        return isPurchased;
    }

    /// <summary>
    /// Scans the coin purchase keywords for an exact match with the button keyword. An empty list
    /// or the none arena returns false.
    /// </summary>
    private bool CheckifPurchasedCoin(ArenaButton btn)
    {
        bool isPurchased = false;
        if (coinsManager.CoinPurchaseIDs.Count != 0 && btn.Arena != Arena.none)
        {

            for (int i = 0; i < coinsManager.CoinPurchaseIDs.Count; i++)
            {
                if (coinsManager.CoinPurchaseIDs[i] == btn.Keyword)
                {
                    isPurchased = true;
                    break;
                }
            }
        }
        return isPurchased;
    }

    /// <summary>
    /// Chooses one state per button. The active arena comes first. Next is owned: the default
    /// arena, a flagged button, or one bought with money or coins. Next is locked, when its level
    /// is above the current one, and otherwise the button is purchasable. Each branch skips work
    /// when the button is already in that state, so repeated refreshes change nothing.
    /// </summary>
    private void UpdateButtonState(ArenaButton btn)
    {
        // active
        if (arenaState == btn.Arena)
        {
            if (btn.arenaButtonState != ArenaButtonUIState.Active)
            {
                btn.ActiveState();
                FindArenaImage(btn);
            }
        }
        // purchased states
        else if ((btn.Keyword == arenaKeyword[0]) //Default Student Arena
                   || btn.IsPurchased
                   || CheckifPurchasedIAP(btn)
                   || CheckifPurchasedCoin(btn))
        {
           if (btn.arenaButtonState != ArenaButtonUIState.Purchased)
           {
                FindArenaImage(btn);
                // Once owned, the button is flagged and its cost cleared, so later checks succeed
                // on IsPurchased alone.
                btn.IsPurchased = true;
                btn.Cost = 0;
                btn.PurchasedState();
           }
        }

        // locked states
        else if (btn.Level != levelManager.CurrLevel && btn.Level >= levelManager.CurrLevel && btn.Level != 0 && !btn.IsPurchased)
        {
            if (btn.arenaButtonState != ArenaButtonUIState.Locked)
            {
                btn.LockedState();
                FindArenaImage(btn);
            }
        }
        // unpurchased states
        else
        {
            if (btn.arenaButtonState != ArenaButtonUIState.Unpurchased)
            {
                btn.UnpurchasedState();
                FindArenaImage(btn);
            }
        }
    }

    /// <summary>
    /// Looks for the sprite named MasterDojoAtlas_ plus the keyword, for example
    /// MasterDojoAtlas_1_arena_alleyway, and assigns the first match. With no match the button
    /// keeps its current image.
    /// </summary>
    private void FindArenaImage(ArenaButton a_btn)
    {
        string stemKeyword = "MasterDojoAtlas_" + a_btn.Keyword;

        // could pass In name to this function instead of btn, but thats just wasting memory 
        for (int i = 0; i < ninjasUI.ArenaImages.Count; i++)
        {
            if (ninjasUI.ArenaImages[i].name == stemKeyword)
            {
                Sprite img = ninjasUI.ArenaImages[i];
                if (a_btn.ArenaImage != img)
                    a_btn.ArenaImage = img;
                return;
            }
        }
    }
    
    /// <summary>
    /// Re-evaluates every button created by LoadAllArenaLists. Call it after the level, purchases
    /// or active arena change.
    /// </summary>
    public void RefreshButtonStates()
    {
        for (int i = 0; i < arenaListButtons.Count; i++)
        {
            ArenaButton btn = (ArenaButton)arenaListButtons[i].GetComponent(typeof(ArenaButton));
            UpdateButtonState(btn);
        }
    }

    /// <summary>
    /// Maps an arena to its display name by fixed position in ArenaNames, so it needs the rows
    /// added by LoadAllArenaLists. none returns "None".
    /// </summary>
    public string GetArenaName(Arena arenaType)
    {
        string name = "None";
        if (arenaType == Arena.alleyWay)
        {
            name = dialogueUI.ArenaNames[1];
        }
        else if (arenaType == Arena.dojoStudio)
        {
            name = dialogueUI.ArenaNames[0];
        }
        else if (arenaType == Arena.wrestlingRing)
        {
            name = dialogueUI.ArenaNames[2];
        }
        else if (arenaType == Arena.zenGarden)
        {
            name = dialogueUI.ArenaNames[3];
        }

        
        Debug.Log("ArenaSettingManager :: arena name for " + arenaType.ToString() + " is " + name);
        return name;
    }
    
    /// <summary>
    /// Same fixed mapping as LoadArenaData. none gives an empty string.
    /// </summary>
    public string GetArenaKeyword(Arena arenaType)
    {
        string keyword = "";
        if (arenaType == Arena.dojoStudio)
        {
            keyword = arenaKeyword[0];
        }
        else if (arenaType == Arena.alleyWay)
        {
            keyword = arenaKeyword[1];
        }
        else if (arenaType == Arena.wrestlingRing)
        {
            keyword = arenaKeyword[2];
        }
        else if (arenaType == Arena.zenGarden)
        {
            keyword = arenaKeyword[3];
        }
            
        Debug.Log("ArenaSettingManager :: arena name for " + arenaType.ToString() + " is " + keyword);
        return keyword;
    }
}

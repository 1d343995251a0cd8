using System.Collections.Generic;
using UnityEngine;

/* The Ninja Star Manager tracks all ninja star information
 * and manages the ninja star packs that can be purchases
 * with coins or with real money from the app stores
 */
public class NinjaStarManager : MonoBehaviour
{
    #region IAPIDEnums
    // The Ninja Star IAP IDs
    public static string[] ninjaStarsIDs = {
        "double",
        "5 Ninja Stars",
        "10 Ninja Stars",
        "15 Ninja Stars",
        "25 Ninja Stars",
        "50 Ninja Stars"
    };
    #endregion
    #region Variable Declarations
    [Header("Managers")]
    [SerializeField] private DialogueUI dialogueUI;
    [SerializeField] private NinjasUI ninjasUI;
    [SerializeField] private MissionsManager missionsManager;
    [SerializeField] private CoinsManager coinsManager;
    [SerializeField] private SaveGameManager saveGameManager;

    [Header("Dojo: Ninja Stars")]
    // References Gets
    [SerializeField] private GameObject dojoGetStarsContent;
    [SerializeField] private GameObject getStarsButtonPrefab;

    [HideInInspector]
    // List of available ninja star buttons in the game
    public List<GameObject> getStarsButtons = new List<GameObject>();

    // Backup variables for parsing from CSV docs
    private int cost;
    /// <summary>
    /// These fields are reused for every row as TryParse outputs. They are copied to a button only
    /// when the parse succeeds.
    /// </summary>
    private int numCoin;
    /// <summary>
    /// spacing is the vertical step between buttons; rectSpacing is panel height per row.
    /// </summary>
    const float spacing = 90;
    const float rectSpacing = 50;
    bool isSuccess;

    public enum StarButtonUIState
    {
        purchased,
        unpurchased
    }

    // if the player has purchased the star doubler this will be true
    private bool ninjaStarDoubler;

    private int stars;
    private int starsTotal;
    private int starsUsed;

    private int starPack1_NumPurchased;

    private int starPack2_NumPurchased;

    private int starPack3_NumPurchased;

    private int starPack4_NumPurchased;

    private int starPack5_NumPurchased;
    #endregion

    #region Getters and Setters
    public bool NinjaStarDoubler { get => ninjaStarDoubler; set => ninjaStarDoubler = value; }
    public int PlayerNinjaStars { get => stars; set => stars = value; }
    public int StarsTotal { get => starsTotal; set => starsTotal = value; }
    public int StarsUsed { get => starsUsed; set => starsUsed = value; }


    // get and set functions for the number of ninja star packs purchased stats
    public int StarPack1_NumPurchased { get => starPack1_NumPurchased; set => starPack1_NumPurchased = value; }
    public int StarPack2_NumPurchased { get => starPack2_NumPurchased; set => starPack2_NumPurchased = value; }
    public int StarPack3_NumPurchased { get => starPack3_NumPurchased; set => starPack3_NumPurchased = value; }
    public int StarPack4_NumPurchased { get => starPack4_NumPurchased; set => starPack4_NumPurchased = value; }
    public int StarPack5_NumPurchased { get => starPack5_NumPurchased; set => starPack5_NumPurchased = value; }

    #endregion

    #region Mono Behaviour and Functions
    // Start is called before the first frame update
    void Start()
    {

    }
    // Saves Ninja Star data
    public void SaveStarsData()
    {
        saveGameManager.SaveGameState();
    }

    // Adds Ninja Stars and updates 
    // the stats used to track how many stars
    // the player has gotten and gathered
    // Also checks missions to see if they are completed
    public void AddNinjaStars(int _num)
    {
        // the ninja star doubler is already in _num (LevelManager.DetermineStarsReward)

        // add the stars to the total number of stars
        // earned in the game and assign to total stars
        PlayerNinjaStars += _num;
        // StarsTotal only grows. Spending is tracked separately in StarsUsed, so stars held =
        // total minus used plus purchased.
        StarsTotal += _num;

        ninjasUI.UpdateStarsText();

        // check if missions are complete
        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.NinjaStar);
    }

    // for purchased packs of ninja stars
    public void AddPurchasedNinjaStars(int _num)
    {
        // Unlike AddNinjaStars, this does not refresh the stars text.
        PlayerNinjaStars += _num;
        StarsTotal += _num;

        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.NinjaStar);
    }

    // Subtract player ninja star count
    // when a ninja star is used
    public void UseNinjaStar()
    {
        // There is no check for zero here, so callers must ensure a star is available.
        PlayerNinjaStars--;
        StarsUsed++;
        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.NinjaStar);
    }

    // Loads Ninja Star pack buttons from file into game
    public void LoadAllNinjaStarLists()
    {
        // Inserts all variables and strings into buttons
        List<List<string>> list = CSVParser.parseCSV(dialogueUI.GetStarList(), ';');

        // Spread all the buttons into the ninja star content panel
        RectTransform rt = dojoGetStarsContent.GetComponent<RectTransform>();

        // Panel height grows with the row count. For 6 rows the top offset is 50 * 6 = 300, and
        // buttons sit at y = -50, -140, -230 and so on.
        rt.offsetMax = new Vector2(rt.offsetMax.x, rectSpacing * list.Count);
        rt.localPosition = new Vector2(0, 0);

        // For each ninja star button, spawn it in the game
        for (int i = 0; i < list.Count; i++)
        {
            // grab all the values from the CSV parser
            List<string> buttonData = list[i];

            // Spawns ninja star buttons in the List Panel
            GameObject newButton = Instantiate(getStarsButtonPrefab);
            // SetParent keeps world position by default, so local position and scale are set
            // afterwards.
            newButton.transform.SetParent(dojoGetStarsContent.transform);
            newButton.transform.localPosition = new Vector3(182.5f, -50 - (i * spacing), 0);
            newButton.transform.localScale = new Vector3(1, 1, 1);

            // add the ninja star button to the ninja star UI
            NinjaStarButton newStar = (NinjaStarButton)newButton.GetComponent(typeof(NinjaStarButton));

            // Calling this again adds a second set of buttons and repeats the names and
            // descriptions in DialogueUI.
            getStarsButtons.Add(newButton);

            // attach the managers
            newStar.AttachNinjaStarManager(this);
            newStar.AttachNinjasUI(ninjasUI);

            // name
            newStar.Name = buttonData[0];
            // Each CSV row needs five columns in order: name; star count; pack ID; coin cost;
            // description. A shorter row throws.
            dialogueUI.NinjaStarPackNames.Add(buttonData[0]);

            // number of stars
            isSuccess = int.TryParse(buttonData[1], out numCoin);
            if (isSuccess == true)
            {
                // number of ninja stars in the ninja star pack(s)
                newStar.NinjaStarsNum = numCoin;
            }
            else
            {
                // On a failed parse the button keeps the prefab's star count.
                Debug.Log("NinjaStarManager :: Ninja Star number for " + newStar.Name + " in GetNinjaStarsList is not an integer");
            }

            // get pack ID
            newStar.NinjaStarID = buttonData[2];

            // cost in coins
            isSuccess = int.TryParse(buttonData[3], out cost);
            if (isSuccess == true)
            {
                // On a failed parse the button keeps the prefab's coin cost.
                newStar.NinjaStarsCoins = cost;
            }
            else
            {
                Debug.Log("NinjaStarManager :: IAP cost for " + newStar.Name + " in GetNinjaStarsList is not an integer");
            }
            // Description
            dialogueUI.NinjaStarPackDescriptions.Add(buttonData[4]);

            // If the button is the star doubler, check whether it was already purchased
            // Else update the number of packs purchased
            if(newStar.NinjaStarID == ninjaStarsIDs[0])
            {
                // The doubler is a one-off purchase. It counts as owned when its ID appears in
                // CoinsManager.CoinPurchaseIDs.
                for (int j = 0; j < coinsManager.CoinPurchaseIDs.Count; j++)
                {
                    if (newStar.NinjaStarID == coinsManager.CoinPurchaseIDs[j])
                    {
                        newStar.UpdateStateDoubler();
                        break;
                    }
                }
                
                // Runs after the owned check so the button shows the updated state.
                newStar.ChangeButtonState();
            }
            else
            {
                // Repeatable packs show how many times they were bought instead.
                newStar.UpdateNumPurchasedText();
                newStar.ChangeButtonState();
            }
            // Activated only once every field is filled in.
            newButton.SetActive(true);
        }
    }

    #endregion
}

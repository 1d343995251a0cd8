using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the dojo and select word list buttons from the parsed word list data and tracks how often
/// each list is used.
/// </summary>
public class WordListsManager : MonoBehaviour
{
    string chosenCategory;
    public string ChosenCategory
    {

        get { return chosenCategory; }
        set
        {
            chosenCategory = value;
        }
    }

    // A public list containing keywords that correspond to the words list categories
    public static List<string> wordListsKeywords = new List<string>
    {
                                                    "0_wordlist_general1",
                                                    "1_wordlist_popculture",
                                                    "2_wordlist_sports",
                                                    "3_wordlist_foodanddrink",
                                                    "4_wordlist_worldtour",
                                                    "5_wordlist_school",
                                                    "6_wordlist_books",
                                                    "7_wordlist_technology",
                                                    "8_wordlist_science",
                                                    "9_wordlist_videogames",
                                                    "10_wordlist_television",
                                                    "11_wordlist_movies",
                                                    "12_wordlist_music",
                                                    "13_wordlist_cartoons",
                                                    "14_wordlist_comics",
                                                    "15_wordlist_comedy",
                                                    "16_wordlist_scifi",
    };
    
    [Header("Prefabs")]
    public GameObject dojoWordListButtonPrefab;
    public GameObject selectWordListButtonPrefab;

    [SerializeField]
    private DialogueUI dialogueUI;
    [SerializeField]
    private NinjasUI ninjasUI;
    [SerializeField]
    private CoinsManager coinsManager;
    [SerializeField]
    private GameObject dojoWordListsContent;
    [SerializeField]
    private GameObject selectWordListsContent;
    [SerializeField]
    private NinjasGooglePlayIAPManager iapManager;


    const float spacing = 90.0f;
    const float rectSpacing = 75.0f;
    const float rectSpacing_purch = 9.0f;

    private int intCost;

    private WordListButton currList;

    public List<GameObject> wordListButtons = new List<GameObject>();
    public List<GameObject> purchasedWordListButtons = new List<GameObject>();

    public enum WordListButtonUIState
    {
        None,
        Unpurchased,
        Purchased
    }

    public int General1_TimesUsed { get; set; }
    public int PopCulture_TimesUsed { get; set; }
    public int Sports_TimesUsed { get; set; }
    public int FoodDrink_TimesUsed { get; set; }
    public int WorldTour_TimesUsed { get; set; }
    public int School_TimesUsed { get; set; }
    public int Books_TimesUsed { get; set; }
    public int Technology_TimesUsed { get; set; }
    public int Science_TimesUsed { get; set; }
    public int VideoGames_TimesUsed { get; set; }
    public int TVShows_TimesUsed { get; set; }
    public int Movies_TimesUsed { get; set; }
    public int Music_TimesUsed { get; set; }
    public int Cartoons_TimesUsed { get; set; }
    public int ComicBooks_TimesUsed { get; set; }
    public int Comedy_TimesUsed { get; set; }
    public int SciFi_TimesUsed { get; set; }

    // Use this for initialization
    void Start()
    {

    }

    public void LoadAllWordLists()
    {
        // Step 1 -- Load in List from WordListData.txt
        List<List<string>> wordListData = CSVParser.parseCSV(dialogueUI.GetWordList(), ';');

        // Number of word lists must EQUAL the number of sprites present in WordListImages list.
        if (wordListData.Count != ninjasUI.WordListImages.Count) {
            Debug.Log("WordListsManager :: NinjaWordLists.txt is not the same length as wordListImages in NinjasUI");
        }

        // Step 2: Set the Size of the Dojo Word List ScrollView
        RectTransform content = dojoWordListsContent.GetComponent<RectTransform>();
        // Content height grows with the row count: 17 rows give 75 * 17 = 1275.
        content.offsetMax = new Vector2(content.offsetMax.x, rectSpacing * wordListData.Count);
        content.localPosition = new Vector2(0.0f, 0.0f);

        // Step 3: Loop through list (take out word list name, cost, keyword, and description),
        // Create an instance of a dojoWorldListButtonPrefab, and put that data in its scripting and display it
        for (int i = 0; i < wordListData.Count; i++) {
            // Each row needs at least four fields (name, cost, keyword, description), or the
            // indexing below throws.
            List<string> row = wordListData[i];
            GameObject wordList = Instantiate(dojoWordListButtonPrefab);
            wordList.transform.SetParent(dojoWordListsContent.transform, false);
            // Buttons stack downward 90 units apart from -40: the third row (i = 2) sits at y =
            // -220.
            wordList.transform.localPosition = new Vector3(183f, -40.0f - (i * spacing), 0.0f);
            wordList.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Assign Word List Button Stats
            WordListButton wlbtn = wordList.GetComponentInChildren(typeof(WordListButton)) as WordListButton;
            // Row i of the data, wordListButtons[i], WordListNames and WordListDescriptions stay
            // aligned only while this method runs once; a second call appends to all of them
            // again.
            wordListButtons.Add(wordList); // This is for easy access to the word list buttons. No need to search the Scroll View list anymore.
            wlbtn.AttachCoinsManager(coinsManager);
            wlbtn.AttachNinjasUI(ninjasUI);

            dialogueUI.WordListNames.Add(row[0]);
            wlbtn.Name = row[0];
            
            // intCost is a shared field; when parsing fails Cost keeps whatever value the button
            // already had.
            if (int.TryParse(row[1], out intCost))
                wlbtn.Cost = intCost;
            else
                Debug.Log("WordListsManager :: Cost for " + wlbtn.Name + " in NinjaWordLists is not an integer");

            wlbtn.Keyword = row[2];

            dialogueUI.WordListDescriptions.Add(row[3]);

            // Assign Word List Button Icon
            FindWordListIcon(wlbtn);

            // Check how processes the word list should be in the display
            UpdateButtonState(wlbtn);

            // Set the word list active last, so it updates automatically each time the dojo panel is opened
            wordList.SetActive(true);
        }
    } // end LoadAllWordLists--

    // Checks whether the item has been purchased in the IAP manager
    // for each item in the keywords list passed in.
    private bool CheckifPurchasedIAP(WordListButton btn)
    {
        bool retVal = false;

        // The free lists are skipped before the store is asked, so no IAP lookup is made for them.
        if ((btn.Keyword != wordListsKeywords[0]) && (btn.Keyword != wordListsKeywords[1]) && iapManager.IsItemPurchased(btn.Keyword)) {
                retVal = true;

        }
            
        return retVal;
    } 
    
    // Check whether items have been purchased by Coins for each item in the keywords list passed in.
    private bool CheckifPurchasedCoin(WordListButton btn)
    {
        bool retVal = false;

        // Matches on the exact keyword string stored when a list was bought with coins.
        if (coinsManager.CoinPurchaseIDs.Count > 0 )
        {
            if ((btn.Keyword != wordListsKeywords[0]) && (btn.Keyword != wordListsKeywords[1])) {
                for (int i = 0; i < coinsManager.CoinPurchaseIDs.Count; i++)
                {
                    if (coinsManager.CoinPurchaseIDs[i] == btn.Keyword)
                    {
                        retVal = true;
                        break;

                    }
                }
            }
            
        }
        
        return retVal;
    }

    /// <summary>
    /// Changes the background color of the WordListButton depending on whether or not the user purchased it.
    /// </summary>
    /// <param name="btn"></param>
    private void UpdateButtonState(WordListButton btn)
    {
        // Lists 0 and 1 always show as purchased. Once IsPurchased is set it stays in this
        // condition, so a button that reached Purchased never returns to Unpurchased through this
        // method.
        if ((btn.Keyword == wordListsKeywords[0]) || (btn.Keyword == wordListsKeywords[1]) || btn.IsPurchased || CheckifPurchasedIAP(btn) || CheckifPurchasedCoin(btn))
        {
            // Change state and color of word list button, if it's not already been purchased
            if (btn.wlButtonState != WordListButtonUIState.Purchased)
            {
                // When making buttons appear purple, need to change "IsPurchased" boolean
                // in order for they button to stay purple
                btn.IsPurchased = true;

                // Set cost to 0 if they already purchased it
                btn.Cost = 0;

                btn.PurchasedState();
            }

        }
        else
        {
            // Change state and color of word list button, if it's not already been set to unpurchased
            if (btn.wlButtonState != WordListButtonUIState.Unpurchased)
                btn.UnpurchasedState();
        }
        
        
       
    }

    public void RefreshButtonStates()
    {
        for (int i = 0; i < wordListButtons.Count; i++) {
            // Uses GetComponent on the root object, so the WordListButton must sit on the prefab
            // root for this lookup to find it.
            WordListButton btn = wordListButtons[i].GetComponent<WordListButton>();
            UpdateButtonState(btn);
        }
    }




    /// <summary>
    /// Finds the WordListImage based on whether or not the button keyword is included (this naming convention is used for sprites)
    /// </summary>
    /// <param name="d_btn"></param>
    private void FindWordListIcon(WordListButton d_btn)
    {
        // The sprite name must equal this prefix plus the keyword exactly; with no match the
        // button keeps its previous Icon.
        string iconKeyword = "MasterDojoAtlas_WordLists_" + d_btn.Keyword;

        for (int i = 0; i < ninjasUI.WordListImages.Count; i++) {
            if (ninjasUI.WordListImages[i].name == iconKeyword) {
                Sprite wlIcon = ninjasUI.WordListImages[i];
                d_btn.Icon = wlIcon;
                return;
            }
        }
    }


    public void UpdateTimesUsed(string keyword)
    {
        // A keyword not in wordListsKeywords changes no counter.
        if (keyword == wordListsKeywords[0]) General1_TimesUsed++;
        else if (keyword == wordListsKeywords[1]) PopCulture_TimesUsed++;
        else if (keyword == wordListsKeywords[2]) Sports_TimesUsed++;
        else if (keyword == wordListsKeywords[3]) FoodDrink_TimesUsed++;
        else if (keyword == wordListsKeywords[4]) WorldTour_TimesUsed++;
        else if (keyword == wordListsKeywords[5]) School_TimesUsed++;
        else if (keyword == wordListsKeywords[6]) Books_TimesUsed++;
        else if (keyword == wordListsKeywords[7]) Technology_TimesUsed++;
        else if (keyword == wordListsKeywords[8]) Science_TimesUsed++;
        else if (keyword == wordListsKeywords[9]) VideoGames_TimesUsed++;
        else if (keyword == wordListsKeywords[10]) TVShows_TimesUsed++;
        else if (keyword == wordListsKeywords[11]) Movies_TimesUsed++;
        else if (keyword == wordListsKeywords[12]) Music_TimesUsed++;
        else if (keyword == wordListsKeywords[13]) Cartoons_TimesUsed++;
        else if (keyword == wordListsKeywords[14]) ComicBooks_TimesUsed++;
        else if (keyword == wordListsKeywords[15]) Comedy_TimesUsed++;
        else if (keyword == wordListsKeywords[16]) SciFi_TimesUsed++;

    }


    public string FindMostUsedWordList()
    {
        // This string will match the equal(ly) highest TimesUsed variable to the corresponding Dojo WordList
        string chosenName = "";
        int highestUses = 0;

        WordListButton wordList;
        
        for (int i = 0; i < wordListButtons.Count; i++) {
            wordList = wordListButtons[i].GetComponent<WordListButton>();

            // According to TimesUsed variables, find which word list was used the most, and set that to favorite
            if ((wordList.Keyword == wordListsKeywords[0]) && (highestUses < General1_TimesUsed)) {
                highestUses = General1_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[1]) && (highestUses < PopCulture_TimesUsed)) {
                highestUses = PopCulture_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[2]) && (highestUses < Sports_TimesUsed)) {
                highestUses = Sports_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[3]) && (highestUses < FoodDrink_TimesUsed)) {
                highestUses = FoodDrink_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[4]) && (highestUses < WorldTour_TimesUsed)) {
                highestUses = WorldTour_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[5]) && (highestUses < School_TimesUsed)) {
                highestUses = School_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[6]) && (highestUses < Books_TimesUsed)) {
                highestUses = Books_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[7]) && (highestUses < Technology_TimesUsed)) {
                highestUses = Technology_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[8]) && (highestUses < Science_TimesUsed)) {
                highestUses = Science_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[9]) && (highestUses < VideoGames_TimesUsed)) {
                highestUses = VideoGames_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[10]) && (highestUses < TVShows_TimesUsed)) {
                highestUses = TVShows_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[11]) && (highestUses < Movies_TimesUsed)) {
                highestUses = Movies_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[12]) && (highestUses < Music_TimesUsed)) {
                highestUses = Music_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[13]) && (highestUses < Cartoons_TimesUsed)) {
                highestUses = Cartoons_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[14]) && (highestUses < ComicBooks_TimesUsed)) {
                highestUses = ComicBooks_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[15]) && (highestUses < Comedy_TimesUsed)) {
                highestUses = Comedy_TimesUsed;
                chosenName = wordList.Name;
            }
            else if ((wordList.Keyword == wordListsKeywords[16]) && (highestUses < SciFi_TimesUsed)) {
                highestUses = SciFi_TimesUsed;
                chosenName = wordList.Name;
            }
        }


        // With no list used yet, or none matched, the caller gets "None".
        if (chosenName == "")
            return "None";
        else
            return chosenName;
        
    }

    public Sprite FindMostUsedWordList_Icon()
    {
        // This string will match the equal(ly) highest TimesUsed variable to the corresponding Dojo WordList
        Sprite chosenIcon = null;
        int highestUses = 0;

        WordListButton wordList;

        for (int i = 0; i < wordListButtons.Count; i++) {
            wordList = wordListButtons[i].GetComponent<WordListButton>();

            // According to TimesUsed variables, find which word list was used the most, and return its Icon
            if ((wordList.Keyword == wordListsKeywords[0]) && (highestUses < General1_TimesUsed)) {
                highestUses = General1_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[1]) && (highestUses < PopCulture_TimesUsed)) {
                highestUses = PopCulture_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[2]) && (highestUses < Sports_TimesUsed)) {
                highestUses = Sports_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[3]) && (highestUses < FoodDrink_TimesUsed)) {
                highestUses = FoodDrink_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[4]) && (highestUses < WorldTour_TimesUsed)) {
                highestUses = WorldTour_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[5]) && (highestUses < School_TimesUsed)) {
                highestUses = School_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[6]) && (highestUses < Books_TimesUsed)) {
                highestUses = Books_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[7]) && (highestUses < Technology_TimesUsed)) {
                highestUses = Technology_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[8]) && (highestUses < Science_TimesUsed)) {
                highestUses = Science_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[9]) && (highestUses < VideoGames_TimesUsed)) {
                highestUses = VideoGames_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[10]) && (highestUses < TVShows_TimesUsed)) {
                highestUses = TVShows_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[11]) && (highestUses < Movies_TimesUsed)) {
                highestUses = Movies_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[12]) && (highestUses < Music_TimesUsed)) {
                highestUses = Music_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[13]) && (highestUses < Cartoons_TimesUsed)) {
                highestUses = Cartoons_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[14]) && (highestUses < ComicBooks_TimesUsed)) {
                highestUses = ComicBooks_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[15]) && (highestUses < Comedy_TimesUsed)) {
                highestUses = Comedy_TimesUsed;
                chosenIcon = wordList.Icon;
            }
            else if ((wordList.Keyword == wordListsKeywords[16]) && (highestUses < SciFi_TimesUsed)) {
                highestUses = SciFi_TimesUsed;
                chosenIcon = wordList.Icon;
            }
        }


        // With no list used yet, falls back to the first button's icon; this needs at least one
        // button loaded.
        if (chosenIcon == null) {
            WordListButton wordThing = wordListButtons[0].GetComponent<WordListButton>();
            highestUses = General1_TimesUsed;
            chosenIcon = wordThing.Icon;
            return chosenIcon;
        }
        else
            return chosenIcon;

    }



    /// <summary>
    /// Load the word lists to a new list (selectWordLists content) in the Select Word List panel
    /// </summary>
    public void LoadPurchasedWordLists()
    {
        // Counts purchased lists only, so select buttons stack without gaps: the third purchased
        // list goes to y = -60 - 2 * 90 = -240.
        int currIndex = 0;

        // Scan through all of the game's current word lists
        for (int i = 0; i < wordListButtons.Count; i++) {
            WordListButton currListButton = wordListButtons[i].GetComponent<WordListButton>();
            
            // Reset stats
            bool itemLoaded = false;
            GameObject duplicateListButton = null;
            SelectedWordListButton duplicatedListScript = null;

            if (currListButton.wlButtonState == WordListButtonUIState.Purchased) {
                
                // First check if we need to create a new selectable word list button
                // Then check for duplicates, to see whether or not we're adopting an existing button
                if (purchasedWordListButtons.Count > 0) {

                    for (int j = 0; j < purchasedWordListButtons.Count; j++) {
                        duplicatedListScript = purchasedWordListButtons[j].GetComponent<SelectedWordListButton>();

                        // If we find a purchased word list duplicate, move its position, and make sure not to add a new button
                        if (currListButton.Name == duplicatedListScript.Name) {
                            itemLoaded = true;
                            duplicateListButton = purchasedWordListButtons[j];

                            break;  // No need to keep checking after we find a duplicate
                        }
                         
                    }


                }

                // If we didn't find a duplicated word list in the purchased section, create one
                if (!itemLoaded) {
                    GameObject wordList = Instantiate(selectWordListButtonPrefab);
                    wordList.transform.SetParent(selectWordListsContent.transform);
                    wordList.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    wordList.transform.localPosition = new Vector3(190f, -60.0f - (currIndex * spacing), 0.0f);


                    SelectedWordListButton swl_btn = wordList.GetComponentInChildren(typeof(SelectedWordListButton)) as SelectedWordListButton;
                    swl_btn.Name = currListButton.Name;
                    swl_btn.Keyword = currListButton.Keyword;
                    swl_btn.Icon = currListButton.Icon;
                    wordList.SetActive(true);

                    purchasedWordListButtons.Add(wordList);

                    currIndex++;

                    Debug.Log("WordListsManager :: new word list " + swl_btn.Name + " was loaded into ninja game");
                }
                else
                {
                    duplicateListButton.transform.localPosition = new Vector3(190f, -60.0f - (currIndex * spacing), 0.0f);
                    currIndex++;

                    Debug.Log("WordListsManager :: word list " + duplicatedListScript.Name + " is already loaded into ninja game");
                }

                



            }
        }

        

    }

    /// <summary>
    /// Convert the number before the first underscore of the string input value to an integer.
    /// This helps later when we need to order the Selectable Word Lists Scroll View from 0_ to n_,
    /// sorting by index.
    /// </summary>
    /// <param name="keyword"></param>
    /// <returns></returns>
    private int GetWordListIndex(string keyword)
    {
        int integerToReturn = 0;

        // Takes the number before the first underscore: "10_wordlist_television" gives 10. A
        // prefix that is not a number gives 0, so it sorts alongside list 0.
        if (int.TryParse(keyword.Split('_')[0], out integerToReturn)) {
            return integerToReturn;
        }
        else
                return 0;
    }

    /// <summary>
    /// Return the comparison value between Gameobj1 and GameObj2, based off of their numbered keywords (e.g. 0_wordlist_general1 would come before 2_wordlist_sports)
    /// </summary>
    /// <param name="go1"></param>
    /// <param name="go2"></param>
    /// <returns></returns>
    private int SortByIndex(GameObject go1, GameObject go2)
    {
        int wordList_Go1, wordList_Go2;

        wordList_Go1 = GetWordListIndex(go1.GetComponent<SelectedWordListButton>().Keyword);
        wordList_Go2 = GetWordListIndex(go2.GetComponent<SelectedWordListButton>().Keyword);

        // Compares numbers rather than strings, so 10_ sorts after 9_ rather than after 1_.
        return wordList_Go1.CompareTo(wordList_Go2);
    }
} // end WordListsManager class--

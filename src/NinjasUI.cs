/* ===============================================
 * Main GUI script that stores references to all other 
 * game managers and contain all button press functions
 * for the game's UI elements: Main Menu, Ninja Game,
 * Tutorial Panel, Credits and The Dojo
 * 
 * -> General button function calls are organized at
 *    proper locations under common comment tags
 * 
 * ===============================================*/

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* ===============================================
 * Name of Class: NinjasUI
 * Class Description: Script ties to the main GUI
 *                    panels
 * ===============================================
 */
public class NinjasUI : MonoBehaviour
{
    /* =====
     * 1. Reference Game Loop 
     * ===== */
    [Header("Link to Other Scripts")]
    [SerializeField] private GameLoop gameLoop;
    [SerializeField] private Player player;
    [SerializeField] private Character character;
    /// <summary>
    /// Awake calls into this manager and four other linked managers, and Start reads content
    /// holders from the character and arena managers, so these Inspector links must be assigned
    /// before the scene starts or those calls throw.
    /// </summary>
    [SerializeField] private WordListsManager wordListsManager;
    [SerializeField] private ArenaSettingManager arenaSettingManager;
    [SerializeField] private CoinsManager coinsManager;
    [SerializeField] private CharacterManager characterManager;
    [SerializeField] private UpgradesManager upgradesManager;
    [SerializeField] private LevelManager levelManager;
    /// <summary>
    /// Navigation flags on this manager are checked and set by the leaderboard and credits buttons,
    /// and it is told to recheck missions after store purchases and navigation.
    /// </summary>
    [SerializeField] private MissionsManager missionsManager;
    [SerializeField] private NinjaStarManager ninjaStarManager;
    [SerializeField] private XpManager xpManager;
    [SerializeField] private ProfileTabs profileTabs;
    /// <summary>
    /// Shared by every Buy method: each one overwrites its type, item id, cost, availability flag
    /// and source button before showing PurchasePanel, so only one pending purchase is described at
    /// a time.
    /// </summary>
    [SerializeField] private PurchaseSelection purchaseSelection;
    /// <summary>
    /// SaveGameState is called after a first-time leaderboard or credits visit and after each
    /// confirmed coin or in-app purchase, but not from OpenRewardsScreen.
    /// </summary>
    [SerializeField] private SaveGameManager saveGameManager;
    [SerializeField] private OnScreenKeyboard onScreenKeyboard;
    /// <summary>
    /// Only the French setting picks the French quit prompt in giveUpButtonPressed; every other
    /// language gets the English text.
    /// </summary>
    [SerializeField] private SelectedLanguage selectedLanguage;
    [SerializeField] private NinjasGooglePlayManager googlePlayManager;

    [Header("Main Camera")]
    [SerializeField] private GameObject mainCamera;
    /// <summary>
    /// Filled in Start from mainCamera; the trigger names fired on it (MainGameIn, EndGameToGame,
    /// InDojo, OutDojo, EndGameIn, MainGameOutToMenu, EndGametoMenu) must match the Animator
    /// parameters exactly, including case.
    /// </summary>
    private Animator animCamera;

    [Header("Tutorial Dialogue")]
    [SerializeField]DialogueUI dialogueUI;

    [Header("Music and Sound")]
    [SerializeField] private AudioManager audioManager;
    [SerializeField] private MusicManager musicManager;
    public GameObject musicCrossToggle, sfxCrossToggle;
    /// <summary>
    /// GUICanvasAudioItem plays the panel sounds, UIBtnAudioItem the button click, and
    /// GameAudioItem the achievement, victory and defeat clips through PlayMusicClip.
    /// </summary>
    [SerializeField] AudioItem GUICanvasAudioItem, UIBtnAudioItem, GameAudioItem;

    /* =====
     * 2. Reference variables for GUI elements on tutorial panel
     * ===== */
    [Header("UI Elements: Tutorial Panel")]
    [SerializeField] private Text TitleText = null;
    /// <summary>
    /// Selects which parallel name and description lists tutorialDojoItemButtonPressed searches for
    /// an item's tutorial text.
    /// </summary>
    public enum DojoItemType { WordList, Character, Accessory, Arena, Upgrade, NinjaStar, Coin };
    /// <summary>
    /// Position in whichever tutorial list the Next button is stepping through; CycleThroughText
    /// advances and wraps it, tutorialButtonPressed jumps it to a profile tab's entry, and closing
    /// the tutorial resets it to 0.
    /// </summary>
    private int tutorialDescription_i;
    [SerializeField] private GameObject TutorialSidePanel = null;
    /// <summary>
    /// Drives the tutorial side panel through its SlideIn and SlideOut triggers; opening and
    /// closing are only animations, the panel object itself stays active.
    /// </summary>
    private Animator tsp_anim;
    [SerializeField] private Text TutorialDescriptionText = null;
    // tutorial next button
    [SerializeField] private GameObject TutorialNextButton = null;
    /// <summary>
    /// The Button component on TutorialNextButton, cached in Start; DisableNextBtn and
    /// EnableNextBtn always switch it together with its GameObject.
    /// </summary>
    private Button nextButton;
    /// <summary>
    /// Rebuilt each time the tutorial opens over the win screen: index 0 holds a random win line
    /// and index 1 a random share line, so Next flips between exactly two entries.
    /// </summary>
    private List<string> WinShareListNames = new List<string>();
    private List<string> WinShareListDescriptions = new List<string>();

    // current panel which is active
    bool profilePanel,
        selectPanel,
        winPanel,
        losePanel,
        introPanel;

    /* =====
     * 3. Reference variables for GUI elements on main menu panel
     * ===== */
    [Header("UI Elements: Main Menu")]
    [SerializeField] GameObject MainMenuPanel = null;
    /// <summary>
    /// Its logo animation is started once at the end of Start.
    /// </summary>
    [SerializeField] NinjasLogoAnims ninjasLogo = null;
    [SerializeField] Button 
        fightButton = null,
        dojoButton = null,
        leaderboardButton = null,
        creditsButton = null, 
        musicButton = null,
        audioButton = null,
        achievementButton = null,
        tutorialButton = null,
        languageButton = null;

    /* =====
     * 3. Reference variables for GUI elements on missions menu
     * ===== */
    [Header("UI Elements: Missions Menu")]
    [SerializeField] GameObject MissionsPanel = null;
    /// <summary>
    /// Opened and closed by missionListButton; every missions tab button hides it again after
    /// switching tabs.
    /// </summary>
    [SerializeField] GameObject missionSelectionPanel = null;
    [SerializeField] GameObject missionsCloseIcon = null;
    /// <summary>
    /// Missions panel Animator; its SlideIn and SlideOut triggers are fired only from
    /// missionsButtonPressed, paired with isopen.
    /// </summary>
    Animator mp_anim;
    /// <summary>
    /// True while the missions panel is slid in; missionsButtonPressed flips it and uses it to
    /// choose between the open and close paths, so it must stay in step with the last mp_anim
    /// trigger.
    /// </summary>
    bool isopen = false;
    /// <summary>
    /// Each missions tab shows exactly one of these four scroll views and hides the other three.
    /// </summary>
    [SerializeField] GameObject missionBattleScrollView = null;
    [SerializeField] GameObject missionBattleContent = null;
    [SerializeField] GameObject missionDojoScrollView = null;
    [SerializeField] GameObject missionDojoContent = null;
    [SerializeField] GameObject missionOtherScrollView = null;
    [SerializeField] GameObject missionOtherContent = null;
    [SerializeField] GameObject missionCompScrollView = null;
    [SerializeField] GameObject missionCompContent = null;
    /// <summary>
    /// Tab highlights mirror the visible scroll view; each tab button turns on only its own
    /// highlight.
    /// </summary>
    [SerializeField] GameObject missionTabOtherHighlight = null;
    [SerializeField] GameObject missionTabDojoHighlight = null;
    [SerializeField] GameObject missionTabBattleHighlight = null;
    [SerializeField] GameObject missionTabCompHighlight = null;

    /* =====
     * 4. Reference variables for GUI elements on dojo panel
     * ===== */
    [Header("UI Elements: The Dojo")]
    [SerializeField] GameObject DojoPanel = null;
    [SerializeField] GameObject DojoUIPanel = null;
    /// <summary>
    /// Dojo side panel Animator, slid in by dojoButtonPressed and slid out by
    /// MainMenuButtonPressed.
    /// </summary>
    Animator dup_anim;
    [SerializeField] GameObject DojoMainMenuPanel = null;
    [SerializeField] GameObject PurchasePanel = null;
    [SerializeField] GameObject RestoreButton = null;
    /// <summary>
    /// Title label of the dojo, rewritten by UpdateDojoTitle from whichever dojo sub-panel is
    /// active.
    /// </summary>
    [SerializeField] Text MenuText = null;

    // reference variables for GUI elements on dojo profile panel
    [Header("  Dojo Profile")]
    [SerializeField] GameObject DojoProfilePanel = null;
    /// <summary>
    /// The six profile tabs are kept mutually exclusive by the tab buttons; tutorialButtonPressed
    /// reads which one is active to pick profile tutorial entry 0 to 5.
    /// </summary>
    [SerializeField] GameObject LevelTab = null;
    [SerializeField] GameObject RankingTab = null;
    [SerializeField] GameObject BestsTab = null;
    [SerializeField] GameObject CurrencyTab = null;
    [SerializeField] GameObject WordsTab = null;
    [SerializeField] GameObject DojoTab = null;

    // reference variables for GUI elements on dojo word lists panel
    [Header("  Dojo Word Lists")]
    [SerializeField] GameObject DojoWordListsPanel = null;

    // reference variables for GUI elements on dojo get ninja stars panel
    [Header("  Dojo Get Ninja Stars")]
    [SerializeField] GameObject DojoGetNinjaStarsPanel = null;

    // reference variables for GUI elements in dojo top bar
    [Header("    Coin Text Labels")]
    [SerializeField] Text DojoCoinsText = null;
    /// <summary>
    /// Coin label shown during a round; UpdateCoinText writes it only when the dojo panel is
    /// inactive and the game panel is active.
    /// </summary>
    [SerializeField] Text GameCoinsText = null;
    [SerializeField] Text CoinsCollectedText = null;
    [Header("    XP Text Labels")]
    [SerializeField] Text DojoXpText = null;
    [Header("    Ninja Stars Text Labels")]
    [SerializeField] Text DojoStarsText = null;
    /// <summary>
    /// Written by UpdateStarsText with an "x" prefix, unlike the dojo stars label.
    /// </summary>
    [SerializeField] Text GameStarsText = null;

    // reference variables for GUI elements on character panel
    [Header("  Dojo Characters and Accessories")]
    [SerializeField] GameObject DojoCharacterPanel = null;
    [SerializeField] GameObject ResetCharacterButton = null;
    /// <summary>
    /// The character and accessory selectors below are both hidden when the character panel opens,
    /// and exactly one is shown once its select button is pressed.
    /// </summary>
    [SerializeField] Button DojoCharacterSelectButton = null;
    [SerializeField] GameObject DojoCharacterSelectHighlight = null;
    [SerializeField] Button DojoAccessorySelectButton = null;
    [SerializeField] GameObject DojoAccessorySelectHighlight = null;
    [SerializeField] GameObject DojoCharacterSelect = null;
    [SerializeField] GameObject DojoAccessorySelect = null;
    /// <summary>
    /// Moves the character model between its original, dojo and rotated positions as panels change.
    /// </summary>
    [SerializeField] CharacterMove characterMove = null;
    /// <summary>
    /// Set true on pointer down and false on pointer up of the rotate buttons, so they stay true
    /// only while a button is held.
    /// </summary>
    [HideInInspector] public bool turnPlayerLeft, turnPlayerRight;
    public Sprite LockedImage = null;
    public Sprite LockedMaleImage = null;
    public Sprite LockedFemaleImage = null;

    // reference variables for GUI elements on arena panel
    [Header("  Dojo Arenas")]
    [SerializeField] GameObject DojoArenaPanel = null;
    public Sprite ArenaLockedImage = null;

    // reference variables for GUI elements on upgrades panel
    [Header("  Dojo Upgrades")]
    [SerializeField] GameObject DojoUpgradesPanel = null;

    // reference variables for GUI elements on dojo button
    [Header("  Dojo Menu")]
    [SerializeField] GameObject DojoMenuButton = null;
    [SerializeField] GameObject DojoMainMenuButton = null;
    private Text DojoCoinsLabel = null;

    
    
    /* =====
     * 5. Reference variables for GUI elements on ninja game panel
     * ===== */
    [Header("UI Elements: Ninja Game")]
    [SerializeField] GameObject NinjaGamePanel = null;
    /// <summary>
    /// These four in-game buttons are made non-interactable while the word list is being chosen and
    /// while the give-up confirmation is open, and are re-enabled when a list is picked or the
    /// confirmation closes.
    /// </summary>
    [SerializeField] Button
        GiveUpButton = null,
        UseNinjaStarButton = null,
        SwitchNinjaButton = null,
        keyboardButton = null;
    [SerializeField] GameObject EndGamePanel = null;
    GameOverPanel gameoverPanel;
    /// <summary>
    /// End game panel Animator; SlideIn in EndGameScreen, SlideOut when leaving that screen for a
    /// new round or the main menu.
    /// </summary>
    Animator egp_anim;
    [SerializeField] GameObject SelectWordListPanel = null;
    [SerializeField] GameObject WinTitle = null;
    [SerializeField] GameObject LoseTitle = null;
    [SerializeField] GameObject rewardsPanel = null;
    /// <summary>
    /// RewardsPanel component fetched in Start; OpenRewardsScreen uses it to show the earned coins,
    /// stars and XP.
    /// </summary>
    RewardsPanel rewardsPanelScript;
    bool rewards;

    /* =====
     * 6.Reference variables for GUI elements for confirmation panel
     * ===== */
    [Header("UI Elements: Confirmation Panel")]
    [SerializeField] GameObject confirmationPanel = null;
    /// <summary>
    /// Animator of the give-up confirmation panel, slid in by giveUpButtonPressed and out by either
    /// answer.
    /// </summary>
    Animator cgup_anim;
    [SerializeField] Text confirmationText = null;
    /// <summary>
    /// Made interactable only while the confirmation panel is slid in, and disabled again by
    /// whichever answer is chosen.
    /// </summary>
    [SerializeField] Button confirmButton = null, refuteButton = null;

    /* =====
     * 6. Reference variables for GUI elements on credits panel
     * ===== */
    [Header("UI Elements: Credits")]
    [SerializeField] GameObject CreditsPanel = null;

    /* =====
     * 7. Reference variables for GUI elements on debug panel
     * ===== */
    [Header("Debug Elements")]
    [SerializeField] GameObject DebugLevelButton = null;
    [SerializeField] GameObject DebugCoinButton = null;
    [SerializeField] GameObject DebugXpButton = null;
    /// <summary>
    /// True from dojoButtonPressed until MainMenuButtonPressed runs, marking that the player is in
    /// the dojo.
    /// </summary>
    [HideInInspector] public bool inDojo = false;

    /* =====
     * 9. Booleans for content panel
     * ===== */
    private bool moveContentLeft, moveContentRight;
    /// <summary>
    /// Public access to the flags set by the content arrow pointer handlers; the setters let other
    /// code clear them too.
    /// </summary>
    public bool MoveContentLeft { get { return moveContentLeft; } set { moveContentLeft = value; } }
    public bool MoveContentRight { get { return moveContentRight; } set { moveContentRight = value; } }

    /// <summary>
    /// Cached in Start; each content pane method shifts one of these holders by the value it
    /// receives.
    /// </summary>
    private RectTransform charHolderRT, accHolderRT, arenaHolderRT, missionBattleHolderRT, missionDojoHolderRT,
        missionOtherHolderRT, missionCompHolderRT;
    /// <summary>
    /// Record which scrollable content is current; the dojo panel and missions tab buttons set
    /// them, and only the arena flag has a public setter.
    /// </summary>
    private bool charContentSelected, accContentSelected, arenaContentSelected, 
        missionBattleContentSelected, missionDojoContentSelected, missionOtherContentSelected, 
        missionCompContentSelected;
    public bool CharContentSelected { get { return charContentSelected; } }
    public bool AccContentSelected { get { return accContentSelected; } }
    public bool ArenaContentSelected { get { return arenaContentSelected; } set { arenaContentSelected = value; } }
    public bool MissionBattleContentSelected { get { return missionBattleContentSelected; } }
    public bool MissionDojoContentSelected { get { return missionDojoContentSelected; } }
    public bool MissionOtherContentSelected { get { return missionOtherContentSelected; } }
    public bool MissionCompContentSelected { get { return missionCompContentSelected; } }
    private bool roundGivenUp;
    /// <summary>
    /// Set true when a give-up is confirmed, just before the state changes to GameOverLose; nothing
    /// in this class sets it back to false.
    /// </summary>
    public bool RoundGivenUp { get { return roundGivenUp; } set { roundGivenUp = value; } }

    /* =====
     * 11. Sprite lists for images
     * ===== */
    public List<Sprite> MissionImages = new List<Sprite>();
    public List<Sprite> WordListImages = new List<Sprite>();
    public List<Sprite> CharacterImages = new List<Sprite>();
    public List<Sprite> AccessoryImages = new List<Sprite>();
    public List<Sprite> ArenaImages = new List<Sprite>();
    public List<Sprite> UpgradeImages = new List<Sprite>();
    /// <summary>
    /// PlayerPrefs key for the intro: a missing key or a stored 0 means the intro has not been
    /// shown, and fightButtonPressed stores 1 the first time.
    /// </summary>
    public static string playedKey = "firstTime";

    /// <summary>
    /// Loads every item list before any Start runs, since Unity calls Awake on all active objects
    /// first; Start here then reads content holders from the character and arena managers. Order:
    /// word lists, arenas, characters, accessories, upgrades, ninja stars.
    /// </summary>
    void Awake() {
        // load all word lists
        wordListsManager.LoadAllWordLists();
        // load all arena lists
        arenaSettingManager.LoadAllArenaLists();
        // load all character and accessory lists
        characterManager.LoadAllCharacterLists();
        characterManager.LoadAllAccessoryLists();
        // load all upgrade lists
        upgradesManager.LoadAllUpgradeLists();
        // load all ninja star lists
        ninjaStarManager.LoadAllNinjaStarLists();
    }


    // Start is called before the first frame update
    void Start() {

        // debug
        DebugLevelButton.SetActive(false);
        // Debug buttons are always hidden at launch, whatever their state in the scene.
        DebugCoinButton.SetActive(false);
        DebugXpButton.SetActive(false);

        // tutorial next button here
        nextButton = TutorialNextButton.GetComponent<Button>();

        // start at the beginning of tutorial text
        tutorialDescription_i = 0;
        // anim
        tsp_anim = TutorialSidePanel.GetComponent<Animator>();
        // Animators and components are cached here rather than in Awake; the button handlers fire
        // triggers on them, so they rely on Start having already run.
        egp_anim = EndGamePanel.GetComponent<Animator>();
        animCamera = mainCamera.GetComponent<Animator>();
        dup_anim = DojoUIPanel.GetComponent<Animator>();
        cgup_anim = confirmationPanel.GetComponent<Animator>();
        mp_anim = MissionsPanel.GetComponent<Animator>();
        // assign gameover script
        gameoverPanel = EndGamePanel.GetComponent<GameOverPanel>();


        // make the right panels active and show them based on game state
        MainMenuPanel.SetActive(true);
        DojoPanel.SetActive(false);
        // The missions panel stays active behind the menu; only its animator slides it in and out,
        // tracked by isopen.
        MissionsPanel.SetActive(true);
        missionSelectionPanel.SetActive(false);
        CreditsPanel.SetActive(false);
        NinjaGamePanel.SetActive(false);

        // Both dojo navigation buttons stay hidden until dojoButtonPressed shows the main menu
        // one.
        DojoMenuButton.SetActive(false);
        DojoMainMenuButton.SetActive(false);

        rewardsPanel.SetActive(false);
        // GetComponent still finds the component on the now inactive rewards panel, so the order
        // of these two lines does not matter.
        rewardsPanelScript = rewardsPanel.GetComponent<RewardsPanel>();

        // set content holder rect transforms
        charHolderRT = characterManager.characterListContent.GetComponent<RectTransform>();
        // Character and accessory holders come from characterManager, the arena holder from
        // arenaSettingManager, and the mission holders from this script's own content fields.
        accHolderRT = characterManager.accessoryListContent.GetComponent<RectTransform>();
        arenaHolderRT = arenaSettingManager.arenaListsContent.GetComponent<RectTransform>();
        missionBattleHolderRT = missionBattleContent.GetComponent<RectTransform>();
        missionDojoHolderRT = missionDojoContent.GetComponent<RectTransform>();
        missionOtherHolderRT = missionOtherContent.GetComponent<RectTransform>();
        missionCompHolderRT = missionCompContent.GetComponent<RectTransform>();


        // logo animation
        ninjasLogo.PlayLogoAnim();

        Debug.Log("Player coins are: " + coinsManager.PlayerCoins + " and Player xp is: " + xpManager.PlayerXPs);
    }

    /* =====
    * Fight button pressed
    * ===== */
    public void fightButtonPressed() {
        Debug.Log("NinjasUI:: Fight Button Pressed! ...");
        // GetInt returns 0 when the key is missing, so only the very first fight press shows the
        // intro; the key is set before the intro opens, so later presses skip it.
        if (PlayerPrefs.GetInt(playedKey, 0) == 0)
        {
            PlayerPrefs.SetInt(playedKey, 1);
            showIntroTutorial();
        }

        Debug.Log("NinjasUI:: Loading purchased word lists! ...");
        // Purchased word lists are reloaded on each fight press so lists bought in the dojo since
        // the last round appear in the selection.
        wordListsManager.LoadPurchasedWordLists();

        // Two entry paths: from the main menu the game panel opens with its in-game buttons
        // disabled until a word list is chosen; from the end screen the result panel slides out
        // and the camera returns to the game.
        if (MainMenuPanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Playing Round from main menu");
            NinjaGamePanel.SetActive(true);
            MainMenuPanel.SetActive(false);
            MissionsPanel.SetActive(false);
            GiveUpButton.interactable = false;
            UseNinjaStarButton.interactable = false;
            SwitchNinjaButton.interactable = false;
            keyboardButton.interactable = false;
            animCamera.SetTrigger("MainGameIn");
            OpenPanelSoundButton();
        }
        else if (NinjaGamePanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Next Round from end screen");
            egp_anim.SetTrigger("SlideOut");
            animCamera.SetTrigger("EndGameToGame");
            ClosePanelSoundButton();
        }
        // Labels are refreshed after the panels switch because UpdateCoinText and UpdateStarsText
        // write only to whichever of the dojo or game panel is active; here that is the game
        // panel.
        UpdateCoinText();
        UpdateStarsText();
        // Shown on both paths, so every round begins with a word list choice;
        // gameWordListSelectedButtonPressed hides it again.
        SelectWordListPanel.SetActive(true);
    }

    /// <summary>
    /// Shows intro entry 0 and sets introPanel so Next cycles the intro lists;
    /// tutorialDescription_i is left as is and is 0 after Start and after every tutorial close.
    /// </summary>
    public void showIntroTutorial() {
        introPanel = true;
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        EnableNextBtn();
        TutorialDescriptionText.text = dialogueUI.introDescriptions[0];
        TitleText.text = dialogueUI.introNames[0];
        Debug.Log("NinjasUI :: Intro Text Panel is active. Showing tutorial text.");
    }

    // getter function for NinjaPanel
    public bool NinjaPanelActive() {
        // Lets other scripts ask whether a round or its screens are showing.
        return NinjaGamePanel.activeInHierarchy;
    }

    /* =====
     * Word List Selected button pressed
     * ===== */
    public void gameWordListSelectedButtonPressed() {
        // Starts the round: switches to the game music loop, hides the word list choice, moves the
        // game loop into its GameLoop state and unlocks the four in-game buttons disabled in
        // fightButtonPressed.
        GenericSoundButton();
        musicManager.UpdateMusic(musicManager.GameMusicLoop);
        Debug.Log("NinjasUI:: Word List Selected!");
        SelectWordListPanel.SetActive(false);
        gameLoop.changeGameState(GameLoop.eGameState.GameLoop);
        GiveUpButton.interactable = true;
        UseNinjaStarButton.interactable = true;
        SwitchNinjaButton.interactable = true;
        keyboardButton.interactable = true;
    }

    /* =====
     * The Dojo menu button pressed
     * ========================= */
    public void DojoMenuButtonSwitch() {
        // These two methods keep exactly one dojo navigation button visible: DojoMenuButton inside
        // a sub-panel, DojoMainMenuButton on the dojo's main menu.
        DojoMainMenuButton.SetActive(false);
        DojoMenuButton.SetActive(true);
    }

    public void DojoMainMenuButtonSwitch() {
        DojoMainMenuButton.SetActive(true);
        DojoMenuButton.SetActive(false);
    }

    /// <summary>
    /// Each dojo sub-panel is reset to inactive so the dojo always opens on its own main menu,
    /// whatever was open when it was last left.
    /// </summary>
    public void dojoButtonPressed() {
        Debug.Log("NinjasUI:: The Dojo Button Button Pressed!");
        MainMenuPanel.SetActive(false);
        DojoPanel.SetActive(true);
        DojoMainMenuPanel.SetActive(true);
        DojoProfilePanel.SetActive(false);
        DojoWordListsPanel.SetActive(false);
        DojoGetNinjaStarsPanel.SetActive(false);
        DojoCharacterPanel.SetActive(false);
        DojoArenaPanel.SetActive(false);
        DojoUpgradesPanel.SetActive(false);
        MissionsPanel.SetActive(false);
        // animation for sliding out side panel
        dup_anim.SetTrigger("SlideIn");
        animCamera.SetTrigger("InDojo");
        OpenPanelSoundButton();
        // activate the return button for back to menu
        DojoMainMenuButton.SetActive(true);
        DojoMenuButton.SetActive(false);

        // disable purchase restore function
        RestoreButtonEnable(false);

        // update dojo coins and stars text
        UpdateCoinText();
        UpdateXpText();
        UpdateStarsText();

        // so we know we are in dojo character panel
        inDojo = true;
        // Puts the character model at its dojo position for viewing.
        characterMove.UpdatePositionDojo();
    }

    /* =====
     * Leader board, Credits and Achievment buttons pressed
     * ========================= */
    public void leaderboardButtonPressed() {
        // The first leaderboard visit sets the navigation flag to 1, rechecks navigation missions
        // and saves; later visits skip this and only open the leaderboard.
        if (missionsManager.LeaderboardNav == 0) {
            Debug.Log("NinjasUI:: Leaderboard achievement updated!");
            missionsManager.LeaderboardNav = 1;
            missionsManager.CheckMissionCompletion(MissionsManager.CheckType.Navigation);
            saveGameManager.SaveGameState();
        }
        // The Google Play leaderboard is requested on every press, whether or not the mission step
        // ran.
        googlePlayManager.GPLeaderboardButton();
        Debug.Log("NinjasUI:: Leaderboard Button Pressed!");
    }

    /// <summary>
    /// Opens Google Play achievements directly, with no mission bookkeeping.
    /// </summary>
    public void achievementButtonPressed() {
        googlePlayManager.ShowAchievements();
        Debug.Log("NinjasUI:: Achievement Button Pressed!");
    }

    public void creditsButtonPressed() {
        Debug.Log("NinjasUI:: Credits Button Pressed!");
        // Same first-visit pattern as the leaderboard: flag set to 1, navigation missions
        // rechecked, game saved, once only.
        if (missionsManager.CreditsNav == 0) {
            Debug.Log("NinjasUI:: Credits achievement updated!");
            missionsManager.CreditsNav = 1;
            missionsManager.CheckMissionCompletion(MissionsManager.CheckType.Navigation);
            saveGameManager.SaveGameState();
        }

        MainMenuPanel.SetActive(false);
        CreditsPanel.SetActive(true);
        MissionsPanel.SetActive(false);
    }

    // Helper method to disable or enable the menu buttons during panel
    // selection and deselection
    private void MenuButtonsState(bool interactable) {
        // Applies one interactable value to all nine main menu buttons; the missions panel uses it
        // to lock the menu while it is open.
        fightButton.interactable = interactable;
        dojoButton.interactable = interactable;
        leaderboardButton.interactable = interactable;
        creditsButton.interactable = interactable;
        audioButton.interactable = interactable;
        musicButton.interactable = interactable;
        achievementButton.interactable = interactable;
        tutorialButton.interactable = interactable;
        languageButton.interactable = interactable;
    }

    public void missionsButtonPressed() {
        Debug.Log("NinjasUI:: missions menu button pressed!");
        // Toggles on isopen. Closing clears the loaded missions, unlocks the menu and clears every
        // mission tab flag; opening locks the menu, reloads missions and always starts on the
        // battle tab.
        if (isopen) {
            isopen = false;
            mp_anim.SetTrigger("SlideOut");
            missionsCloseIcon.SetActive(false);
            ClosePanelSoundButton();
            MenuButtonsState(true);
            // Paired with LoadAllMissions on open, so the mission lists are built fresh each time
            // the panel opens.
            missionsManager.ClearAllMissions();
            missionBattleContentSelected = false;
            missionDojoContentSelected = false;
            missionOtherContentSelected = false;
            missionCompContentSelected = false;
        }
        else {
            isopen = true;
            mp_anim.SetTrigger("SlideIn");
            missionsCloseIcon.SetActive(true);
            OpenPanelSoundButton();
            MenuButtonsState(false);
            missionBattleScrollView.SetActive(true);
            missionDojoScrollView.SetActive(false);
            missionOtherScrollView.SetActive(false);
            missionCompScrollView.SetActive(false);
            missionTabBattleHighlight.SetActive(true);
            missionTabOtherHighlight.SetActive(false);
            missionTabDojoHighlight.SetActive(false);
            missionTabCompHighlight.SetActive(false);
            missionsManager.LoadAllMissions();
            missionBattleContentSelected = true;
            missionDojoContentSelected = false;
            missionOtherContentSelected = false;
            missionCompContentSelected = false;
        }
    }

    /* =====
     * Missions button list
     * ========================= */
    public void missionListButton() {
        Debug.Log("NinjasUI:: mission list button pressed!");
        // Toggles the tab picker; picking any tab also closes it.
        if (missionSelectionPanel.activeInHierarchy) {
            missionSelectionPanel.SetActive(false);
        } else
            missionSelectionPanel.SetActive(true);
    }

    /// <summary>
    /// Shows the battle missions, highlights its tab, marks battle as the selected content and
    /// closes the tab picker; the other three tab methods follow the same pattern for their own
    /// view.
    /// </summary>
    public void ShowScrollViewBattleButton() {
        Debug.Log("NinjasUI:: missions scrollview battle button pressed!");
        missionBattleScrollView.SetActive(true);
        missionDojoScrollView.SetActive(false);
        missionOtherScrollView.SetActive(false);
        missionCompScrollView.SetActive(false);

        missionTabBattleHighlight.SetActive(true);
        missionTabOtherHighlight.SetActive(false);
        missionTabDojoHighlight.SetActive(false);
        missionTabCompHighlight.SetActive(false);
        missionSelectionPanel.SetActive(false);
        missionBattleContentSelected = true;
        missionDojoContentSelected = false;
        missionOtherContentSelected = false;
        missionCompContentSelected = false;
    }

    /// <summary>
    /// Other missions tab: same steps as the battle tab but for the other view, highlight and flag.
    /// </summary>
    public void ShowScrollViewOtherButton() {
        Debug.Log("NinjasUI:: missions scrollview other button pressed!");
        missionBattleScrollView.SetActive(false);
        missionDojoScrollView.SetActive(false);
        missionOtherScrollView.SetActive(true);
        missionCompScrollView.SetActive(false);

        missionTabBattleHighlight.SetActive(false);
        missionTabOtherHighlight.SetActive(true);
        missionTabDojoHighlight.SetActive(false);
        missionTabCompHighlight.SetActive(false);
        missionBattleContentSelected = false;
        missionDojoContentSelected = false;
        missionOtherContentSelected = true;
        missionCompContentSelected = false;
        missionSelectionPanel.SetActive(false);
    }

    /// <summary>
    /// Dojo missions tab: shows only the dojo missions view and marks it as selected.
    /// </summary>
    public void ShowScrollViewDojoButton() {
        Debug.Log("NinjasUI:: missions scrollview dojo button pressed!");
        missionBattleScrollView.SetActive(false);
        missionDojoScrollView.SetActive(true);
        missionOtherScrollView.SetActive(false);
        missionCompScrollView.SetActive(false);

        missionTabBattleHighlight.SetActive(false);
        missionTabOtherHighlight.SetActive(false);
        missionTabDojoHighlight.SetActive(true);
        missionTabCompHighlight.SetActive(false);
        missionBattleContentSelected = false;
        missionDojoContentSelected = true;
        missionOtherContentSelected = false;
        missionCompContentSelected = false;
        missionSelectionPanel.SetActive(false);
    }

    /// <summary>
    /// Completed missions tab: shows only the completed view and marks it as selected.
    /// </summary>
    public void ShowScrollViewCompletedButton() {
        Debug.Log("NinjasUI:: missions scrollview completed button pressed!");
        missionBattleScrollView.SetActive(false);
        missionDojoScrollView.SetActive(false);
        missionOtherScrollView.SetActive(false);
        missionCompScrollView.SetActive(true);

        missionTabBattleHighlight.SetActive(false);
        missionTabOtherHighlight.SetActive(false);
        missionTabDojoHighlight.SetActive(false);
        missionTabCompHighlight.SetActive(true);
        missionBattleContentSelected = false;
        missionDojoContentSelected = false;
        missionOtherContentSelected = false;
        missionCompContentSelected = true;
        missionSelectionPanel.SetActive(false);
    }


    /* =====
     * Tutorial Dojo button pressed:
     * ========================= */
    public void tutorialDojoItemButtonPressed(DojoItemType dojoItemType, string name) {
        // Slides the tutorial in with Next hidden, since an item has a single entry, then searches
        // the list pair for the item's type by exact name. The first match fills title and text
        // from the same index of the parallel lists; if no name matches, the panel opens with
        // whatever text it last held.
        Debug.Log("NinjasUI:: WordList Tutorial Button Pressed!");
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        DisableNextBtn();

        // Each branch below does the same lookup on a different name and description list pair;
        // names and descriptions must stay index-aligned in DialogueUI.
        if (dojoItemType == DojoItemType.WordList) {
            for (int i = 0; i < dialogueUI.WordListNames.Count; i++) {
                if (dialogueUI.WordListNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.WordListDescriptions[i];
                    TitleText.text = dialogueUI.WordListNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.WordListNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.Character) {
            for (int i = 0; i < dialogueUI.CharacterNames.Count; i++) {
                if (dialogueUI.CharacterNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.CharacterDescriptions[i];
                    TitleText.text = dialogueUI.CharacterNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.CharacterNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.Accessory) {
            for (int i = 0; i < dialogueUI.AccessoryNames.Count; i++) {
                if (dialogueUI.AccessoryNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.AccessoryDescriptions[i];
                    TitleText.text = dialogueUI.AccessoryNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.AccessoryNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.Arena) {
            for (int i = 0; i < dialogueUI.ArenaNames.Count; i++) {
                if (dialogueUI.ArenaNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.ArenaDescriptions[i];
                    TitleText.text = dialogueUI.ArenaNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.ArenaNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.Upgrade) {
            for (int i = 0; i < dialogueUI.UpgradesNames.Count; i++) {
                if (dialogueUI.UpgradesNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.UpgradesDescriptions[i];
                    TitleText.text = dialogueUI.UpgradesNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.UpgradesNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.NinjaStar) {
            for (int i = 0; i < dialogueUI.NinjaStarPackNames.Count; i++) {
                if (dialogueUI.NinjaStarPackNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.NinjaStarPackDescriptions[i];
                    TitleText.text = dialogueUI.NinjaStarPackNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.NinjaStarPackNames[i] + " is being displayed.");
                    break;
                }
            }
        }
        else if (dojoItemType == DojoItemType.Coin) {
            for (int i = 0; i < dialogueUI.CoinPackNames.Count; i++) {
                if (dialogueUI.CoinPackNames[i] == name) {
                    TutorialDescriptionText.text = dialogueUI.CoinPackDescriptions[i];
                    TitleText.text = dialogueUI.CoinPackNames[i];
                    Debug.Log("NinjasUI :: Dojo tutorial item of name " + dialogueUI.CoinPackNames[i] + " is being displayed.");
                    break;
                }
            }
        }
    }

    // disable the next button for tutorial panel if accessing the tutorial panel in some special cases
    private void DisableNextBtn() {
        // Disables both the Button component and its GameObject, for tutorials with a single
        // entry.
        nextButton.enabled = false;
        TutorialNextButton.SetActive(false);
    }

    // enable the next button again after...
    private void EnableNextBtn() {
        // Reverses DisableNextBtn for tutorials with more than one entry.
        TutorialNextButton.SetActive(true);
        nextButton.enabled = true;
    }

    /* =====
     * Tutorial button pressed:
     * ========================= */
    public void tutorialButtonPressed() {
        // Context is chosen in a fixed order, first match wins: word list selection, dojo profile,
        // upgrades, ninja star shop, win screen, lose screen, then the general tutorial. Win and
        // lose also require the game panel to be active, since their titles may remain active
        // after leaving it.
        Debug.Log("NinjasUI:: Tutorial Button Pressed!");
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        if (SelectWordListPanel.activeInHierarchy) {
            // tutorial next button here
            EnableNextBtn();
            // Sets the flag that makes Next cycle the word list selection entries.
            selectPanel = true;
            TutorialDescriptionText.text = dialogueUI.selectWordListDescriptions[0];
            TitleText.text = dialogueUI.selectWordListNames[0];
            Debug.Log("NinjasUI :: Select Word List Panel is active, select word list names and descriptions are active");
        }
        else if (DojoProfilePanel.activeInHierarchy) {
            // tutorial next button here
            EnableNextBtn();
            profilePanel = true;
            // Each profile tab maps to its own entry: Level 0, Ranking 1, Bests 2, Currency 3,
            // Words 4, Dojo 5. Setting tutorialDescription_i to that index lets Next continue from
            // the shown entry.
            if (LevelTab.activeInHierarchy) {
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[0];
                TitleText.text = dialogueUI.profileNames[0];
                Debug.Log("NinjasUI :: Dojo Profile Level Panel is active, profile names and descriptions are active");
            }
            else if (RankingTab.activeInHierarchy) {
                tutorialDescription_i = 1;
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[1];
                TitleText.text = dialogueUI.profileNames[1];
                Debug.Log("NinjasUI :: Dojo Profile Ranking Panel is active, profile names and descriptions are active");
            }
            else if (BestsTab.activeInHierarchy) {
                tutorialDescription_i = 2;
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[2];
                TitleText.text = dialogueUI.profileNames[2];
                Debug.Log("NinjasUI :: Dojo Profile Bests Panel is active, profile names and descriptions are active");
            }
            else if (CurrencyTab.activeInHierarchy) {
                tutorialDescription_i = 3;
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[3];
                TitleText.text = dialogueUI.profileNames[3];
                Debug.Log("NinjasUI :: Dojo Profile Currency Panel is active, profile names and descriptions are active");
            }
            else if (WordsTab.activeInHierarchy) {
                tutorialDescription_i = 4;
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[4];
                TitleText.text = dialogueUI.profileNames[4];
                Debug.Log("NinjasUI :: Dojo Profile Words Panel is active, profile names and descriptions are active");
            }
            else if (DojoTab.activeInHierarchy) {
                tutorialDescription_i = 5;
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[5];
                TitleText.text = dialogueUI.profileNames[5];
                Debug.Log("NinjasUI :: Dojo Profile Words Panel is active, profile names and descriptions are active");
            }
            else {
                TutorialDescriptionText.text = dialogueUI.profileDescriptions[0];
                TitleText.text = dialogueUI.profileNames[0];
                Debug.Log("NinjasUI :: Dojo Profile Panel is active, profile names and descriptions are active");
            }
        }
        else if (DojoUpgradesPanel.activeInHierarchy) {
            // tutorial next button here
            DisableNextBtn();
            // Upgrades and ninja star shop show one fixed general tutorial entry, 11 and 6, and
            // set no flag, so Next is hidden.
            TutorialDescriptionText.text = dialogueUI.tutorialDescriptions[11];
            TitleText.text = dialogueUI.tutorialNames[11];
            Debug.Log("NinjasUI :: Dojo Upgrades Panel is active. Showing tutorial text.");
        }
        else if (DojoGetNinjaStarsPanel.activeInHierarchy) {
            // tutorial next button here
            DisableNextBtn();
            TutorialDescriptionText.text = dialogueUI.tutorialDescriptions[6];
            TitleText.text = dialogueUI.tutorialNames[6];
            Debug.Log("NinjasUI :: Dojo Ninja Star Panel is active. Showing tutorial text.");
        }
        else if (WinTitle.activeInHierarchy && NinjaGamePanel.activeInHierarchy) {
            // tutorial next button here
            EnableNextBtn();
            winPanel = true;
            Debug.Log("NinjasUI :: Win Panel is active, win/share names and descriptions are active");
            WinShareListNames.Clear();
            WinShareListDescriptions.Clear();
            // Random.Range with ints excludes its upper bound, so the index lies from 0 to
            // Count-1; the win and share name lists must be at least as long as their description
            // lists and not empty.
            int random = Random.Range(0, dialogueUI.winDescriptions.Count);
            WinShareListNames.Add(dialogueUI.winNames[random]);
            WinShareListDescriptions.Add(dialogueUI.winDescriptions[random]);
            random = Random.Range(0, dialogueUI.shareNames.Count);
            WinShareListNames.Add(dialogueUI.shareNames[random]);
            WinShareListDescriptions.Add(dialogueUI.shareDescriptions[random]);
            // Entry 0 of the two-item list, the win line, is shown first; Next then shows the
            // share line.
            TutorialDescriptionText.text = WinShareListDescriptions[0];
            TitleText.text = WinShareListNames[0];
        }
        else if (LoseTitle.activeInHierarchy && NinjaGamePanel.activeInHierarchy) {
            // tutorial next button here
            DisableNextBtn();
            losePanel = true;
            Debug.Log("NinjasUI :: Lose Panel is active, lose names and descriptions are active");
            // Lose text is a single random entry with Next hidden, so losePanel is never used for
            // cycling.
            int random = Random.Range(0, dialogueUI.loseNames.Count);
            TutorialDescriptionText.text = dialogueUI.loseDescriptions[random];
            TitleText.text = dialogueUI.loseNames[random];
        }
        else {
            //turn the next button back on
            EnableNextBtn();
            Debug.Log("NinjasUI :: Tutorial Panel is active, tutorial names and descriptions are active");
            // Fallback general tutorial starting at entry 0, with Next cycling tutorialNames and
            // tutorialDescriptions.
            TutorialDescriptionText.text = dialogueUI.tutorialDescriptions[0];
            TitleText.text = dialogueUI.tutorialNames[0];
        }
    }

    // when next button pressed, this is ran to cycle through the text
    public void tutorialNextButtonPressed() {
        // Picks the list to cycle from the context flags in fixed order: select, profile, intro,
        // win, else the general tutorial. Only one flag is set per opening, and closing clears
        // them all.
        Debug.Log("NinjasUI:: Tutorial Next Button Pressed!");
        if (selectPanel) {
            CycleThroughText(dialogueUI.selectWordListDescriptions, dialogueUI.selectWordListNames);
        }
        else if (profilePanel) {
            CycleThroughText(dialogueUI.profileDescriptions, dialogueUI.profileNames);
        }
        else if (introPanel)
        {
            CycleThroughText(dialogueUI.introDescriptions, dialogueUI.introNames);
        }
        else if (winPanel) {
            CycleThroughText(WinShareListDescriptions, WinShareListNames);
        }
        else {
            CycleThroughText(dialogueUI.tutorialDescriptions, dialogueUI.tutorialNames);
        }
    }

    // the code behind the next button to cycle through the lists
    void CycleThroughText(List<string> DescriptionList, List<string> NameList) {

        // The wrap point comes from the name list, so the description list must be at least as
        // long. With 3 names, max is 2 and the index goes 0, 1, 2, 0. The index must not exceed
        // max when this runs; resetting it on close keeps that true.
        int max = NameList.Count - 1;

        if (tutorialDescription_i == max) {
            // go back to the beginning
            tutorialDescription_i = 0;
            TutorialDescriptionText.text = DescriptionList[tutorialDescription_i];
            TitleText.text = NameList[tutorialDescription_i];
        }
        else {
            tutorialDescription_i += 1;
            TutorialDescriptionText.text = DescriptionList[tutorialDescription_i];
            TitleText.text = NameList[tutorialDescription_i];
        }
    }

    // when user clicks the 'x' on the tutorial panel to close the tutorial
    public void tutorialCloseButtonPressed() {
        // Slides the panel out and clears every context flag and the index so the next opening
        // starts from a clean state.
        Debug.Log("NinjasUI:: Tutorial Close Button Pressed!");
        tsp_anim.SetTrigger("SlideOut");
        ClosePanelSoundButton();
        selectPanel = false;
        profilePanel = false;
        winPanel = false;
        losePanel = false;
        introPanel = false;
        tutorialDescription_i = 0;
    }

    /* =====
     * Give up button pressed:
     * ========================= */
    public void giveUpButtonPressed() {
        // The pause happens only if the loop is in its GameLoop state; the keyboard and in-game
        // buttons are locked until the player answers the prompt.
        Debug.Log("NinjasUI:: Give up Button Pressed!");
        UpdateGamePaused();
        onScreenKeyboard.DisableKeyboard();
        GiveUpButton.interactable = false;
        UseNinjaStarButton.interactable = false;
        SwitchNinjaButton.interactable = false;
        keyboardButton.interactable = false;

        // The prompt text is set here rather than taken from DialogueUI, with French chosen only
        // for the French setting.
        if (selectedLanguage.GameLanguage == SelectedLanguage.Language.French) {
            confirmationText.text = "Êtes-vous sûr de vouloir quitter?";
        } else {
            confirmationText.text = "Are you sure you want to quit?";
        }
        cgup_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        confirmButton.interactable = true;
        refuteButton.interactable = true;
    }

    // both cases for what happens when player confirms they want to give up
    public void confirmGiveUpButtonPressed() {

        // The game is resumed before it is sent to GameOverLose, undoing the pause from
        // giveUpButtonPressed; ContinueGame is called directly, without the state check in
        // UpdateGameContinue.
        gameLoop.ContinueGame();

        onScreenKeyboard.EnableKeyboard();
        confirmButton.interactable = false;
        refuteButton.interactable = false;
        GiveUpButton.interactable = true;
        UseNinjaStarButton.interactable = true;
        SwitchNinjaButton.interactable = true;
        keyboardButton.interactable = true;
        cgup_anim.SetTrigger("SlideOut");
        ClosePanelSoundButton();

        // Set before the state change so code reacting to GameOverLose can tell a give-up from a
        // lost round.
        RoundGivenUp = true;
        // send to game over
        gameLoop.changeGameState(GameLoop.eGameState.GameOverLose);
    }

    /// <summary>
    /// Declining restores the keyboard and buttons, closes the prompt and resumes the paused round.
    /// </summary>
    public void refuteGiveUpButtonPressed() {
        cgup_anim.SetTrigger("SlideOut");
        ClosePanelSoundButton();
        onScreenKeyboard.EnableKeyboard();
        confirmButton.interactable = false;
        refuteButton.interactable = false;
        GiveUpButton.interactable = true;
        UseNinjaStarButton.interactable = true;
        SwitchNinjaButton.interactable = true;
        keyboardButton.interactable = true;

        gameLoop.ContinueGame();
    }

    /* =====
     * Trap ninja with Ninja Star pressed:
     * ========================= */
    public void useNinjaStarButtonPressed() {
        // A star is spent only when the player has at least one and the game loop reports a ninja
        // that can be trapped; the star is taken before TrapNinja, and the label refreshed after.
        // In all other cases nothing changes except a log line.
        Debug.Log("NinjasUI:: Use Ninja Star Button Pressed!");
        if (ninjaStarManager.PlayerNinjaStars >= 1) {
            if (gameLoop.NinjaCanBeTrapped()) {
                // remove ninja stars
                ninjaStarManager.UseNinjaStar();
                // trap ninja
                gameLoop.TrapNinja();
                UpdateStarsText();
            } else {
                Debug.Log("NinjasUI:: No ninja is available to be trapped!");
            }
        } else {
            Debug.Log("NinjasUI:: Insufficient Ninja Stars to trap a ninja!");
        }
    }

    /* =====
     * Game Loop General Functions
     * ========================= */
    public void UpdateGameContinue() {
        // continue
        if (gameLoop.getCurrGameState == GameLoop.eGameState.GameLoop) {
            // Resumes only when the loop is in its GameLoop state, so calls during menus or end
            // screens do nothing.
            gameLoop.ContinueGame();
        }
    }

    /// <summary>
    /// Pauses only in the GameLoop state; the give-up flow relies on this.
    /// </summary>
    public void UpdateGamePaused() {
        // pause
        if (gameLoop.getCurrGameState == GameLoop.eGameState.GameLoop) {
            gameLoop.PauseGame();
        }
    }

    /// <summary>
    /// Thin alias for EndGameScreen, used by RewardstoEndGameScreen.
    /// </summary>
    public void EndScreen() {
        EndGameScreen();
    }

    /* =====
    *  Rewards screen (shows after successful end of round)
    * ========================= */
    public void OpenRewardsScreen(float accuracy, int ninjasDefeat) {
        // Rewards come from levelManager: coins and XP from accuracy, stars from ninjas defeated.
        // The panel text is updated first, then the amounts are credited; nothing is saved and no
        // currency label is refreshed here.
        GameAudioItem.PlayMusicClip(audioManager.achievementSoundClip);

        // determine rewards/points given the round
        int coinRewards = levelManager.DetermineCoinReward(accuracy);
        int xpRewards = levelManager.DetermineXpReward(accuracy);
        int starRewards = levelManager.DetermineStarsReward(ninjasDefeat);

        // update the text and give the given rewards
        rewardsPanelScript.UpdateRewardsText(coinRewards, starRewards, xpRewards);

        coinsManager.AddPlayerCoins(coinRewards);
        xpManager.AddPickupXp(xpRewards);
        ninjaStarManager.AddNinjaStars(starRewards);

        // show the panel
        rewardsPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the rewards panel and then shows the end screen, the usual step after a won round's
    /// rewards.
    /// </summary>
    public void RewardstoEndGameScreen() {
        rewardsPanel.SetActive(false);
        EndScreen();
    }

    public void CloseRewardScreen() {
        rewardsPanel.SetActive(false);
    }

    /* =====
     * Show end of round screen with game loop
     * ========================= */
    public void EndGameScreen() {
        // Camera and panel slide in on every call; title and sound are chosen only for
        // GameOverLose and GameOverWin, and any other state leaves both titles as they were and
        // plays no result sound.
        animCamera.SetTrigger("EndGameIn");
        egp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();

        if (gameLoop.getCurrGameState == GameLoop.eGameState.GameOverLose) {
            WinTitle.SetActive(false);
            LoseTitle.SetActive(true);
            GameAudioItem.PlayMusicClip(audioManager.defeatSoundClip);
        } else if (gameLoop.getCurrGameState == GameLoop.eGameState.GameOverWin) {
            WinTitle.SetActive(true);
            LoseTitle.SetActive(false);
            GameAudioItem.PlayMusicClip(audioManager.victorySoundClip);
        }
    }

    /* =====
     * Return to main menu from game through GUI
     * ========================= */
    public void MainMenuButtonPressed() {
        // The state is set to MainMenu first, then the active panel picks the exit path. The word
        // list check must come before the plain game panel check, since both have NinjaGamePanel
        // active.
        Debug.Log("NinjasUI:: Main Menu Button Pressed!");
        gameLoop.changeGameState(GameLoop.eGameState.MainMenu);
        // if coming from NinjaGamePanel and clicking main menu through select word list panel
        if (NinjaGamePanel.activeInHierarchy && SelectWordListPanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Going from word select to main menu");
            NinjaGamePanel.SetActive(false);
            animCamera.SetTrigger("MainGameOutToMenu");
            ClosePanelSoundButton();
            musicManager.UpdateMusic(musicManager.MainMusicLoop);
        //if coming from NinjaGamePanel and clicking main menu through end screen
        } else if (NinjaGamePanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Going from end game panel to main menu");
            NinjaGamePanel.SetActive(false);
            egp_anim.SetTrigger("SlideOut");
            animCamera.SetTrigger("EndGametoMenu");
            // Leaving a round by either path switches back to the main music loop; credits and
            // dojo exits leave the music unchanged.
            musicManager.UpdateMusic(musicManager.MainMusicLoop);
        } else if (CreditsPanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Going from credits to main menu");
            CreditsPanel.SetActive(false);
        } else if (DojoPanel.activeInHierarchy) {
            Debug.Log("NinjasUI:: Going from dojo to main menu");
            DojoPanel.SetActive(false);
            dup_anim.SetTrigger("SlideOut");
            animCamera.SetTrigger("OutDojo");

            DojoMainMenuButton.SetActive(false);
            DojoMenuButton.SetActive(false);

            // Returns the model from its dojo position to its original place.
            characterMove.UpdatePositionOriginal();
        }

        
        // Every path ends with the main menu and missions panel shown and inDojo cleared, even if
        // none of the branches above matched.
        MainMenuPanel.SetActive(true);
        MissionsPanel.SetActive(true);
        inDojo = false;
    }
    
    /* =====
     * Insufficient Funds Tutorial Panel (purchase coins)
     * ========================= */
    public void InsufficientFundsTutorialPanel() {
        // Single-entry notice with Next hidden; DialogueUI writes the insufficient funds title and
        // text into the two labels passed in. No context flag is set, so closing resets nothing
        // extra.
        Debug.Log("NinjasUI:: Tutorial Panel Activated!");
        DisableNextBtn();
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        dialogueUI.InsufficientFundsText(TitleText, TutorialDescriptionText);
    }

    /* =====
     * IAP Unavailable Tutorial Panel (purchase coins)
     * ========================= */
    public void IAPUnavailableTutorialPanel() {
        // Same single-entry notice pattern for unavailable in-app purchases.
        Debug.Log("NinjasUI:: Tutorial Panel Activated!");
        DisableNextBtn();
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        dialogueUI.UnavailableText(TitleText, TutorialDescriptionText);
    }

    /* =====
     * Leaderboard Unavailable Tutorial Panel
     * ========================= */
    public void LeaderboardUnavailableTutorialPanel() {
        // Same single-entry notice pattern for an unavailable leaderboard.
        Debug.Log("NinjasUI:: Tutorial Panel Activated!");
        DisableNextBtn();
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        dialogueUI.LeaderboardText(TitleText, TutorialDescriptionText);
    }

    /* =====
     * Achievements Unavailable Tutorial Panel
     * ========================= */
    public void AchievementsUnavailableTutorialPanel() {
        // Same single-entry notice pattern for unavailable achievements.
        Debug.Log("NinjasUI:: Tutorial Panel Activated!");
        DisableNextBtn();
        tsp_anim.SetTrigger("SlideIn");
        OpenPanelSoundButton();
        dialogueUI.AchievementsText(TitleText, TutorialDescriptionText);
    }

    /* =====
     * Restore Purchases button pressed
     * ========================= */
    public void RestorePurchasesButton() {
        Debug.Log("NinjasUI:: Restore Purchases Button Pressed!");
        // Hands the restore Button to purchaseSelection, which handles the restore.
        purchaseSelection.PurchasesRestored(RestoreButton.GetComponent<Button>());
    }

    /* =====
     * Character/Accessory item button pressed to start a purchase of a locked
     * item.
     * ========================= */

    public void BuyCharItemButton(string itemId, int coinCost, Sprite itemSprite, string itemName, CharacterButton button) {
        // Fills purchaseSelection for a character: type, calling button, id, coin cost and
        // IapAvailable true, then sets its buttons and preview and opens the purchase panel. The
        // other Buy methods repeat this with their own type and button field.
        Debug.Log("NinjasUI:: Buy Character Button Pressed!");

        purchaseSelection.Type = PurchaseSelection.PurchaseType.character;
        purchaseSelection.CharButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, true);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    public void BuyAccItemButton(string itemId, int coinCost, Sprite itemSprite, string itemName, AccessoryButton button) {
        Debug.Log("NinjasUI:: Buy Accessory Button Pressed!");

        // Accessory purchases use the same setup with the accessory type and button field.
        purchaseSelection.Type = PurchaseSelection.PurchaseType.accessory;
        purchaseSelection.AccButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, true);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    /* =====
     * Arena item button pressed to start a purchase of a locked
     * item.
     * ========================= */
    public void BuyArenaItemButton(string itemId, int coinCost, Sprite itemSprite, string itemName, ArenaButton button) {
        Debug.Log("NinjasUI:: Buy Arena Button Pressed!");

        // Arena purchases use the same setup with the arena type and button field.
        purchaseSelection.Type = PurchaseSelection.PurchaseType.arena;
        purchaseSelection.ArenaButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, true);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    /* =====
     * Ninja Star item button pressed to start a purchase of locked
     * star packages.
     * ========================= */
    public void BuyNinjaStarsButton(string itemId, int coinCost, Sprite itemSprite, string itemName, NinjaStarButton button) {
        Debug.Log("NinjasUI:: Buy Ninja Stars Button Pressed!");

        // Only the ninja star purchase passes false as the second argument to ChangeButtonsStates;
        // every other Buy method passes true, true.
        purchaseSelection.Type = PurchaseSelection.PurchaseType.ninjaStar;
        purchaseSelection.NinjaStarButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, false);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    /* =====
     * Upgrade item button pressed to start a purchase of a locked
     * upgrade.
     * ========================= */
    public void BuyUpgradeButton(string itemId, int coinCost, Sprite itemSprite, string itemName, UpgradeButton button) {
        Debug.Log("NinjasUI:: Buy Upgrade Button Pressed!");

        // Upgrade purchases use the same setup with the upgrade type and button field.
        purchaseSelection.Type = PurchaseSelection.PurchaseType.upgrade;
        purchaseSelection.UpgradeButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, true);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    /* =====
     * Word list item button pressed to start a purchase of a locked
     * item.
     * ========================= */
    public void BuyWordListButton(string itemId, int coinCost, Sprite itemSprite, string itemName, WordListButton button) {
        Debug.Log("NinjasUI:: Buy Upgrade Button Pressed!");

        // Word list purchases use the same setup with the word list type and button field.
        purchaseSelection.Type = PurchaseSelection.PurchaseType.wordList;
        purchaseSelection.WordButtonType = button;
        purchaseSelection.ItemId = itemId;
        purchaseSelection.CoinCost = coinCost;
        purchaseSelection.IapAvailable = true;
        purchaseSelection.ChangeButtonsStates(true, true);
        purchaseSelection.UpdateDisplayedItem(itemSprite, itemName, coinCost);
        PurchasePanel.SetActive(true);
    }

    /* =====
     * Coin item button pressed to start a purchase with an in-game Coin
     * item.
     * ========================= */
    public void CoinPurchaseConfirmed(int coinCost) {
        // Passes the cost to coinsManager, refreshes the labels of the active panel, rechecks
        // store missions, closes the purchase panel and saves last, so the save holds the updated
        // coins and mission state.
        coinsManager.UpdatePlayerCoins(coinCost);
        UpdateCoinText();
        UpdateStarsText();
        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.Store);
        PurchasePanel.SetActive(false);
        saveGameManager.SaveGameState();
    }

    /* =====
     * Coin item button pressed to start a purchase with an IAP coin
     * item.
     * ========================= */

    public void IapPurchaseConfirmed() {
        // No coin change happens here; only store missions are rechecked, the panel closed and the
        // game saved.
        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.Store);
        PurchasePanel.SetActive(false);
        saveGameManager.SaveGameState();
    }

    public void BuyCoinsButtonPressed(string keyword, int coinsToAdd) {
    }

    /* =====
     * Dojo title menu button pressed:
     * ========================= */
    public void UpdateDojoTitle() {
        // The first active dojo panel in this order names the title, with the dojo main menu
        // checked first; if none is active the title keeps its old text.
        if (DojoMainMenuPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoMenuText();
        } else if (DojoCharacterPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoCharMenuText();
        } else if (DojoArenaPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoArenaMenuText();
        } else if (DojoGetNinjaStarsPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoStarMenuText();
        } else if (DojoProfilePanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoProfileMenuText();
        } else if (DojoWordListsPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoWordMenuText();
        } else if (DojoUpgradesPanel.activeInHierarchy) {
            MenuText.text = dialogueUI.GetDojoUpgradeMenuText();
        }
    }

    /// <summary>
    /// Returns to the dojo main menu by hiding every sub-panel. The model is repositioned only when
    /// leaving the character panel, and the arena content flag is cleared.
    /// </summary>
    public void BackDojoMenuButtonPressed() {
        Debug.Log("NinjasUI:: Back Dojo Menu Button Pressed!");
        DojoMainMenuButtonSwitch();
        if (DojoCharacterPanel.activeInHierarchy) {
            characterMove.UpdatePositionDojo();
        }
        DojoMainMenuPanel.SetActive(true);
        DojoProfilePanel.SetActive(false);
        DojoWordListsPanel.SetActive(false);
        DojoCharacterPanel.SetActive(false);
        DojoGetNinjaStarsPanel.SetActive(false);
        DojoUpgradesPanel.SetActive(false);
        DojoArenaPanel.SetActive(false);

        // enable restore button if required
        RestoreButtonEnable(true);

        arenaContentSelected = false;

        UpdateDojoTitle();
    }

    /// <summary>
    /// Button states are refreshed before the panel opens so locks and selections are current. Both
    /// selectors and the reset button stay hidden and both content flags cleared until the player
    /// picks characters or accessories.
    /// </summary>
    public void CharacterSelectionButtonPressed() {
        Debug.Log("NinjasUI:: Character Selection Button Pressed!");
        characterManager.RefreshCharBtnStates();
        characterManager.RefreshAccBtnStates();

        DojoMenuButtonSwitch();

        DojoMainMenuPanel.SetActive(false);
        DojoCharacterPanel.SetActive(true);
        DojoCharacterSelect.SetActive(false);
        DojoAccessorySelect.SetActive(false);
        DojoCharacterSelectHighlight.SetActive(false);
        DojoAccessorySelectHighlight.SetActive(false);
        ResetCharacterButton.SetActive(false);

        RestoreButtonEnable(false);

        charContentSelected = false;
        accContentSelected = false;
        UpdateDojoTitle();
    }

    // functions for switching between own panels within character panel
    public void CharacterSelectButtonPressed() {
        // Shows the character list with its highlight and the reset button, and marks character
        // content as selected.
        Debug.Log("NinjasUI:: Character SelectButton Pressed!");
        characterManager.RefreshCharBtnStates();

        DojoCharacterSelect.SetActive(true);
        DojoAccessorySelect.SetActive(false);
        DojoCharacterSelectHighlight.SetActive(true);
        DojoAccessorySelectHighlight.SetActive(false);
        ResetCharacterButton.SetActive(true);

        charContentSelected = true;
        accContentSelected = false;
    }

    public void AccessorySelectButtonPressed() {
        // Shows the accessory list with its highlight and the reset button, and marks accessory
        // content as selected.
        Debug.Log("NinjasUI:: Accessory Select Button Pressed!");
        characterManager.RefreshAccBtnStates();

        DojoCharacterSelect.SetActive(false);
        DojoAccessorySelect.SetActive(true);
        DojoCharacterSelectHighlight.SetActive(false);
        DojoAccessorySelectHighlight.SetActive(true);
        ResetCharacterButton.SetActive(true);
        accContentSelected = true;
        charContentSelected = false;
    }

    public void ArenaSelectionButtonPressed() {
        // Refreshes arena buttons, opens the arena panel and marks arena content as selected;
        // BackDojoMenuButtonPressed clears that mark.
        Debug.Log("NinjasUI:: Arena Selection Button Pressed!");
        arenaSettingManager.RefreshButtonStates();

        DojoMenuButtonSwitch();

        DojoMainMenuPanel.SetActive(false);
        DojoArenaPanel.SetActive(true);

        RestoreButtonEnable(false);

        arenaContentSelected = true;

        UpdateDojoTitle();
    }

    public void GetCoinsButtonPressed() {
    }

    public void GetNinjaStarsButtonPressed() {
        // Opens the ninja star shop from the dojo main menu and updates the title.
        Debug.Log("NinjasUI:: Get Ninja Stars Button Pressed!");
        DojoMenuButtonSwitch();
        DojoMainMenuPanel.SetActive(false);
        DojoGetNinjaStarsPanel.SetActive(true);
        RestoreButtonEnable(false);
        UpdateDojoTitle();
    }

    public void ProfileButtonPressed() {
        // Always reopens on the Level tab and refreshes the Level, Bests, Currency, Words and Dojo
        // tab contents on each opening; the Ranking tab gets no update call here.
        Debug.Log("NinjasUI:: Profile Button Pressed!");
        DojoMenuButtonSwitch();
        DojoMainMenuPanel.SetActive(false);
        DojoProfilePanel.SetActive(true);
        RestoreButtonEnable(false);

        LevelTab.SetActive(true);
        RankingTab.SetActive(false);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(false);
        DojoTab.SetActive(false);
        profileTabs.UpdateLevelTab();
        profileTabs.UpdateBestsTab();
        profileTabs.UpdateCurrencyTab();
        profileTabs.UpdateWordsTab();
        profileTabs.UpdateDojoTab();

        UpdateDojoTitle();
    }

    public void LevelTabButtonPressed() {
        // Unlike the other tab buttons, this one also refreshes the dojo XP label.
        Debug.Log("NinjasUI:: Profile Level Button Pressed!");
        LevelTab.SetActive(true);
        RankingTab.SetActive(false);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(false);
        DojoTab.SetActive(false);

        UpdateXpText();
    }

    /// <summary>
    /// Each tab button from here on shows only its own tab and hides the other five.
    /// </summary>
    public void RankingTabButtonPressed() {
        Debug.Log("NinjasUI:: Profile Ranking Button Pressed!");
        LevelTab.SetActive(false);
        RankingTab.SetActive(true);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(false);
        DojoTab.SetActive(false);
    }

    public void BestsTabButtonPressed() {
        Debug.Log("NinjasUI:: Profile Personal Bests Button Pressed!");
        LevelTab.SetActive(false);
        RankingTab.SetActive(false);
        BestsTab.SetActive(true);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(false);
        DojoTab.SetActive(false);
    }

    public void CurrencyTabButtonPressed() {
        Debug.Log("NinjasUI:: Profile Currency Button Pressed!");
        LevelTab.SetActive(false);
        RankingTab.SetActive(false);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(true);
        WordsTab.SetActive(false);
        DojoTab.SetActive(false);
    }

    public void WordsTabButtonPressed() {
        Debug.Log("NinjasUI:: Profile Words Button Pressed!");
        LevelTab.SetActive(false);
        RankingTab.SetActive(false);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(true);
        DojoTab.SetActive(false);
    }

    public void DojoTabButtonPressed() {
        Debug.Log("NinjasUI:: Profile Upgrades Button Pressed!");
        LevelTab.SetActive(false);
        RankingTab.SetActive(false);
        BestsTab.SetActive(false);
        CurrencyTab.SetActive(false);
        WordsTab.SetActive(false);
        DojoTab.SetActive(true);
    }

    public void WordListButtonPressed() {
        // Refreshes word list buttons, then opens the word list panel from the dojo main menu.
        Debug.Log("NinjasUI:: Word List Selection Button Pressed!");
        wordListsManager.RefreshButtonStates();

        DojoMenuButtonSwitch();
        DojoMainMenuPanel.SetActive(false);
        DojoWordListsPanel.SetActive(true);

        RestoreButtonEnable(false);

        UpdateDojoTitle();
    }

    public void dojoWordListSelectedButtonPressed() {
        Debug.Log("NinjasUI:: Dojo Word List Button Pressed!");
    }



    public void UpgradeButtonPressed() {
        // Refreshes upgrade buttons, then opens the upgrades panel from the dojo main menu.
        Debug.Log("NinjasUI:: Upgrade Selection Button Pressed!");
        upgradesManager.RefreshButtonStates();

        DojoMenuButtonSwitch();
        DojoMainMenuPanel.SetActive(false);
        DojoUpgradesPanel.SetActive(true);

        RestoreButtonEnable(false);
        UpdateDojoTitle();
    }

    public void RestoreButtonEnable(bool enabled)
    {
		RestoreButton.SetActive (false);
    }

    /* =====
     * For character models in dojo
     * ========================= */
    public void OnPointerDownRightButton() {
        // Held-button flag for rotating right; cleared on pointer up.
        turnPlayerRight = true;
    }

    public void OnPointerUpRightButton() {
        turnPlayerRight = false;
    }

    /// <summary>
    /// Rotates the model one step right through characterMove.
    /// </summary>
    public void RightRotation() {
        characterMove.UpdatePositionRight();
    }

    public void OnPointerDownLeftButton() {
        turnPlayerLeft = true;
    }

    public void OnPointerUpLeftButton() {
        turnPlayerLeft = false;
    }

    /// <summary>
    /// Rotates the model one step left through characterMove.
    /// </summary>
    public void LeftRotation() {
        characterMove.UpdatePositionLeft();
    }


    public void AccessoryResetButton() {
        // Returns the model to its dojo position, removes every accessory from it, then refreshes
        // accessory buttons so none shows as worn.
        Debug.Log("NinjasUI:: Character Reset Button Pressed!");
        // unload all accessories and reset their buttons 
        characterMove.UpdatePositionDojo();
        character.UnloadAllAccessories();
        characterManager.RefreshAccBtnStates();
    }

    // Updates the coins label in dojo and ninja game panel
    public void UpdateCoinText() {
        // Writes to the dojo label if the dojo panel is active, otherwise to the game label if the
        // game panel is active; with neither active nothing is updated.
        if (DojoPanel.activeInHierarchy) {
            // update dojo coins
            DojoCoinsText.text = coinsManager.PlayerCoins.ToString();
        } else if (NinjaGamePanel.activeInHierarchy) {
            // update ninja game coins
            GameCoinsText.text = coinsManager.PlayerCoins.ToString();
        }
    }

    /// <summary>
    /// Only the dojo shows XP, so outside the dojo this does nothing.
    /// </summary>
    public void UpdateXpText() {
        if (DojoPanel.activeInHierarchy) {
            //update XP
            DojoXpText.text = xpManager.PlayerXPs.ToString();
        }
    }

    // Updates the ninja star label in dojo and ninja game panel
    public void UpdateStarsText() {
        // Same panel choice as UpdateCoinText; the game label gets an "x" prefix, so 5 stars show
        // as "x5" there and "5" in the dojo.
        if (DojoPanel.activeInHierarchy) {
            // update dojo stars
            DojoStarsText.text = ninjaStarManager.PlayerNinjaStars.ToString();
        } else if (NinjaGamePanel.activeInHierarchy) {
            // update ninja game stars
            GameStarsText.text = "x" + ninjaStarManager.PlayerNinjaStars.ToString();
        }
    }

    /* =====
     * Functions for moving content panes on character and arena panels
     * ========================= */
    public void CharacterContentPane(float value) {
        // Shifts the holder's world position along x by value; multiplying by 1 leaves the vector
        // unchanged. For example x 100 with value -20 gives 80. The arena and accessory panes work
        // the same way.
        Vector3 rectPosition = charHolderRT.transform.position;
        rectPosition.x += value;
        charHolderRT.transform.position = rectPosition * 1;
    }

    public void AccessoryContentPane(float value) {
        Vector3 rectPosition = accHolderRT.transform.position;
        rectPosition.x += value;
        accHolderRT.transform.position = rectPosition * 1;
    }

    public void ArenaContentPane(float value) {
        Vector3 rectPosition = arenaHolderRT.transform.position;
        rectPosition.x += value;
        arenaHolderRT.transform.position = rectPosition * 1;
    }

    /// <summary>
    /// Mission panes scroll vertically, so value is added to y instead; the three other mission
    /// panes do the same on their own holders.
    /// </summary>
    public void MissionBattleContentPane(float value) {
        Vector3 rectPosition = missionBattleHolderRT.transform.position;
        rectPosition.y += value;
        missionBattleHolderRT.transform.position = rectPosition * 1;
    }

    public void MissionDojoContentPane(float value) {
        Vector3 rectPosition = missionDojoHolderRT.transform.position;
        rectPosition.y += value;
        missionDojoHolderRT.transform.position = rectPosition * 1;
    }

    public void MissionOtherContentPane(float value) {
        Vector3 rectPosition = missionOtherHolderRT.transform.position;
        rectPosition.y += value;
        missionOtherHolderRT.transform.position = rectPosition * 1;
    }

    public void MissionCompContentPane(float value) {
        Vector3 rectPosition = missionCompHolderRT.transform.position;
        rectPosition.y += value;
        missionCompHolderRT.transform.position = rectPosition * 1;
    }

    /// <summary>
    /// Pointer down and up set and clear the content move flags, so each stays true only while its
    /// arrow is held.
    /// </summary>
    public void OnPointerDownContentRightButton() {
        moveContentRight = true;
    }

    public void OnPointerUpContentRightButton() {
        moveContentRight = false;
    }

    public void OnPointerDownContentLeftButton() {
        moveContentLeft = true;
    }

    public void OnPointerUpContentLeftButton() {
        moveContentLeft = false;
    }

    public void ResetContent(GameObject contentHolder, bool scrollview) {
        scrollview = false;
    }

    /* =====
     * Play sound when buttons clicked
     * ========================= */
    public void GenericSoundButton() {
        // Click sound for ordinary buttons, played through the UI button audio item.
        Debug.Log("NinjasUI:: play button sound!");
        UIBtnAudioItem.PlaySound(audioManager.buttonClickSoundClip);
    }

    /// <summary>
    /// Panel opening sound, played through the canvas audio item.
    /// </summary>
    public void OpenPanelSoundButton() {
        Debug.Log("NinjasUI:: play open panel button sound!");
        GUICanvasAudioItem.PlaySound(audioManager.panelOpenSoundClip);
    }

    public void ClosePanelSoundButton() {
        Debug.Log("NinjasUI:: play close panel button sound!");
        GUICanvasAudioItem.PlaySound(audioManager.panelOpenSoundClip);
    }
}

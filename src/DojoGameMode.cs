/*
 * Dojo menu mode: entering moves the player and plays the dojo camera animation, and leaving
 * reverses both. Sub-screens are GameObjects swapped by ShowScreen, and the back button returns
 * from any sub-screen to the main menu, then leaves the mode.
 */
using UnityEngine;

public class DojoGameMode : GenericGameMode
{
    public enum Screens
    {
        Character,
        Profile,
        WordsList,
        MainMenu
    }

    /// <summary>
    /// Starts at MainMenu, so only that entry of screens should be active at first.
    /// </summary>
    DojoGameMode.Screens activeScreen = DojoGameMode.Screens.MainMenu;
    public GameObject[] screens;
    public UnityEngine.UI.Text coinLabel;
    public GameObject backBtn;

    private  void Awake()
    {
        Init();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Start()
    {
    }

    public override void InitMode()
    {
        fightManager.player.MoveTo(new Vector3(1.7f, 0.0f, 1.0f), 0.25f);
        fightManager.player.ForceAnim("Idle");
        fightManager.PlayCameraAnimation("ToDojo");
    }

    public override void ExitMode()
    {
        fightManager.player.MoveTo(FightManager.PLAYER_CHATFU_POSITION, 0.25f);
        fightManager.PlayCameraAnimation("ToDojo", -1.0f);
    }

    /// <summary>
    /// Screens values index the screens array, so it needs one GameObject per value in enum order;
    /// asking for the current screen changes nothing.
    /// </summary>
    public void ShowScreen(Screens screen)
    {
        if (screen != activeScreen)
        {
            screens[(int)activeScreen].SetActive(false);
            screens[(int)screen].SetActive(true);
            activeScreen = screen;
        }
    }

    public void BackButtonPressed()
    {
        if (activeScreen != Screens.MainMenu)
        {
            ShowScreen(Screens.MainMenu);        
        }
        else
        {
            MainGameScreen.ChangeGameMode(MainGameScreen.GameMode.GM_None);
        }
    }
}

/*
 * Hosts the game modes and switches between them. ChangeGameMode only records a request, and the
 * next Update applies it: it exits and deactivates the current mode object, picks the object for
 * the new mode, then activates it and calls InitMode. Hits and pickups are forwarded to whichever
 * mode object is active.
 */
using UnityEngine;


public class MainGameScreen : GenericGuiScreen 
{
    
    public enum GameMode
    {
        GM_None,
        GM_ChatFu,
		GM_Ninjas,
		GM_CFUSays,
		GM_Trivia,
        GM_Dojo,
    }

    /// <summary>
    /// updateMode flags a pending switch to nextMode, which the next Update carries out.
    /// </summary>
    GameMode    currentMode;
    GameMode    nextMode;
    bool        updateMode;

    [Header("Game Modes (or ui screens)")]

    [SerializeField]
	private GenericGameMode GameMode_NinjaGame;

    [SerializeField]
    private GenericGameMode GameMode_TheDojo;
    
    GenericGameMode currentGameModeObject;

    public PickupManager thePickupManager;

    void Start()
    {
        currentMode = GameMode.GM_None;
        nextMode = GameMode.GM_None;

        Init();
		
		thePickupManager = ManagerBase<PickupManager>.GetInstance();
    }

    void Update()
    {
        if(updateMode)
        {
            
            // ExitMode runs while the old object is still active, before it is disabled and
            // cleared.
            if (currentGameModeObject != null)
            {
                currentGameModeObject.ExitMode();

                currentGameModeObject.gameObject.SetActive(false);
                currentGameModeObject = null;
            }
            
            switch (nextMode)
            {
                case GameMode.GM_Ninjas:
                    {
						currentGameModeObject = GameMode_NinjaGame;
                        Debug.Log("MainGameScreen:: Switching Mode to GM_Ninjas.");
                    }
                    break;
					
				case GameMode.GM_Dojo:
                    {
						currentGameModeObject = GameMode_TheDojo;
                        Debug.Log("MainGameScreen:: Switching Mode to GM_Dojo.");
                    }
                    break;

				// GM_None, GM_CFUSays and GM_Trivia have no mode object, so after switching to
				// them none is active.
				case GameMode.GM_None:
                    break;

                case GameMode.GM_CFUSays:
                    break;

                case GameMode.GM_Trivia:
                    break;

                default:
                    {
                        Debug.LogError("MainGameScreen received bad state '" + nextMode.ToString() + "'!");
                    }
                    break;
            }
            // currentMode is set even for modes without an object, so later requests for the same
            // mode are ignored.
            currentMode = nextMode;
            if (currentGameModeObject != null)
            {
                currentGameModeObject.gameObject.SetActive(true);
                currentGameModeObject.InitMode();
            }
          
            updateMode = false;
        }
    }

    public override void ShowScreen()
    {
        base.ShowScreen();
        this.ChangeGameMode(GameMode.GM_None);
    }

    public void FightButtonPressed()
    {
        ChangeGameMode(MainGameScreen.GameMode.GM_Ninjas);
    }

    public void ChangeGameMode(GameMode p_eGameMode)
    {
        // Requests for the current mode or for GM_None are dropped, and a second request before
        // the next Update overwrites nextMode.
        if (p_eGameMode != currentMode && p_eGameMode != GameMode.GM_None)
        {
            nextMode = p_eGameMode;
            updateMode = true;
        }
    }

    public void OnHit(FightManager.Characters p_eCharacter, Vector3 p_vPos, bool p_bFinish)
    {
        // Needs an active mode object; in GM_None, GM_CFUSays or GM_Trivia currentGameModeObject
        // is null.
        currentGameModeObject.OnHit(p_eCharacter, p_vPos, p_bFinish);
    }

    public void GotPickupable(Pickupable.PickupType p_eType)
    {
        currentGameModeObject.GotPickupable(p_eType);
    }

    public GameMode GetGameMode()
    {
        return currentMode;
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class NinjaSceneManagement : MonoBehaviour {

    /// <summary>
    /// These must match the scene names in the build exactly. DetectCurrentScene compares against
    /// them and LoadScene passes them to SceneManager.
    /// </summary>
    public static string fightSceneEnglishName = "fightScene";
    public static string loadSceneEnglishName = "loadScene";
    public static string loadSceneFrenchName = "loadScene_French";
    public static string fightSceneFrenchName = "fightScene_French";
    public static string gameStartSceneName = "gameStart";

    /// <summary>
    /// LoadScene has no branch for none or gameStart, so requesting either only logs an invalid
    /// transition.
    /// </summary>
    public enum eScenes {
        none,
        gameStart,        
        loadScene_English,       
        loadScene_French,
        fightScene_English,
        fightScene_French
    };
    #region Variables

    eScenes currentScene = eScenes.none;
    Scene activeScene;

    [SerializeField]
    LoadingScreen loadingScreen;

    [SerializeField]
    SelectedLanguage selectedLanguage;
    [SerializeField]
    LanguagePreferredPanel languagePanel;
    #endregion

    public eScenes CurrentScene { get => currentScene; }

    #region Scene Management Functions

    // Called during start of Unity
    // Used to load scenes on start of the game
    private void Start()
    {
        // Each scene's Start continues the chain: gameStart picks a loading scene, a loading scene
        // opens its fight scene, and a fight scene reports its language. Every scene in the chain
        // needs this component.
        activeScene = SceneManager.GetActiveScene();
        DetectCurrentScene(activeScene.name);

        // if the current scene is the gameStart scene then load english or french scene as needed
        if (currentScene == eScenes.gameStart)
        {
            // if language preference is there then load it or
            // if language is not in the preferences then detect system language and load this within the game
            switch (selectedLanguage.CheckLanguage())
            {
                // A stored preference wins. Any other result counts as no preference, and then the
                // device language decides.
                case SelectedLanguage.Language.English:
                    LoadScene(eScenes.loadScene_English);
                    break;
                case SelectedLanguage.Language.French:
                    LoadScene(eScenes.loadScene_French);
                    break;
                default:
                    // Only French devices get French; every other system language falls back to
                    // English.
                    if (Application.systemLanguage == SystemLanguage.French)
                    {
                        LoadScene(eScenes.loadScene_French);
                    }
                    else
                    {
                        LoadScene(eScenes.loadScene_English);
                    }
                    break;
            }
        }

        // if the current scene is the loadscene_English, then open the English scene
        else if (currentScene == eScenes.loadScene_English)
        {
            LoadScene(eScenes.fightScene_English);
        }
        // if the current scene is the loadscene_French, then open the French scene
        else if (currentScene == eScenes.loadScene_French)
        {
            LoadScene(eScenes.fightScene_French);
        }
        else if (currentScene == eScenes.fightScene_English)
        {
            // The language follows the fight scene actually opened, including when a scene is
            // launched directly.
            selectedLanguage.UpdateLanguage(SelectedLanguage.Language.English);
        }
        else if (currentScene == eScenes.fightScene_French)
        {
            selectedLanguage.UpdateLanguage(SelectedLanguage.Language.French);
        }
    }

    // Handles loading scenes for end users
    public void LoadScene(eScenes sceneToLoad)
    {
        // closes the current scene and loads the next scene
        string loadScene = "";
        // Load fight scene
        if (currentScene != eScenes.fightScene_English && sceneToLoad == eScenes.fightScene_English)
        {
            Debug.Log("SceneManagement :: Fight Scene English Loading");
            // currentScene is switched before loading starts, so during an async load it names the
            // target, not the scene on screen.
            currentScene = eScenes.fightScene_English;
            loadScene = fightSceneEnglishName;
        }
        else if (currentScene != eScenes.fightScene_French && sceneToLoad == eScenes.fightScene_French)
        {
            Debug.Log("SceneManagement :: Fight Scene French Loading");
            currentScene = eScenes.fightScene_French;
            loadScene = fightSceneFrenchName;
        }
            
        // Load loading scene
        else if (currentScene != eScenes.loadScene_English && sceneToLoad == eScenes.loadScene_English)
        {
            Debug.Log("SceneManagement :: Load Scene English Loading");
            currentScene = eScenes.loadScene_English;
            loadScene = loadSceneEnglishName;
        }
        else if (currentScene != eScenes.loadScene_French && sceneToLoad == eScenes.loadScene_French)
        {
            Debug.Log("SceneManagement :: Load Scene French Loading");
            currentScene = eScenes.loadScene_French;
            loadScene = loadSceneFrenchName;
        }
        else
        {
            Debug.Log("SceneManagement :: Current scene is " + currentScene.ToString() + " and chosen scene is " + sceneToLoad.ToString() + " - Scene does not exist or scene is already open. This is not a valid scene transition");
        }

        if(loadScene != "")
        {
            // Call asynchronous loading when a loading screen is available
            if (loadingScreen != null)
            {
                // The async path needs a LoadingScreen for the fade and slider. Without one the
                // scene loads in a single blocking call.
                StartCoroutine(AsynchronousLoad(loadScene));
            }
            else
            {
                SceneManager.LoadScene(loadScene);
            }
        }
        else
        {
            return;
        }
    }
    #endregion
    #region Asynchronous Loading
    IEnumerator AsynchronousLoad(string levelName)
    {

        // Waits one frame so the fade starts after the caller's frame has finished.
        yield return null;
        // Activate the loading screen stuff and set the correct variables to start the asynchronous loading
        loadingScreen.BlackScreen.SetActive(true);
        loadingScreen.BlackScreenAnim.SetBool("FadeIn", true);

        // wait until the black screen has completely faded in
        // to do so, check against the alpha of the loading screen (it starts from 0 when the loading screen is all transparent at the beginning)
        // As the FadeIn animation plays, the opacity reaches 1 (black) at the end of the animation
        yield return new WaitUntil(() => loadingScreen.BlackImage.color.a > 0.95f);

        loadingScreen.BlackScreen.SetActive(false);
        loadingScreen.BlackScreenAnim.SetBool("FadeIn", false);

        loadingScreen.LoadScreen.SetActive(true);

        // create the new asynchronous operation for loading the level/scene
        AsyncOperation ao = SceneManager.LoadSceneAsync(levelName);

        // With activation held back, Unity stops progress at 0.9. That is why the loop below ends
        // just under 0.9 and activation is allowed only afterwards.
        ao.allowSceneActivation = false;

        while (ao.progress <= 0.89f)
        {
            // Rescales load progress to the full slider: 0.45 shows 0.5 and 0.9 shows 1.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            loadingScreen.SliderItem.value = progress;
            yield return null;
        }

        ao.allowSceneActivation = true;
        loadingScreen.LoadScreen.SetActive(false);
    }
    #endregion
    #region Detect Current Scene
    // Checks which scene is currently open
    public void DetectCurrentScene(string levelName)
    {
        // if the english load scene is open
        if (levelName == loadSceneEnglishName)
        {
            Debug.Log("SceneManagement :: Load English Scene is active"); ;
            currentScene = eScenes.loadScene_English;
        }
        // if the french load scene is open
        else if (levelName == loadSceneFrenchName)
        {
            Debug.Log("SceneManagement :: Load French Scene is active");
            currentScene = eScenes.loadScene_French;
        }
        // if the english fight scene is open
        else if (levelName == fightSceneEnglishName)
        {
            Debug.Log("SceneManagement :: Fight English Scene is active");
            currentScene = eScenes.fightScene_English;
        }
        // if the french fight scene is open
        else if (levelName == fightSceneFrenchName)
        {
            Debug.Log("SceneManagement :: Fight French Scene is active");
            currentScene = eScenes.fightScene_French;
        }
        // if the game start scene is open
        else if (levelName == gameStartSceneName)
        {
            Debug.Log("SceneManagement :: Game Start Scene is active");
            currentScene = eScenes.gameStart;
        }
        else
        {
            Debug.Log("SceneManagement :: Current scene does not exist - " + levelName);
            // Unknown names give none, and Start then does nothing for that scene.
            currentScene = eScenes.none;
        }
    }
    #endregion

}

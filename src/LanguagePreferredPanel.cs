/*
 * Drives a two-button language chooser. Opening the panel re-enables both buttons and hides the
 * description. Pressing either button locks both, stores the chosen language in SelectedLanguage
 * and asks NinjaSceneManagement to load that language's loading scene. If that language is already
 * active and the current scene is not gameStart, nothing loads and the description object is shown
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class LanguagePreferredPanel : MonoBehaviour
{
    [SerializeField]
    SelectedLanguage selectedLanguage;

    [SerializeField]
    NinjaSceneManagement ninjaSceneManagment;

    [SerializeField]
    Button EngButton;

    [SerializeField]
    Button FrButton;

    [SerializeField]
    GameObject Panel;

    [SerializeField]
    GameObject description;

    public void OpenPanel()
    {
        if(description != null)
        {
            description.SetActive(false);
        }

        EngButton.interactable = true;
        FrButton.interactable = true;

        Panel.SetActive(true);
    }

    public void ClosePanel()
    {
        Panel.SetActive(false);
    }

    public void EnglishPreferredButton()
    {
        // Both buttons stay locked until OpenPanel runs again, even when the choice only reaches
        // SceneAlreadyOpen.
        EngButton.interactable = false;
        FrButton.interactable = false;

        // A reload happens when the language changes or while still on gameStart, so choosing
        // English from gameStart loads even if English is already set.
        if (selectedLanguage.GameLanguage != SelectedLanguage.Language.English || ninjaSceneManagment.CurrentScene == NinjaSceneManagement.eScenes.gameStart)
        {
            selectedLanguage.UpdateLanguage(SelectedLanguage.Language.English);
            ninjaSceneManagment.LoadScene(NinjaSceneManagement.eScenes.loadScene_English);
        }
        else
        {
            SceneAlreadyOpen();
        }
    }

    public void FrenchPreferredButton()
    {
        EngButton.interactable = false;
        FrButton.interactable = false;

        if (selectedLanguage.GameLanguage != SelectedLanguage.Language.French || ninjaSceneManagment.CurrentScene == NinjaSceneManagement.eScenes.gameStart)
        {
            selectedLanguage.UpdateLanguage(SelectedLanguage.Language.French);
            ninjaSceneManagment.LoadScene(NinjaSceneManagement.eScenes.loadScene_French);
        }
        else
        {
            SceneAlreadyOpen();
        }
    }

    public void SceneAlreadyOpen()
    {
        if (description != null)
        {
            description.SetActive(true);
        }
    }
}

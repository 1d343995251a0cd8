using UnityEngine;

public class SelectedLanguage : MonoBehaviour
{
    public static string languageKey = "language";

    public enum Language
    {
        English,
        French,
        None // no preference saved yet
    }

    private Language gameLanguage;
    public Language GameLanguage { get { return gameLanguage; } }

    // Set in Awake, so that it is right before any Start reads it (DialogueUI):
    // the saved preference or, without one, the system language that NinjaSceneManagement chose the scene by
    private void Awake()
    {
        gameLanguage = CheckLanguage();
        if (gameLanguage == Language.None)
        {
            gameLanguage = Application.systemLanguage == SystemLanguage.French ? Language.French : Language.English;
        }
    }

    // The language preference saved in PlayerPrefs, None if there is none yet
    public Language CheckLanguage()
    {
        return (Language)PlayerPrefs.GetInt(languageKey, (int)Language.None);
    }

    // Sets the game language and saves it for the next scene and the next start of the game
    public void UpdateLanguage(Language language)
    {
        gameLanguage = language;
        PlayerPrefs.SetInt(languageKey, (int)language);
        Debug.Log("SelectedLanguage :: game language is now " + language.ToString());
    }
}

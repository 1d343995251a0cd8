/*
 * Shows or hides the on-screen keyboard panel and tracks two flags: keyboardPref, the player's
 * choice shown as on or off text taken from DialogueUI, and keyboardOn, whether the panel is meant
 * to be open. OnGameStart opens the panel only when the keyboard is preferred, and OnGameEnd
 * closes it. DisableKeyboard and EnableKeyboard change whether the key buttons respond, but only
 * while keyboardOn is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnScreenKeyboard : MonoBehaviour
{
    [SerializeField] private GameObject KeyboardLandscape;
    [SerializeField] private Text KeyboardPrefText;

    [SerializeField]
    private DialogueUI dialogueUI;

    /// <summary>
    /// IsKeyboardActive reads the panel's activeInHierarchy rather than this flag, so it also
    /// depends on the panel's parents being active.
    /// </summary>
    private bool keyboardOn;
    private bool keyboardPref;

    [SerializeField]
    private List<GameObject> keys = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // The preference starts true on each Start, so the label shows the on text until the menu
        // button is pressed.
        keyboardPref = true;
        TogglePrefCross();
        if (KeyboardLandscape.activeInHierarchy == true)
        {
            KeyboardLandscape.SetActive(false);
        }
        keyboardOn = false;
    }

    private void ToggleKeyboard()
    {

        if (keyboardOn == true)
        {
            keyboardOn = false;
            KeyboardLandscape.SetActive(false);
        }
        else
        {
            keyboardOn = true;
            KeyboardLandscape.SetActive(true);
        }
    }

    private void TogglePrefCross()
    {
        if(keyboardPref == true)
        {
            KeyboardPrefText.text = dialogueUI.GetOnText();
        }
        else
        {
            KeyboardPrefText.text = dialogueUI.GetOffText();
        }
    }

    // Toggle keyboard preferred and in game
    public void KeyboardMenuButton()
    {
        if(keyboardPref == true)
        {
            keyboardPref = false;
            Debug.Log("OnScreenKeyboard :: keyboard preference button pressed, keyboard preferred");
        }
        else
        {
            keyboardPref = true;
            Debug.Log("OnScreenKeyboard :: keyboard preference button pressed, keyboard not preferred");
        }
        // Only the label is updated here; the panel opens or closes from this preference at the
        // next OnGameStart.
        TogglePrefCross();
    }

    public void ToggleKeyboardButton()
    {
        Debug.Log("OnScreenKeyboard :: keyboard toggle button pressed");
        ToggleKeyboard();
    }

    // check if the keyboard is active
    public bool IsKeyboardActive()
    {
        return KeyboardLandscape.activeInHierarchy;
    }

    public void OnGameStart()
    {
        if(keyboardPref == true)
        {
            Debug.Log("OnScreenKeyboard :: keyboard preferred, turning on keyboard");
            keyboardOn = true;
            // EnableKeyboard only acts when keyboardOn is already true, so the flag is set first;
            // otherwise keys left non-interactable by an earlier DisableKeyboard would stay that
            // way.
            EnableKeyboard();
            KeyboardLandscape.SetActive(true);
        }
        else
        {
            Debug.Log("OnScreenKeyboard :: keyboard not preferred, turning off keyboard");
            keyboardOn = false;
            KeyboardLandscape.SetActive(false);
        }
    }

    public void OnGameEnd()
    {
        keyboardOn = false;
        KeyboardLandscape.SetActive(false);
    }

    public void DisableKeyboard()
    {
        // While the keyboard is off nothing changes, so keys disabled earlier stay disabled until
        // EnableKeyboard runs with the keyboard on.
        if(keyboardOn == true)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                // Each entry in keys needs a Button component.
                keys[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    public void EnableKeyboard()
    {
        if (keyboardOn == true)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                keys[i].GetComponent<Button>().interactable = true;
            }
        }
    }
}

/*
 * Handles one on-screen key. On a press it sends its character to GameLoop, then asks GameLoop
 * whether that character was right and plays a short correct or incorrect animation on its
 * feedback object. Letter keys read their character from their child Text and may swap it for the
 * accented form that the current letter expects, and space keys always send a space. Two flags and
 * the animator's Correct and Incorrect bools keep only one feedback animation running at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnScreenKeyboardButton : MonoBehaviour
{
    private float timer = 0.5f;

    /// <summary>
    /// Decides whether the key sends its label text, a space, or nothing.
    /// </summary>
    [SerializeField] private SimpleWordManager.KeyboardButtons type;

    [SerializeField]
    private GameLoop gameloop;

    [SerializeField]
    private OnScreenKeyboard onScreenKeyboard;

    [SerializeField]
    public GameObject feedback;

    private Animator feedbackAnim;

    /// <summary>
    /// Filled in Start from the first child Text; if there is none it stays null, and a letter key
    /// then sends nothing.
    /// </summary>
    private Text textItem = null;

    private Image image;

    private GameObject currLetterPrefab;

    /// <summary>
    /// Animator bool parameter names, which must match the parameters on the feedback Animator.
    /// </summary>
    private string correct = "Correct";
    private string incorrect = "Incorrect";

    private bool animCorrectPlaying;
    private bool animIncorrectPlaying;

    private Coroutine correctCo;
    private Coroutine incorrectCo;

    // Start is called before the first frame update
    void Start()
    {
        textItem = gameObject.GetComponentInChildren<Text>();
        image = gameObject.GetComponent<Image>();

        // ResetBools and the feedback coroutines use feedbackAnim without checking it, so a key
        // needs feedback set before it is pressed.
        if (feedback == null)
        {
            Debug.Log("OnScreenKeyboardButton :: key is missing feeback in inspector!");
        }
        else
        {
            feedbackAnim = feedback.GetComponent<Animator>();
        }
    }

    public string GetCharText()
    {
        string currentCharText = "";
        // Any other key type returns the empty string.
        if (type == SimpleWordManager.KeyboardButtons.letterKey)
        {
            if (textItem != null)
            {
                currentCharText = textItem.text;
            }
        }
        else if (type == SimpleWordManager.KeyboardButtons.SpaceKey)
        {
            return " ";
        }

        return currentCharText;
    }

    // This function is called by the OSK button that you press
    // it used the GetCharText() and also some Update functions
    // to see if a letter has been pressed, check the letter is 
    // as expected by inserting it into a string text box and 
    // comparing the text box text to the word displayed above
    public void ProcessInput()
    {
        string charText = "";
        // if the button is a letter key
        if (type == SimpleWordManager.KeyboardButtons.letterKey)
        {
            if (textItem != null)
            {
                charText = textItem.text;
                // Example: a key labelled "e" pressed while GameLoop's current letter is "é" sends
                // "é", so French letters can be typed with plain keys.
                charText = UpdateCharacter(charText);
                Debug.Log("KeyboardButton :: text character is letter: " + charText);

                gameloop.KeyboardInput(charText);
            }
        }
        // if the button is a space key
        else if (type == SimpleWordManager.KeyboardButtons.SpaceKey)
        {
            charText = " ";
            Debug.Log("KeyboardButton :: text character is space: " + charText);

            gameloop.KeyboardInput(charText);
        }
        // Runs for every key type; for any other type charText is empty, and it is still checked
        // against GameLoop.
        LetterChange(charText);
    }

    public void LetterChange(string charText)
    {
        // CheckKeyboardInput decides correctness; its result here only chooses which animation
        // plays.
        if (gameloop.CheckKeyboardInput(charText) == true)
        {
            // A press made while either animation is playing gets no new feedback, so rapid
            // presses inside the 0.25 second window show nothing.
            if (animCorrectPlaying == false && animIncorrectPlaying == false)
            {
                // Clears any animator bool left set before the new animation starts.
                ResetBools();
                correctCo =  StartCoroutine(ShowCorrectFeedback(0.25f));
            }
        }
        else
        {
            if (animCorrectPlaying == false && animIncorrectPlaying == false)
            {
                ResetBools();
                incorrectCo = StartCoroutine(ShowIncorrectFeedback(0.25f));
            }

        }
    }

    private void ResetBools()
    {
        if (feedbackAnim.GetBool(correct) == true)
        {
            feedbackAnim.SetBool(correct, false);
        }
        if (feedbackAnim.GetBool(incorrect) == true)
        {
            feedbackAnim.SetBool(incorrect, false);
        }
    }

    // Update the char text to the alterative non-English characters
    private string UpdateCharacter(string charText)
    {
        string newText = "";
        // Only an exact lowercase label matches; an uppercase "E" or any other combination passes
        // through unchanged.
        if (charText == "c" && gameloop.GetCurrentLetter() == "ç")
        {
            newText = "ç";
        }
        else if (charText == "e" && gameloop.GetCurrentLetter() == "é")
        {
            newText = "é";
        }
        else if (charText == "e" && gameloop.GetCurrentLetter() == "ê")
        {
            newText = "ê";
        }
        else if (charText == "e" && gameloop.GetCurrentLetter() == "è")
        {
            newText = "è";
        }
        else if (charText == "e" && gameloop.GetCurrentLetter() == "ë")
        {
            newText = "ë";
        }
        else if (charText == "a" && gameloop.GetCurrentLetter() == "â")
        {
            newText = "â";
        }
        else if (charText == "a" && gameloop.GetCurrentLetter() == "à")
        {
            newText = "à";
        }
        else if (charText == "i" && gameloop.GetCurrentLetter() == "î")
        {
            newText = "î";
        }
        else if (charText == "i" && gameloop.GetCurrentLetter() == "ï")
        {
            newText = "ï";
        }
        else if (charText == "o" && gameloop.GetCurrentLetter() == "ô")
        {
            newText = "ô";
        }
        else if (charText == "u" && gameloop.GetCurrentLetter() == "û")
        {
            newText = "û";
        }
        else if (charText == "u" && gameloop.GetCurrentLetter() == "ù")
        {
            newText = "ù";
        }
        else if (charText == "u" && gameloop.GetCurrentLetter() == "ü")
        {
            newText = "ü";
        }
        else
        {
            newText = charText;
        }

        return newText;
    }

    // Add New Letter Change Prefab
    private void InstantiateLetterChangePrefab(bool letterCorrect)
    {
        if (type == SimpleWordManager.KeyboardButtons.letterKey)
        {
            if (letterCorrect && feedbackAnim != null)
            {
            }
            else if (!letterCorrect && feedbackAnim != null)
            {
            }

        }
        else if (type == SimpleWordManager.KeyboardButtons.SpaceKey)
        {
            if (letterCorrect && feedbackAnim != null)
            {
            }
            else if(!letterCorrect && feedbackAnim != null)
            {
            }
        }
    }

    private IEnumerator ShowCorrectFeedback(float despawnTime)
    {
        if (feedbackAnim.GetBool(incorrect) == true)
        {
            feedbackAnim.SetBool(incorrect, false);
        }
        feedbackAnim.SetBool(correct, true);
        // This flag blocks new feedback in LetterChange until the wait ends and the flag is
        // cleared.
        animCorrectPlaying = true;
        yield return new WaitForSeconds(despawnTime);
        feedbackAnim.SetBool(correct, false);
        animCorrectPlaying = false;
    }

    /// <summary>
    /// Mirrors ShowCorrectFeedback, using the Incorrect parameter and flag.
    /// </summary>
    private IEnumerator ShowIncorrectFeedback(float despawnTime)
    {
        if (feedbackAnim.GetBool(correct) == true)
        {
            feedbackAnim.SetBool(correct, false);
        }
        feedbackAnim.SetBool(incorrect, true);
        animIncorrectPlaying = true;
        yield return new WaitForSeconds(despawnTime);
        feedbackAnim.SetBool(incorrect, false);
        animIncorrectPlaying = false;
    }
}

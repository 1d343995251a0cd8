/*
 * Keeps an uppercase flag for the on-screen keyboard that each press flips, and shows the matching
 * on or off sprite; other code reads the flag through Uppercase.
 */
using UnityEngine;
using UnityEngine.UI;

public class OSKUppercaseButton : MonoBehaviour
{
    [SerializeField] private Sprite uppercaseOn;
    [SerializeField] private Sprite uppercaseOff;
    [SerializeField] private Image uppercaseImage;

    private bool uppercase;

    public bool Uppercase { get => uppercase; }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// The flag starts false, so the first press turns uppercase on.
    /// </summary>
    public void UppercaseInput()
    {
        if (uppercase == true)
        {
            uppercase = false;
            uppercaseImage.sprite = uppercaseOff;
        }
        else
        {
            uppercase = true;
            uppercaseImage.sprite = uppercaseOn;
        }
    }
}

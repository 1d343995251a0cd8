/*
 * Shows the round timer, the round number label and a hearts image for the player, updated by
 * callers through the three public setters. Start checks the Inspector wiring once and only logs
 * an error, so play continues even when something is unassigned. The hearts setter reads the
 * upgrade manager's active upgrade on every call to choose between a four-sprite set (zero to
 * three hearts) and a six-sprite set (zero to five hearts). In both sets index 0 is the
 * full-hearts image, and the index rises as hearts are lost.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GUIWrangler : MonoBehaviour
{
    [SerializeField] private Text roundTimerUI = null;
    [SerializeField] private Text roundNumberUI = null;
    [SerializeField] private UpgradesManager upgradeManager = null;
    [SerializeField] private DialogueUI dialogueUI = null;

    [SerializeField] private Image heartsUI = null;

    [SerializeField] private Sprite[] heartImagesThree = null;
    [SerializeField] private Sprite[] heartImagesFive = null;

    private void Start()
    {
        // Each sprite array needs one image per possible heart count, zero included: 0–3 gives 4
        // images, and 0–5 gives 6.
        if (!roundTimerUI || !roundNumberUI || !heartsUI ||
            heartImagesThree.Length != 4 || heartImagesFive.Length != 6)
        {
            Debug.LogError("GUIWrangler is missing Inspector assignments!");
        }
    }

    public void setRoundTimerValue(float timeLeft)
    {
        // Zero or a negative time shows a fixed "0.0s" instead of a negative value.
        if (timeLeft <= 0)
        {
            roundTimerUI.text = "0.0s";
            return;
        }

        // Rounds to two decimals, and ToString drops trailing zeros. For example, 12.3456 becomes
        // "12.35s" and 12.5 becomes "12.5s".
        double timeRounded = Math.Round(timeLeft, 2);
        roundTimerUI.text = timeRounded.ToString() + "s";
    }

    public void setRoundNumber(int roundNumber)
    {
        // The value from GetRound is joined directly in front of the number, with no separator
        // added here.
        roundNumberUI.text = dialogueUI.GetRound() + roundNumber.ToString();
    }

    public void setHeartsValue(int hearts)
    {
        // The five-heart sprite set is used only while PowerUp3 is the active upgrade. Any other
        // upgrade, or none, falls back to the three-heart set.
        if (upgradeManager.ActiveUpgrade == UpgradesManager.Upgrade.PowerUp3) // PowerUp3 - 5 hearts
        {
            // The full count is checked first. After that, the index is five minus the hearts
            // left, so 2 hearts selects heartImagesFive[3].
            if (hearts == Player.MAX_HEARTS_POWERUP3)
            {
                heartsUI.overrideSprite = heartImagesFive[0];
            }
            else if (hearts == 0)
            {
                heartsUI.overrideSprite = heartImagesFive[5];
            }
            else if (hearts == 1)
            {
                heartsUI.overrideSprite = heartImagesFive[4];
            }
            else if (hearts == 2)
            {
                heartsUI.overrideSprite = heartImagesFive[3];
            }
            else if (hearts == 3)
            {
                heartsUI.overrideSprite = heartImagesFive[2];
            }
            else if (hearts == 4)
            {
                heartsUI.overrideSprite = heartImagesFive[1];
            }
            else
            {
                // Counts outside the handled values, such as -1, only log this error and leave the
                // current sprite showing.
                Debug.LogError("GUIWrangler.setHeartsValue() given bad hearts count of " + hearts);
            }
        }
        else // regular 3 hearts
        {
            // The index is three minus the hearts left, so 1 heart selects heartImagesThree[2].
            if (hearts == Player.MAX_HEARTS)
            {
                heartsUI.overrideSprite = heartImagesThree[0];
            }
            else if (hearts == 0)
            {
                heartsUI.overrideSprite = heartImagesThree[3];
            }
            else if (hearts == 1)
            {
                heartsUI.overrideSprite = heartImagesThree[2];
            }
            else if (hearts == 2)
            {
                heartsUI.overrideSprite = heartImagesThree[1];
            }
            else
            {
                Debug.LogError("GUIWrangler.setHeartsValue() given bad hearts count of " + hearts);
            }
        }
    }
}

/*
 * Plays the title logo animation and locks the main menu meanwhile. PlayLogoAnim starts a
 * coroutine that disables all ten menu buttons, then fires the Start trigger on the logo and both
 * star animators. The coroutine re-enables the same buttons once its counter passes 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NinjasLogoAnims : MonoBehaviour
{
    [SerializeField]
    private Animator NinjasLogo;

    [SerializeField]
    private Animator NinjaStarTop;

    [SerializeField]
    private Animator NinjaStarBottom;

    [SerializeField]
    private Button fightButton;

    [SerializeField]
    private Button dojoButton;

    [SerializeField]
    private Button leaderboardButton;

    [SerializeField]
    private Button creditsButton;

    [SerializeField]
    private Button tutorialButton;

    [SerializeField]
    private Button missionPanelButton;

    [SerializeField]
    private Button achievementButton;

    [SerializeField]
    private Button languageButton;

    [SerializeField]
    private Button musicButton;

    [SerializeField]
    private Button audioButton;

    /// <summary>
    /// Passed to the coroutine as its timer. A larger value makes the counter advance more slowly,
    /// which keeps the buttons locked longer.
    /// </summary>
    private float timerInteractable = 2f;

    public void PlayLogoAnim()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so the buttons are
        // already disabled when the triggers fire.
        StartCoroutine(MenuButtonsInteractable(timerInteractable));

        NinjaStarTop.SetTrigger("Start");
        NinjaStarBottom.SetTrigger("Start");
        NinjasLogo.SetTrigger("Start");
    }

    private IEnumerator MenuButtonsInteractable(float timer)
    {
        fightButton.interactable = false;
        dojoButton.interactable = false;
        leaderboardButton.interactable = false;
        creditsButton.interactable = false;
        tutorialButton.interactable = false;
        missionPanelButton.interactable = false;
        achievementButton.interactable = false;
        languageButton.interactable = false;
        musicButton.interactable = false;
        audioButton.interactable = false;

        float t = 0.0f;
        // With a timer of 2, rate is 0.5. Each pass adds half of Time.deltaTime to t and then
        // waits that same amount before the next check.
        float rate = (1.0f / timer);

        while (t <= 1.0f)
        {
            t += rate * Time.deltaTime;

            yield return new WaitForSeconds(rate * Time.deltaTime);
        }

        fightButton.interactable = true;
        dojoButton.interactable = true;
        leaderboardButton.interactable = true;
        creditsButton.interactable = true;
        tutorialButton.interactable = true;
        missionPanelButton.interactable = true;
        achievementButton.interactable = true;
        languageButton.interactable = true;
        musicButton.interactable = true;
        audioButton.interactable = true;
    }
}

/*
 * Writes the coin, star and XP amounts passed in by the caller into three text fields, pairing
 * coins and stars with labels taken from DialogueUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardsPanel : MonoBehaviour
{
    [SerializeField] Text coinsRewardText;
    [SerializeField] Text starsRewardText;
    [SerializeField] Text xpRewardText;

    [SerializeField] DialogueUI dialogueUI;

    public void UpdateRewardsText(int coins, int stars, int xp) //updates text fields of rewards earned
    {
        coinsRewardText.text = "x " + coins.ToString() + " " + dialogueUI.GetCoinText();

        if (stars == 1) { starsRewardText.text = "x " + stars.ToString() + " " + dialogueUI.GetStarTxt(); }
        else { starsRewardText.text = "x " + stars.ToString() + " " + dialogueUI.GetStarTxt(); }

        // XP takes a fixed suffix rather than a DialogueUI label, so 40 shows as "x 40 XP".
        xpRewardText.text = "x " + xp.ToString() + " XP";
    }
}

/*
 * Fills and animates a level-up panel. UpdateLevelText writes the level title, coin reward and
 * message. For levels above 15 it shows the all-unlocked text; otherwise it lists powerup,
 * character, accessory and arena unlocks, putting DialogueUI's localized none texts in place of
 * empty markers. SlidePanelIn and SlidePanelOut fire animator triggers. SlidePanelIn also plays
 * the achievement clip through the AudioManager found in Start, so it needs Start to have run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour
{
    [SerializeField]
    Text LevelText;

    [SerializeField]
    Text MessageText;

    [SerializeField]
    Text RewardCoinText;

    [SerializeField]
    Text RewardPowerupText;

    [SerializeField]
    Text UnlockCharacterText;

    [SerializeField]
    Text UnlockAccessoryText;

    [SerializeField]
    Text UnlockArenaText;

    [SerializeField]
    Text AllUnlockedText;

    [SerializeField]
    GameObject UnlocksObject;

    AudioManager audioManager;

    [SerializeField]
    AudioItem audioPanelItem;

    [SerializeField]
    Animator panelAnimator;

    [SerializeField]
    Button continueButton;

    [SerializeField]
    DialogueUI dialogueUI;

    void Start()
    {
        // Looks up the scene object named AudioManager by name. If no such object exists,
        // GetComponent is called on null and Start throws.
        GameObject audioGameObject = GameObject.Find("AudioManager");
        audioManager = audioGameObject.GetComponent<AudioManager>();
    }

    public void UpdateLevelText(int level, string CoinReward, string PowerupReward, string UnlockChar1, string UnlockChar2, string UnlockAcc1, string UnlockAcc2, string UnlockArena, string message)
    {
        // For example, level 4 gives the DialogueUI level label followed by " 4". The coin line
        // reads "x 50" followed by the coin label.
        LevelText.text = dialogueUI.GetLevelText() + " " + level.ToString();

        RewardCoinText.text = "x " + CoinReward + " " + dialogueUI.GetCoinText();

        MessageText.text = message;

        // Above level 15 the unlock lines are hidden rather than filled, so their earlier text is
        // left as it was.
        if (level > 15)
        {
            RewardPowerupText.text = dialogueUI.GetNoPowerupText();

            AllUnlockedText.enabled = true;

            UnlocksObject.SetActive(false);
        }

        else
        {
            AllUnlockedText.enabled = false;

            UnlocksObject.SetActive(true);

            //Powerup UNLOCKS
            RewardPowerupText.text = "";

            // An empty string, "None" or "Aucun Déverrouillé" all count as no reward here and in
            // the checks below.
            if (PowerupReward == "" || PowerupReward == "None" || PowerupReward == "Aucun Déverrouillé")
            {
                RewardPowerupText.text = dialogueUI.GetNoPowerupText();
            }
            else
            {
                RewardPowerupText.text = PowerupReward;
            }

            //Character UNLOCKS
            UnlockCharacterText.text = "";

            // Both slots empty gives the none text. An empty second slot shows only the first
            // name. Otherwise both names are joined, for example "A, B".
            if ((UnlockChar1 == "" && UnlockChar2 == "") || (UnlockChar1 == "None" && UnlockChar2 == "None") || (UnlockChar1 == "Aucun Déverrouillé" && UnlockChar2 == "Aucun Déverrouillé"))
            {
                UnlockCharacterText.text = dialogueUI.GetNoneUnlockedText();
            }

            else if (UnlockChar2 == "" || UnlockChar2 == "None" || UnlockChar2 == "Aucun Déverrouillé")
            {
                UnlockCharacterText.text = UnlockChar1;
            }

            else
            {
                UnlockCharacterText.text = UnlockChar1 + ", " + UnlockChar2;
            }

            //Accessory UNLOCKS
            UnlockAccessoryText.text = "";

            // Accessories also treat "No Accessory" and "Pas d'Accessoire" as empty, in addition
            // to the markers used for characters.
            if ((UnlockAcc1 == "" && UnlockAcc2 == "") || (UnlockAcc1 == "None" && UnlockAcc2 == "None") || (UnlockAcc1 == "No Accessory" && UnlockAcc2 == "No Accessory") || (UnlockAcc1 == "Pas d'Accessoire" && UnlockAcc2 == "Pas d'Accessoire") || (UnlockAcc1 == "Aucun Déverrouillé" && UnlockAcc2 == "Aucun Déverrouillé"))
            {
                UnlockAccessoryText.text = dialogueUI.GetNoneUnlockedText();
            }

            else if (UnlockAcc2 == "" || UnlockAcc2 == "None" || UnlockAcc2 == "No Accessory" || UnlockAcc2 == "Pas d'Accessoire" || UnlockAcc2 == "Aucun Déverrouillé")
            {
                UnlockAccessoryText.text = UnlockAcc1;
            }

            else
            {
                UnlockAccessoryText.text = UnlockAcc1 + ", " + UnlockAcc2;
            }

            //Arena UNLOCKS
            if (UnlockArena == "" || UnlockArena == "None" || UnlockArena == "Aucun Déverrouillé")
            {
                UnlockArenaText.text = dialogueUI.GetNoneUnlockedText();
            }
            else
            {
                UnlockArenaText.text = UnlockArena;
            }
        }
    }

    public void SlidePanelOut()
    {
        panelAnimator.SetTrigger("SlideOut");
    }

    public void SlidePanelIn()
    {
        panelAnimator.SetTrigger("SlideIn");

        // Uses audioManager, which is only assigned in Start.
        audioPanelItem.PlaySound(audioManager.achievementSoundClip);
    }
}

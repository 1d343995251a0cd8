/*
 * Represents one mission entry in the UI. Its properties write the description, icons and target
 * and current counts straight into child components, and store the item's key, mission type and UI
 * state. CompleteState and IncompleteState set the state and swap which of the complete and
 * incomplete objects is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
    [SerializeField]
    private Text descriptionText;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image difficulty;

    [SerializeField]
    private Text targetValueText;

    [SerializeField]
    private Text currValueText;

    private string itemEnum;
    private MissionsManager.MissionType missionType;
    private MissionsManager.MissionItemUIState buttonState;

    [SerializeField]
    GameObject incompleteObject;

    [SerializeField]
    GameObject completeObject;

    public string Description
    {
        get => descriptionText.text;
        set => descriptionText.text = value;
    }

    public Sprite Icon
    {
        get => icon.sprite;
        set => icon.sprite = value;
    }

    public Sprite Difficulty
    {
        get => difficulty.sprite;
        set => difficulty.sprite = value;
    }

    public int TargetValue
    {
        // Reads the value back from the label, so int.Parse throws if the text is not a plain
        // integer. CurrValue below behaves the same way.
        get => int.Parse(targetValueText.text);
        set => targetValueText.text = value.ToString();
    }

    public int CurrValue
    {
        get => int.Parse(currValueText.text);
        set => currValueText.text = value.ToString();
    }

    public string ItemEnum
    {
        get => itemEnum;
        set => itemEnum = value;
    }

    public MissionsManager.MissionType MissionType
    {
        get => missionType;
        set => missionType = value;
    }

    /// <summary>
    /// Setting this only stores the value. The complete and incomplete objects change only through
    /// CompleteState or IncompleteState.
    /// </summary>
    public MissionsManager.MissionItemUIState itemButtonState
    {
        get => buttonState;
        set => buttonState = value;
    }

    private void ChangeButtonState()
    {
        // Any state other than Incomplete or Complete leaves both objects as they were.
        if (buttonState == MissionsManager.MissionItemUIState.Incomplete)
        {
            incompleteObject.SetActive(true);
            completeObject.SetActive(false);
        }

        else if (buttonState == MissionsManager.MissionItemUIState.Complete)
        {
            completeObject.SetActive(true);
            incompleteObject.SetActive(false);
        }
    }

    public void CompleteState()
    {
        buttonState = MissionsManager.MissionItemUIState.Complete;
        ChangeButtonState();
    }

    public void IncompleteState()
    {
        buttonState = MissionsManager.MissionItemUIState.Incomplete;
        ChangeButtonState();
    }
}

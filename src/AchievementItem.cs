using UnityEngine;
using UnityEngine.UI;

//This script is attached to prefab AchievementItem, which MissionsManager shows for a moment when a mission is completed.

public class AchievementItem : MonoBehaviour
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text descriptionText;

    public string Title
    {
        get => titleText.text;
        set => titleText.text = value;
    }

    public string Description
    {
        get => descriptionText.text;
        set => descriptionText.text = value;
    }
}

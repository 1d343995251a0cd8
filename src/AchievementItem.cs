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
        set { titleText.text = value; }
    }

    public string Description
    {
        set { descriptionText.text = value; }
    }
}

/*
 * Binds a leaderboard row's icon and three numeric labels to properties. The int getters parse the
 * label text back, so int.Parse throws if a label holds anything other than an integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardItem : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text RankText;

    [SerializeField]
    private Text AccuracyText;

    [SerializeField]
    private Text DefeatText;

    public Sprite Icon
    {
        get => icon.sprite;
        set => icon.sprite = value;
    }

    public int Rank
    {
        get => int.Parse(RankText.text);
        set => RankText.text = value.ToString();
    }

    public int Accuracy
    {
        get => int.Parse(AccuracyText.text);
        set => AccuracyText.text = value.ToString();
    }

    public int Defeat
    {
        get => int.Parse(DefeatText.text);
        set => DefeatText.text = value.ToString();
    }
}

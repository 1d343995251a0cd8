using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-round score board. Each property keeps its value only in its Text label, so a read parses
/// back whatever was last shown.
/// </summary>
public class GameOverPanel : MonoBehaviour
{
    [SerializeField]
    private GameLoop gameloop;

    [SerializeField]
    private Text NinjasDefeatText;

    [SerializeField]
    private Text WordStreakText;

    [SerializeField]
    private Text accurracyText;

    [SerializeField]
    private Text coinsCollectedText;

    /// <summary>
    /// Number of ninjas defeated in a round of game play. Amount displays on GameOverPanel score board.
    /// </summary>
    public int NinjasDefeated
    {
        // int.Parse throws FormatException if the label holds non-numeric text, such as an editor
        // placeholder, because the setter has not run yet.
        get { return int.Parse(NinjasDefeatText.text); }
        set { NinjasDefeatText.text = value.ToString(); }
    }

    /// <summary>
    ///  Number of correct words a player types in a row (without being interrupted by pressing the wrong key). Amount displays on GameOverPanel score board.
    /// </summary>
    public int WordStreak
    {
        get { return int.Parse(WordStreakText.text); }
        set { WordStreakText.text = value.ToString(); }
    }

    /// <summary>
    ///  Calculates the accuracy of a player's key board presses in a round of game play. Amount displays on GameOverPanel score board.
    /// </summary>
    public string Accuracy
    {
        // Stored and returned as raw text with no parsing, so any format the caller writes reads
        // back unchanged.
        get { return accurracyText.text; }
        set { accurracyText.text = value; }
    }

    /// <summary>
    ///  Amount of in game coins earned during round of game play. Amount displays on GameOverPanel score board.
    /// </summary>
    public int CoinsEarned
    {
        get { return int.Parse(coinsCollectedText.text); }
        set { coinsCollectedText.text = value.ToString(); }
    }
}

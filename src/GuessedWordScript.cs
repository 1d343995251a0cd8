/*
 * Displays a word popup built from a label, a starburst sprite and a KO sprite. Update slides the
 * label from startPos to endPos over maxTime seconds. StartKO plays the KO sound and animations
 * only when showKO is set. IsPlaying reports whether any of the three animations is still running,
 * and Hide deactivates all three parts.
 */
using UnityEngine;

public class GuessedWordScript : MonoBehaviour
{
    public enum State
    {
        Lose,
        Win,
        Trap
    }
	
    /// <summary>
    /// The time the label takes to move from its start to its end position.
    /// </summary>
    float maxTime = 0.2f;

    /// <summary>
    /// The current state of the word
    /// </summary>
    State currState = State.Win;

    public UILabel label;
    public UISprite starburst;
    public UISprite ko;

    public Camera mainCamera;
    public Camera guiCamera;

    /// <summary>
    /// Colour tags indexed in the order of the State values, so the array needs one entry per
    /// State.
    /// </summary>
    string[] stateColor = { "[FF0000]", "[2abdFF]", "[FF0000]" };

    private float previousAlpha;

    private Vector3 startPos;
    private Vector3 endPos;

    private float time;

    private bool showKO;

    void Start()
    {
    }

    public void Trigger(Vector3 p_vPos, string p_strWord, bool p_bKO)
    {
    }

    public bool IsPlaying()
    {        
        return label.GetComponent<Animation>().isPlaying || 
            starburst.GetComponent<Animation>().isPlaying ||
            ko.GetComponent<Animation>().isPlaying;
    }

    void Update()
    {
        // Once time reaches maxTime it is clamped there and the label rests at endPos; for
        // example, at time 0.1 of 0.2 the label sits halfway between the two positions.
        if (time < maxTime)
        {
            time += Time.deltaTime;

            if (time >= maxTime)
            {
                time = maxTime;
            }
            
            label.transform.localPosition = Vector3.Lerp(startPos, endPos, time / maxTime);
        }
    }

    public void StartKO()
    {
        if (showKO)
        {
            ManagerBase<FightManager>.GetInstance().PlayAudio("Round/sfx_round_KO", Vector3.zero, 1.0f);
            ko.gameObject.SetActive(true);
            starburst.gameObject.SetActive(true);
            ko.GetComponent<Animation>().Play("KO");
            starburst.GetComponent<Animation>().Play("starburst");
        }
    }

    public void StartMove()
    {
    }

    public void Hide() { ko.gameObject.SetActive(false); starburst.gameObject.SetActive(false); label.gameObject.SetActive(false); }
}

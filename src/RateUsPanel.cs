/*
 * Keeps a persisted "rated" flag in PlayerPrefs and drives a rate prompt panel. Start loads the
 * stored string, and UpdateRated writes the flag and re-reads it into the cached field. The button
 * handlers open the store page, mark the game rated and show thanks, or close the panel and note
 * it was asked this session.
 */
using UnityEngine;

public class RateUsPanel : MonoBehaviour
{
    public static string ratedKey = "rated";

    public static string ratedYes = "yes";
    public static string ratedNo = "no";
    [SerializeField] private string ratedString = ratedNo;

    private bool askedThisSession = false;
    public bool AskedThisSession { get { return askedThisSession; } }

    [SerializeField] private GameObject thanksText;
    [SerializeField] private GameObject panel;

    public enum ChosenPlatform
    {
        unselected,
        ios,
        android,
        steam,
        windows
    }

    void Start()
    {
        ratedString = PlayerPrefs.GetString(ratedKey, ratedNo);
    }

    public void OpenPanel()
    {
        thanksText.SetActive(false);
        panel.SetActive(true);
    }

    public bool CheckIfRated()
    {
        bool rated = false;
        // Only the exact ratedYes string counts as rated; any other stored value reads as not
        // rated.
        if (ratedString == ratedYes)
        {
            rated = true;
        }

        // Writes the result back, so an unrecognised stored string becomes ratedNo.
        UpdateRated(rated);
        return rated;
    }

    public void UpdateRated(bool isRated)
    {
        if (isRated)
        {
            PlayerPrefs.SetString(ratedKey, ratedYes);
        }
        else
        {
            PlayerPrefs.SetString(ratedKey, ratedNo);
        }

        ratedString = PlayerPrefs.GetString(ratedKey, ratedNo);
        Debug.Log("RateUsPanel :: has player rated game? - " + ratedString);
    }

    #region Button Functions
    public void RateUsButton()
    {
        Application.OpenURL("market://details?id=com.example.app");

        UpdateRated(true);
        thanksText.SetActive(true);
    }

    public void ClosePanelButton()
    {
        panel.SetActive(false);
        // Held only in memory, so it starts false again each time the component is created.
        askedThisSession = true;
    }
    #endregion

}

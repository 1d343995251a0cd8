/*
 * Holds the loading-screen objects and exposes them through properties for other code to drive:
 * the loading panel, the progress slider and text, and the black fade screen with its image and
 * animator. It has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    //Loading
    [Header("Loading Visuals")]

    [SerializeField]
    private GameObject loadingScreen;
    public GameObject LoadScreen { get => loadingScreen; set => loadingScreen = value; }

    [SerializeField]
    private Slider slider;
    public Slider SliderItem { get => slider; set => slider = value; }

    //Fading
    [Header("Fading Visuals")]

    [SerializeField]
    private GameObject blackScreen;
    public GameObject BlackScreen { get => blackScreen; set => blackScreen = value; }

    [SerializeField]
    private Image blackimage;
    public Image BlackImage { get => blackimage; set => blackimage = value; }

    [SerializeField]
    private Animator blackScreenAnim;
    public Animator BlackScreenAnim { get => blackScreenAnim; set => blackScreenAnim = value; }

    [SerializeField]
    private Text progressText;
    /// <summary>
    /// Read-only, unlike the other properties.
    /// </summary>
    public Text ProgressText { get => progressText; }
}

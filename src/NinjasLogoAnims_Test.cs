/*
 * Fires the Start trigger on the logo and both star animators as soon as the object starts,
 * without the menu-button locking that NinjasLogoAnims does.
 */
using UnityEngine;
using UnityEngine.UI;

public class NinjasLogoAnims_Test : MonoBehaviour
{
    [SerializeField]
    private Animator NinjasLogo;

    [SerializeField]
    private Animator NinjaStarTop;

    [SerializeField]
    private Animator NinjaStarBottom;

    private float timerInteractable = 2f;

    void Start()
    {
        PlayLogoAnim();
    }

    public void PlayLogoAnim()
    {
        NinjaStarTop.SetTrigger("Start");
        NinjaStarBottom.SetTrigger("Start");
        NinjasLogo.SetTrigger("Start");
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimationDebug : MonoBehaviour
{
    [SerializeField] private Player thePlayer;
    [SerializeField] private Animator animator;

    public void doAttack(int attackNumber)
    {
        // The parameter name is "Attack" plus the number, so 2 gives "Attack2". The Animator must
        // define a bool with exactly that name.
        string s = "Attack" + attackNumber;
        Debug.Log("Setting '" + s + "' to true");

        animator.SetBool(s, true);
    }
    public void doAttackTrigger(int attackNumber)
    {
        animator.SetTrigger("AttackTrigger");
    }

    // Starts the combat idle animation
    //    Sort of a weird name, but we must have a specific function that enables this animation
    public void doGameIdle()
    {
        animator.SetBool("GameStarted", true);
    }

    // Starts the "waiting on enemy" animation
    //    Again, a weird name, but this animation is hard coded to play in the transition
    public void doMainMenuIdle()
    {
        animator.SetBool("GameStarted", false);
    }
}

using UnityEngine;

/// <summary>
/// Plays a clip of its object's Animation, e.g. the ninja game's start animation.
/// </summary>
public class AnimationPlayer : MonoBehaviour
{
    [SerializeField] string animationName;

    public void Play()
    {
        GetComponent<Animation>().Play(animationName);
    }

    public bool isPlaying()
    {
        return GetComponent<Animation>().isPlaying;
    }
}

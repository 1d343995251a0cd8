/*
 * Restarts a particle system: clears its particles, then plays it if it is not already playing.
 */
using UnityEngine;

public class ParticleSystemEnabler : MonoBehaviour
{
    [SerializeField] private ParticleSystem ps;

    public void PlayPS()
    {
        ps.Clear();
        if (ps.isPlaying == false)
        {
            ps.Play();
        }
    }
}

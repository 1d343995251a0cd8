using UnityEngine;

/// <summary>
/// The pow (hit) or block effect of a character: plays or stops the particle systems of its object.
/// </summary>
public class HitEffectsScript : MonoBehaviour
{
    public void Play()
    {
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
        {
            particles.Play();
        }
    }

    public void Stop()
    {
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
        {
            particles.Stop();
        }
    }
}

using UnityEngine;

/// <summary>
/// Both particle objects must carry a ParticleEnabler, or playing them throws.
/// </summary>
public class CoinParticles : MonoBehaviour
{
    [SerializeField] private GameObject psCoinCollect;
    [SerializeField] private GameObject psCoinSpawn;

    // Plays the particles for collecting a coin
    public void PlayCollectPS()
    {
        psCoinCollect.GetComponent<ParticleEnabler>().PlayPs();
    }

    // Plays the particles for spawning a coin
    public void PlaySpawnPS()
    {
        psCoinSpawn.GetComponent<ParticleEnabler>().PlayPs();
    }
}

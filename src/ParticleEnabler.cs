using UnityEngine;

public class ParticleEnabler : MonoBehaviour
{
    [SerializeField] ParticleSystem ps;

    // Start is called before the first frame update
    void Start()
    {
        if (ps == null)
        {
            Debug.Log("ParticleEnabler :: " + gameObject.name + " ps is null.");
        }
    }

    public void PlayPs()
    {
        // ps must be assigned. Start only logs when it is missing, so this throws.
        ps.Play();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the ninja game's pickupables and keeps track of the ones still waiting to be collected.
/// </summary>
public class PickupManager : ManagerBase<PickupManager>
{
    // One prefab (with a Pickupable) per Pickupable.PickupType, in its order
    [SerializeField] GameObject[] pickupablePrefabs;

    List<GameObject> pickupables = new List<GameObject>();

    public void Spawn(Pickupable.PickupType p_eType, Vector3 p_vPos, string p_strReason)
    {
        GameObject pickupable = Instantiate(pickupablePrefabs[(int)p_eType], p_vPos, Quaternion.identity);
        // coins spilled by a hit are lost: they go without being counted
        pickupable.GetComponent<Pickupable>().Lost = p_strReason == "LostInNinjas";
        pickupables.Add(pickupable);
        Debug.Log("PickupManager :: spawned a " + p_eType + " (" + p_strReason + ")");
    }

    public int CurrentNumberOfPickables()
    {
        pickupables.RemoveAll(pickupable => pickupable == null);
        return pickupables.Count;
    }

    public void ClearPickupables()
    {
        foreach (GameObject pickupable in pickupables)
        {
            Destroy(pickupable);
        }
        pickupables.Clear();
    }
}

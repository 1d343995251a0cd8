/*
 * Base class for minigame modes. Subclasses override the empty InitMode, ExitMode, GotPickupable
 * and OnHit hooks, and they get the shared FightManager plus a helper that places UI over world
 * positions.
 */
using UnityEngine;

/// <summary>
/// Base class for minigames. Inherit from this for your mode
/// </summary>
public class GenericGameMode : MonoBehaviour
{
    private Camera mainCamera;
    private Camera guiCamera;

    [Tooltip("E.g. for NinjasUICanvas object in MiniGame screne, drag and drop MiniGame child object here.")]
    [SerializeField]
    private MainGameScreen mainGameScreen;

    protected FightManager fightManager
    {
        get
        {
            return ManagerBase<FightManager>.GetInstance();
        }
    }

    public MainGameScreen MainGameScreen
    {
        get { return mainGameScreen; }
    }

    /// <summary>
    /// Call this once
    /// </summary>
    public void Init()
    {
    }

    virtual public void InitMode()
    {

    }

    virtual public void ExitMode()
    {

    }

    virtual public void GotPickupable( Pickupable.PickupType p_eType)
    {
        
    }

    virtual public void OnHit(FightManager.Characters p_eCharacter, Vector3 p_vPos, bool p_bFinish)
    {

    }

    /// <summary>
    /// Converts a world point to screen pixels and shifts y down by the GUI camera's height. It
    /// then clamps x so an element of p_vRelativeSize scaled by p_vLocalSize stays inside the main
    /// camera (width 100 in an 800-wide view keeps x between 50 and 750), and makes the result
    /// relative to this object's local position.
    /// </summary>
    public Vector3 worldToScreenSpace(Vector3 p_vWorldSpace, Vector2 p_vRelativeSize, Vector3 p_vLocalSize)
    {
        // The cameras are looked up by name on first use and then cached.
        if (guiCamera == null) { guiCamera = GameObject.Find("Gui Camera").GetComponent<Camera>(); }
        if (mainCamera == null) { mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>(); }
        Vector3 vScreenSpace = mainCamera.WorldToScreenPoint(p_vWorldSpace);
        vScreenSpace.y -= guiCamera.pixelHeight;
        if (p_vRelativeSize != Vector2.zero && p_vLocalSize != Vector3.zero)
        {
            p_vRelativeSize.x *= p_vLocalSize.x;
            p_vRelativeSize.y *= p_vLocalSize.y;
            vScreenSpace.x = Mathf.Clamp(vScreenSpace.x, mainCamera.pixelRect.x + p_vRelativeSize.x / 2, mainCamera.pixelRect.x + mainCamera.pixelRect.width - p_vRelativeSize.x / 2);
        }
        vScreenSpace -= gameObject.transform.localPosition;
        return vScreenSpace;
    }
}

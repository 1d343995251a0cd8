/*
 * A game mode that runs the shared Init on Awake and does nothing else; its setup, per-frame,
 * pickup and hit handlers are all empty.
 */
using UnityEngine;

public class CFuSaysScript : GenericGameMode
{
    void Awake()
    {
        Init();
    }

    void Start()
    {
        
    }
    
    public override void InitMode()
    {
    }    
	
    void Update()
    {

    }

    #region PickUp Interface
    public override void GotPickupable(Pickupable.PickupType p_eType)
    {
    }
    #endregion

    #region Fight Overrides
    public override void OnHit(FightManager.Characters p_eCharacter, Vector3 p_vPos, bool p_bFinish)
    {
    }
    #endregion

}

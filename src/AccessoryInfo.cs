using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of FightManager's accessory table: its asset, the bone it goes on and where it sits there.
/// characterData can override the placement for an avatar's body.
/// </summary>
public class AccessoryInfo
{
    // Same order as FightManager's accessoryInfo table, which is indexed by it
    public enum AccessoryType
    {
        None,
        TopHat,
        Aviators,
        CowboyHat,
        ConstructionHat,
        TruckerHat,
        FezHat,
        FeatherHat,
        PandaHat,
        PoliceHat,
        SailorHat,
        WizardHat,
        PotterGlasses,
        GagaGlasses,
        KanyeGlasses,
        DisguiseGlasses,
        CyclopsGlasses,
        ComputerHead
    }

    public string m_strAssetName;
    public string m_strBone;

    Vector3 m_vScale;
    Vector3 m_vOffset;
    Quaternion m_qRotation;

    Dictionary<CharacterScript.AvatarTypes, Vector3> scaleOverrides = new Dictionary<CharacterScript.AvatarTypes, Vector3>();
    Dictionary<CharacterScript.AvatarTypes, Vector3> offsetOverrides = new Dictionary<CharacterScript.AvatarTypes, Vector3>();
    Dictionary<CharacterScript.AvatarTypes, Quaternion> rotationOverrides = new Dictionary<CharacterScript.AvatarTypes, Quaternion>();

    public AccessoryInfo(AccessoryType p_eType, string p_strAssetName, string p_strBone, Vector3 p_vScale, Vector3 p_vOffset, Quaternion p_qRotation)
    {
        m_strAssetName = p_strAssetName;
        m_strBone = p_strBone;
        m_vScale = p_vScale;
        m_vOffset = p_vOffset;
        m_qRotation = p_qRotation;
    }

    public void OverrideScale(CharacterScript.AvatarTypes p_eBody, Vector3 p_vScale)
    {
        scaleOverrides[p_eBody] = p_vScale;
    }

    public void OverrideOffset(CharacterScript.AvatarTypes p_eBody, Vector3 p_vOffset)
    {
        offsetOverrides[p_eBody] = p_vOffset;
    }

    public void OverrideQuaternion(CharacterScript.AvatarTypes p_eBody, Quaternion p_qRotation)
    {
        rotationOverrides[p_eBody] = p_qRotation;
    }

    /// <summary>
    /// Places the accessory on its bone, with the body's override where characterData has one
    /// </summary>
    public void UpdateTransform(GameObject p_Accessory, CharacterScript.AvatarTypes p_eBody)
    {
        Vector3 scale;
        Vector3 offset;
        Quaternion rotation;

        if (!scaleOverrides.TryGetValue(p_eBody, out scale))
        {
            scale = m_vScale;
        }
        if (!offsetOverrides.TryGetValue(p_eBody, out offset))
        {
            offset = m_vOffset;
        }
        if (!rotationOverrides.TryGetValue(p_eBody, out rotation))
        {
            rotation = m_qRotation;
        }

        p_Accessory.transform.localScale = scale;
        p_Accessory.transform.localPosition = offset;
        p_Accessory.transform.localRotation = rotation;
    }
}

using UnityEngine;

public class WeaponQualityWrapper : ScriptableObject
{
    /// <summary>
    /// The base wrapper returns null, so a wrapper asset of this plain type adds a null entry to
    /// WeaponQualities.
    /// </summary>
    public virtual WeaponQuality GetWeaponQuality()
    {
        return null;
    }
}


//  Used to let us get Inspector variables out without having to worry about different generic types
//  CANNOT be serializeable
public class WeaponQualityWrapper<TWeaponQuality> : WeaponQualityWrapper
    where TWeaponQuality : WeaponQuality
{
    public TWeaponQuality WeaponQuality;

    /// <summary>
    /// Hands out a copy, so weapons made from the same asset do not share the quality's state.
    /// </summary>
    public override WeaponQuality GetWeaponQuality() { return this.WeaponQuality.GetCopy(); }
}

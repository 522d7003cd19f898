using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality
{
    [Header("Trigger Type (Read-Only)")]
    public TriggerType TriggerType;

    [Header("Text Fields (Read-Only)")]
    public string Name;
    public string Description;

    [Header("UI Icon")]
    public Sprite QualityIcon;

    /// <summary>
    /// A copy of the quality as it is set up, so each weapon keeps its own state on it.
    /// </summary>
    public WeaponQuality GetCopy()
    {
        return (WeaponQuality)MemberwiseClone();
    }

    //  This method needs to be overridden.
    public virtual List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        return new List<string>();
    }
}

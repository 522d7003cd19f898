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

    //  This method needs to be overridden.
    public virtual List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        return new List<string>();
    }
}

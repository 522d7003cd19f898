/*
 * Replaces the weapon's CriticalDamageModifier with the configured value rather than adding to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_Precision : WeaponQuality
{
    [Header("Configuration")]
    public float CriticalDamageModifier = 5;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // Because this is an assignment, repeated activations leave the modifier at the same
        // value, for example 5.
        weapon.CriticalDamageModifier = CriticalDamageModifier;

        return new List<string>();
    }
}

/*
 * Overwrites the weapon's crit chance with LockedCritRate, discarding any earlier bonus or
 * penalty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_GuidingMoonlight : WeaponQuality
{
    [Header("Configuration")]
    [Range(0, 1)]
    public float LockedCritRate = 0.3f;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // This is an assignment, not an addition: a rate of 0.5 becomes 0.3 with the default.
        weapon.CriticalStrikeChance = LockedCritRate;

        return new List<string>();
    }
}

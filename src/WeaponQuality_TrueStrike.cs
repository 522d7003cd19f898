/*
 * Converts the weapon's entire crit chance into flat bonus damage on both bounds and leaves crit
 * chance at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_TrueStrike : WeaponQuality
{
    [Header("Configuration")]
    [Range(0, 1)]
    public float CritPercentPerDamageBonus = 0.05f;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // Number of damage to increase by
        int bonusDamage = (int)(weapon.CriticalStrikeChance / CritPercentPerDamageBonus);

        // Zeroing comes after the division, so the conversion uses the old rate.
        weapon.CriticalStrikeChance = 0;
        weapon.MinDamage += bonusDamage;
        weapon.MaxDamage += bonusDamage;

        return new List<string>();
    }
}

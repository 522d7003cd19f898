/*
 * Adds CritRateBonus to the weapon's crit chance and MaxDamageBonus to its maximum damage on every
 * activation, leaving MinDamage as it is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_Extravagance : WeaponQuality
{
    [Header("Configuration")]
    public int MaxDamageBonus = 2;

    [Range(0, 1)]
    public float CritRateBonus = 0.1f;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // The result is not capped, so 0.95 plus 0.1 gives 1.05.
        weapon.CriticalStrikeChance += CritRateBonus;
        weapon.MaxDamage += MaxDamageBonus;

        return new List<string>();
    }
}

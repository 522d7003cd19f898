/*
 * Raises both ends of the weapon's damage range by BonusDamage on every activation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_BloodBlessing : WeaponQuality
{
    [Header("Configuration")]
    public int BonusDamage = 5;

    /// <summary>
    /// Shifting both bounds equally keeps the spread; with the default 5, a 3–7 range becomes 8–12.
    /// </summary>
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        weapon.MinDamage += BonusDamage;
        weapon.MaxDamage += BonusDamage;

        return new List<string>();
    }
}

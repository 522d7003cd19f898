/*
 * Raises the weapon's crit chance by CriticalIncreaseAmount, capped at 1, on each activation. When
 * the defender survives, it shows either the gain or a maxed banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_Momentum : WeaponQuality
{
    [Header("Configuration")]
    public float CriticalIncreaseAmount = 0.1f;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();

        // At or above 1, nothing is added and only the maxed banner can appear.
        if (weapon.CriticalStrikeChance < 1)
        {
            weapon.CriticalStrikeChance += CriticalIncreaseAmount;
            // The cap keeps the chance at 1: 0.95 plus 0.1 becomes 1.
            weapon.CriticalStrikeChance = Math.Min(1, weapon.CriticalStrikeChance);

            // damageDetails must be non-null and hold defenderHP, or the indexer throws.
            if (damageDetails["defenderHP"] > 0)
            {
                // only when it doesn't kill
                commands.Add(EffectCommandGenerator.Banner(string.Format("{0}\n+{1}% ", Name, Math.Round(CriticalIncreaseAmount * 100, 0))
                    + "Crit Rate"));
            }
        }
        else
        {
            if (damageDetails["defenderHP"] > 0)
            {
                // only when it doesn't kill
                commands.Add(EffectCommandGenerator.Banner(Name + "\nCrit Rate Maxed"));
            }
        }

        return commands;
    }
}

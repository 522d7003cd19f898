/*
 * Lowers the weapon's MinDamage and MaxDamage by DamageReductionAmount on each activation and
 * shows a banner while the defender survives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_DullBlade : WeaponQuality
{
    [Header("Configuration")]
    public int DamageReductionAmount = 1;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();

        string bannermsg = "Dmg Zeroed";
        // Each bound is tested before subtracting, so an amount larger than the bound takes it
        // below 0. With amount 1, MinDamage 0 and MaxDamage 2, only MaxDamage drops. The message
        // stays "Dmg Zeroed" only when neither bound is above 0.
        if (weapon.MinDamage > 0)
        {
            weapon.MinDamage -= DamageReductionAmount;
            bannermsg = string.Format("-{0} Dmg", DamageReductionAmount);
        }
        if (weapon.MaxDamage > 0)
        {
            weapon.MaxDamage -= DamageReductionAmount;
            bannermsg = string.Format("-{0} Dmg", DamageReductionAmount);
        }

        // damageDetails must be non-null and contain defenderHP, or the indexer throws.
        if (damageDetails["defenderHP"] > 0)
        {
            // only when it doesn't kill
            commands.Add(EffectCommandGenerator.Banner(Name + "\n" + bannermsg));
        }

        return commands;
    }
}

/*
 * Cuts the incoming damage total in damageDetails by up to DamageReductionAmount and reports the
 * blocked amount in a banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_CrescentGuard : WeaponQuality
{
    [Header("Configuration")]
    public int DamageReductionAmount = 2;
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();

        // Null details leave everything unchanged and emit no banner.
        if (damageDetails != null)
        {
            // Min keeps the total at or above zero: a total of 1 with amount 2 cuts only 1.
            int cutAmount = Math.Min(damageDetails["total"], DamageReductionAmount);
            damageDetails["total"] -= cutAmount;

            commands.Add(EffectCommandGenerator.Banner(string.Format("{0}\n Blocks {1} Dmg", Name, cutAmount)));
        }

        return commands;
    }
}

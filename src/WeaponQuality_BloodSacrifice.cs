/*
 * Costs the wielder HPLost hit points per activation and emits a banner and a damage command, but
 * only when the wielder keeps at least 1 HP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_BloodSacrifice : WeaponQuality
{
    [Header("Configuration")]
    public int HPLost = 1;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();
        // Strict greater-than skips the cost when HP would reach 0; for example, 3 HP with HPLost
        // 3 does nothing and returns no commands.
        if (wielder.CurrentHP > HPLost)
        {
            // minimum 1 HP enforcement
            wielder.CurrentHP -= HPLost;
            // The clamp also holds HP at or below MaxHP.
            wielder.CurrentHP = Mathf.Clamp(wielder.CurrentHP, 1, wielder.MaxHP);

            commands.Add(EffectCommandGenerator.BloodSacBanner(HPLost));
            commands.Add(EffectCommandGenerator.Damage(HPLost));
        }
        return commands;
    }
}

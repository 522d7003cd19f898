/*
 * On each hit with details, zeroes the damage total with probability MissChance and shows a miss
 * banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_Unwieldy : WeaponQuality
{
    [Header("Configuration")]
    [Range(0, 1)]
    public float MissChance = 0.3f;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        var commands = new List<string>();
        // Because of the short-circuit, no random number is drawn when damageDetails is null. With
        // MissChance 0.3, about 30% of hits are zeroed.
        if (damageDetails != null && UnityEngine.Random.Range(0f, 1f) < MissChance)
        {
            damageDetails["total"] = 0;
            commands.Add(EffectCommandGenerator.Banner(Name + "\nMissed!"));
        }
        return commands;
    }
}

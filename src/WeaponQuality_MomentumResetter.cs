/*
 * Captures the weapon's crit chance on its first activation and does nothing on the second. From
 * the third activation on, it restores that value and emits a reset banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_MomentumResetter : WeaponQuality
{
    /// <summary>
    /// -1 means nothing has been captured. A negative crit chance at capture keeps it unset, so the
    /// next call captures again.
    /// </summary>
    float RememberedValue = -1;
    bool ignoreOnce = true;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();

        if (RememberedValue < 0)
        {
            RememberedValue = weapon.CriticalStrikeChance;
        }
        else
        {
            // The call right after capture is skipped, so restoring starts with the third
            // activation.
            if (ignoreOnce)
            {
                ignoreOnce = false;
            }
            else
            {
                // Plain assignment, so gains added since capture are discarded.
                weapon.CriticalStrikeChance = RememberedValue;
                commands.Add(EffectCommandGenerator.Banner("Momentum\nCrit Rate Reset"));
            }
        }

        return commands;
    }
}

/*
 * Captures the weapon's damage range on its first activation and does nothing on the second. From
 * the third activation on, it restores that range and emits a reset banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_DullBladeResetter : WeaponQuality
{
    int RememberedMinValue = -1;
    int RememberedMaxValue = -1;
    bool ignoreOnce = true;

    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        List<string> commands = new List<string>();

        // -1 means nothing has been captured. Only the min value is tested, so a negative
        // MinDamage at capture leaves this unset and the next call captures again.
        if (RememberedMinValue < 0)
        {
            RememberedMinValue = weapon.MinDamage;
            RememberedMaxValue = weapon.MaxDamage;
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
                // These are plain assignments, so any changes made since capture are lost.
                weapon.MinDamage = RememberedMinValue;
                weapon.MaxDamage = RememberedMaxValue;
                commands.Add(EffectCommandGenerator.Banner("Dull Blade\nDmg Reset"));
            }
        }

        return commands;
    }
}

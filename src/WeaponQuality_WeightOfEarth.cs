/*
 * Raises the weapon's weight to a tier constant, testing from WEIGHT_LIGHT upward and using the
 * first tier the weight is below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_WeightOfEarth : WeaponQuality
{
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // If the constants rise from LIGHT to HEAVIEST, a weight exactly equal to WEIGHT_LIGHT
        // fails this test and becomes WEIGHT_MEDIUM.
        if (weapon.Weight < Weapon.WEIGHT_LIGHT)
        {
            weapon.Weight = Weapon.WEIGHT_LIGHT;
        }
        else if (weapon.Weight < Weapon.WEIGHT_MEDIUM)
        {
            weapon.Weight = Weapon.WEIGHT_MEDIUM;
        }
        else if (weapon.Weight < Weapon.WEIGHT_HEAVY)
        {
            weapon.Weight = Weapon.WEIGHT_HEAVY;
        }
        else if (weapon.Weight < Weapon.WEIGHT_HEAVIEST)
        {
            // This branch and the final else both give WEIGHT_HEAVIEST, so any weight at or above
            // it is also set to it.
            weapon.Weight = Weapon.WEIGHT_HEAVIEST;
        } 
        else
        {
            weapon.Weight = Weapon.WEIGHT_HEAVIEST;
        }

        return new List<string>();
    }
}

/*
 * Snaps the weapon's weight down to a tier constant, testing from WEIGHT_HEAVY downward and using
 * the first tier the weight exceeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_LightAsAir : WeaponQuality
{
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        // If the constants rise from LIGHTEST to HEAVY, a weight exactly equal to WEIGHT_MEDIUM
        // fails the MEDIUM test and becomes WEIGHT_LIGHT.
        if (weapon.Weight > Weapon.WEIGHT_HEAVY)
        {
            weapon.Weight = Weapon.WEIGHT_HEAVY;
        }
        else if (weapon.Weight > Weapon.WEIGHT_MEDIUM)
        {
            weapon.Weight = Weapon.WEIGHT_MEDIUM;
        }
        else if (weapon.Weight > Weapon.WEIGHT_LIGHT)
        {
            weapon.Weight = Weapon.WEIGHT_LIGHT;
        }
        else if (weapon.Weight > Weapon.WEIGHT_LIGHTEST)
        {
            // This branch and the final else both give WEIGHT_LIGHTEST, so any weight at or below
            // it is also set to it.
            weapon.Weight = Weapon.WEIGHT_LIGHTEST;
        } 
        else
        {
            weapon.Weight = Weapon.WEIGHT_LIGHTEST;
        }

        return new List<string>();
    }
}

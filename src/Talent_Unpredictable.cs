/*
 * A talent that rerolls an attack's base damage from a range widened below and above the weapon's
 * own. It then rebuilds the total from the weight entry in damageDetails.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Talent_Unpredictable : Talent
{
    [Header("Configuration")]
    public int IncreaseAmount = 2;
    public int DecreaseAmount = 1;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null)
    {
        List<string> commandStrings = new List<string>();

        if (damageDetails != null) {
            // The lower bound stops at zero. Unity's integer Random.Range excludes max, so with a
            // 2 to 5 weapon and the defaults the roll is 1 to 6.
            int min = Mathf.Max(0, weapon.MinDamage - DecreaseAmount);
            int max = weapon.MaxDamage + IncreaseAmount;
            int newValue = Random.Range(min,max);
            damageDetails["base"] = newValue;
            damageDetails["total"] = newValue + damageDetails["weight"];
            // The banner only appears when the roll lands outside the weapon's own damage range.
            if (newValue < weapon.MinDamage || weapon.MaxDamage < newValue) {
                commandStrings.Add(EffectCommandGenerator.Banner($"{Name}!"));
            }
        }

        return commandStrings;
    }

    public override string GetDescription()
    {
        return string.Format(RawDescription, IncreaseAmount, DecreaseAmount);
    }
}

/*
 * A talent that raises the weapon's MinDamage toward its MaxDamage while the owner lives, and
 * returns a banner showing the actual gain.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Talent_Practice : Talent
{
    [Header("Configuration")]
    public int Amount = 1;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commandStrings = new List<string>();

        if (owner.CurrentHP > 0 && weapon.MinDamage < weapon.MaxDamage) {
            // The gap caps the gain, so MinDamage never passes MaxDamage. With a 3 to 4 range and
            // Amount 2, the change is 1 and the range becomes 4 to 4.
            int change = Mathf.Min(Amount, weapon.MaxDamage-weapon.MinDamage);
            weapon.MinDamage += change;
            commandStrings.Add(EffectCommandGenerator.Banner($"{Name}\nMin Dmg +{change}"));
        }

        return commandStrings;
    }

    public override string GetDescription()
    {
        return string.Format(RawDescription, Amount);
    }

}

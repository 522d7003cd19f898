/*
 * A talent that raises the owner's Dexterity by Amount on each activation while the owner has HP
 * above zero, and returns one banner announcing the gain. Otherwise it returns an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Talent_FastLearner : Talent
{
    [Header("Configuration")]
    public int Amount = 1;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commandStrings = new List<string>();

        if (owner.CurrentHP > 0) {
            owner.Dexterity += Amount;
            commandStrings.Add(EffectCommandGenerator.Banner($"{Name}\nDEX +{Amount}"));
        }

        return commandStrings;
    }

    public override string GetDescription()
    {
        return string.Format(RawDescription, Amount);
    }
}

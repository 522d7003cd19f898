/*
 * When damage details are supplied, a roll below MissChance sets the total to 0 and returns a miss
 * banner command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Talent_Clumsy : Talent {
    [Header("Configuration")]
    [Range(0, 1)]
    public float MissChance = .1f;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commands = new List<string>();

        if (damageDetails != null && UnityEngine.Random.Range(0f, 1f) < MissChance) {
            damageDetails["total"] = 0;
            commands.Add(EffectCommandGenerator.Banner(Name + "\nMissed!"));
        }

        return commands;
    }
    /// <summary>
    /// Fills {0} in RawDescription with the chance as a whole percent, so 0.1 gives 10.
    /// </summary>
    public override string GetDescription() {
        return string.Format(RawDescription, Math.Round(MissChance * 100, 0));
    }
}

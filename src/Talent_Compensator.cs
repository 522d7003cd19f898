/*
 * When the base roll equals the weapon's MinDamage, this doubles the total and returns a banner;
 * for example, min 3, base 3 and total 5 becomes 10.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Talent_Compensator : Talent {
    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commands = new List<string>();

        if (damageDetails != null && weapon.MinDamage == damageDetails["base"]) {
            damageDetails["total"] *= 2;
            commands.Add(EffectCommandGenerator.Banner(Name + "\nDamage x2"));
        }

        return commands;
    }

}

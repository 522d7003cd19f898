/*
 * A talent that heals its living, injured owner by up to AmountHealed and returns banner and heal
 * commands. At zero HP or full HP it does nothing and returns an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Talent_FirstAid : Talent
{
    [Header("Amount Healed")]
    public int AmountHealed = 5;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commandStrings = new List<string>();

        if (owner.CurrentHP > 0 && owner.CurrentHP < owner.MaxHP) {
            int hpBefore = owner.CurrentHP;
            owner.CurrentHP += AmountHealed;
            // Clamping to MaxHP caps the heal. At 18 of 20 HP with the default 5, HP becomes 20
            // and both commands report 2.
            owner.CurrentHP = Mathf.Clamp(owner.CurrentHP, 0, owner.MaxHP);
            // The banner and heal commands report what the clamp let through.
            commandStrings.Add(EffectCommandGenerator.FirstAidBanner(owner.CurrentHP - hpBefore));
            commandStrings.Add(EffectCommandGenerator.Heal(owner.CurrentHP - hpBefore));
        }

        return commandStrings;
    }

    public override string GetDescription()
    {
        return string.Format(RawDescription, AmountHealed);
    }
}

/*
 * Builds a damage shield that grows with the wielder's hits. Activation attaches three helpers
 * that share DamageReductionTotal and then zeroes it. Each attacking damage calculation with
 * details adds DamageReductionIncrement and shows a Slow banner. Each defending damage calculation
 * cuts the incoming total by up to the accumulated amount. An attacking battle-start helper clears
 * the total, so it lasts one battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_NumbingCold : WeaponQuality
{
    [Header("Configuration")]
    public int DamageReductionIncrement = 1;
    /// <summary>
    /// This value only grows through IncrementDamageReduction and returns to 0 on activation or at
    /// battle start.
    /// </summary>
    int DamageReductionTotal = 0;

    WeaponQuality_NumbingColdBattle OnBattleQuality;
    WeaponQuality_NumbingColdAttack OnAttackQuality;
    WeaponQuality_NumbingColdDefend OnDefendQuality;

    /// <summary>
    /// Helpers raise the total only through this method, one increment per call.
    /// </summary>
    public void IncrementDamageReduction()
    {
        DamageReductionTotal += DamageReductionIncrement;
    }

    /// <summary>
    /// Each call appends three new helpers to weapon.WeaponQualities, so a repeat call adds another
    /// set bound to this parent.
    /// </summary>
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        OnBattleQuality = new WeaponQuality_NumbingColdBattle();
        OnBattleQuality.TriggerType = TriggerType.AttackingBattleStart;
        OnBattleQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnBattleQuality);


        OnAttackQuality = new WeaponQuality_NumbingColdAttack();
        OnAttackQuality.TriggerType = TriggerType.AttackingDmgCalculated;
        OnAttackQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnAttackQuality);


        OnDefendQuality = new WeaponQuality_NumbingColdDefend();
        OnDefendQuality.TriggerType = TriggerType.DefendingDmgCalculated;
        OnDefendQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnDefendQuality);

        // Resetting after wiring makes a re-activation start the shield from zero.
        DamageReductionTotal = 0;

        return new List<string>();
    }

    #region Nested Classes

    class WeaponQuality_NumbingColdBattle : WeaponQuality
    {
        public WeaponQuality_NumbingCold ParentQuality;

        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            // Clears the shield so reductions from a previous battle do not carry over.
            ParentQuality.DamageReductionTotal = 0;

            return new List<string>();
        }
    }

    class WeaponQuality_NumbingColdAttack : WeaponQuality
    {
        public WeaponQuality_NumbingCold ParentQuality;
        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            var commands = new List<string>();
            // Null details mean there is no hit to count, so there is neither a banner nor an
            // increment.
            if (damageDetails != null)
            {
                commands.Add(EffectCommandGenerator.BannerOther(Name + "\n+Slow"));
                ParentQuality.IncrementDamageReduction();
            }
            return commands;
        }
    }

    class WeaponQuality_NumbingColdDefend : WeaponQuality
    {
        public WeaponQuality_NumbingCold ParentQuality;
        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            var commands = new List<string>();
            // Zero or negative incoming damage is left alone; otherwise damageDetails must hold
            // total.
            if (damageDetails != null && damageDetails["total"] > 0)
            {
                // Example: with increment 1, two hits give 2. Incoming 5 becomes 3 and the banner
                // reads -2, while incoming 1 is cut to 0 and no lower.
                int cutAmount = Math.Min(damageDetails["total"], ParentQuality.DamageReductionTotal);
                damageDetails["total"] -= cutAmount;
                commands.Add(EffectCommandGenerator.BannerOther(string.Format("Slow\n-{0} Dmg", cutAmount)));
            }
            return commands;
        }
    }

    #endregion
}

/*
 * Turns damage taken into a crit bonus for the next attack. Activating it records the weapon's
 * crit chance and attaches four helper qualities that all point back to this object through
 * ParentQuality. An attacking battle-start helper clears the stored damage, and a defending
 * turn-end helper stores the incoming total. An attacking turn-start helper sets the crit chance
 * from the recorded base plus that stored damage. A crit helper shows a banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponQuality_BladeCounter : WeaponQuality
{
    [Header("Configuration")]
    [Tooltip("Enemy damage is divided by 100, multiplied by this number, then added to the base crit rate of the weapon")]
    public float ConversionRate;
    /// <summary>
    /// Holds the damage total recorded at the last defending turn end and is cleared at attacking
    /// battle start, so an attack before any recorded defence gets no bonus.
    /// </summary>
    int PreviousDamage;

    /// <summary>
    /// This stays -1 until the first activation copies the weapon's crit chance. The turn-start
    /// helper always adds to this value and not to the current rate, so bonuses from earlier turns
    /// do not stack.
    /// </summary>
    float BaseCriticalRate = -1;

    WeaponQuality_BladeCounterOnBattle OnBattleQuality;
    WeaponQuality_BladeCounterOnAttack OnAttackQuality;
    WeaponQuality_BladeCounterOnCrit OnCritQuality;
    WeaponQuality_BladeCounterOnDefend OnDefendQuality;

    /// <summary>
    /// Each call appends four new helpers to weapon.WeaponQualities and overwrites the base rate,
    /// so a repeat call adds another set wired to this same parent.
    /// </summary>
    public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
    {
        BaseCriticalRate = weapon.CriticalStrikeChance;

        OnBattleQuality = new WeaponQuality_BladeCounterOnBattle();
        OnBattleQuality.TriggerType = TriggerType.AttackingBattleStart;
        OnBattleQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnBattleQuality);


        OnAttackQuality = new WeaponQuality_BladeCounterOnAttack();
        OnAttackQuality.TriggerType = TriggerType.AttackingTurnStart;
        OnAttackQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnAttackQuality);


        OnCritQuality = new WeaponQuality_BladeCounterOnCrit();
        OnCritQuality.TriggerType = TriggerType.AttackingCrit;
        OnCritQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnCritQuality);


        OnDefendQuality = new WeaponQuality_BladeCounterOnDefend();
        OnDefendQuality.TriggerType = TriggerType.DefendingTurnEnd;
        OnDefendQuality.ParentQuality = this;
        weapon.WeaponQualities.Add(OnDefendQuality);

        return new List<string>();
    }

    #region Nested Classes

    /// <summary>
    /// Clearing here keeps damage from an earlier battle out of the first bonus of this one.
    /// </summary>
    class WeaponQuality_BladeCounterOnBattle : WeaponQuality
    {
        public WeaponQuality_BladeCounter ParentQuality;

        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            ParentQuality.PreviousDamage = 0;

            return new List<string>();
        }
    }

    class WeaponQuality_BladeCounterOnAttack : WeaponQuality
    {
        public WeaponQuality_BladeCounter ParentQuality;
        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            // The rate is recomputed from the base every turn. Example: base 0.1, ConversionRate 2
            // and PreviousDamage 5 give 0.1 + 0.02 × 5 = 0.2. The sum is not clamped in this
            // method.
            weapon.CriticalStrikeChance = ParentQuality.BaseCriticalRate + 
                // Critical percentage increase
                (0.01f * // divided by 100
                ParentQuality.ConversionRate) * // Conversion rate given in the quality
                ParentQuality.PreviousDamage; // And then times the previous damage
            return new List<string>();
        }
    }

    class WeaponQuality_BladeCounterOnCrit : WeaponQuality
    {
        public WeaponQuality_BladeCounter ParentQuality;
        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            var commands = new List<string>();
            // The banner is only emitted when damage details exist, and it uses the parent's Name.
            if (damageDetails != null)
            {
                commands.Add(EffectCommandGenerator.Banner(ParentQuality.Name + "!"));
            }
            return commands;
        }
    }

    class WeaponQuality_BladeCounterOnDefend : WeaponQuality
    {
        public WeaponQuality_BladeCounter ParentQuality;
        public override List<string> ActivateQualityEffect(RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails)
        {
            // Null details keep the previous value. Otherwise the dictionary must hold a total
            // key, or the indexer throws; whatever total it holds at this point is stored.
            if (damageDetails != null)
            {
                ParentQuality.PreviousDamage = damageDetails["total"];
            }
            return new List<string>();
        }
    }

    #endregion
}

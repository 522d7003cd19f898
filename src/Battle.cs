/*
 * Simulates an automatic duel between two combatants and records each turn as a TurnDetails. Turn
 * parity picks the attacker, and each turn runs talent and weapon-quality effects at fixed points:
 * turn start, damage calculated, crit and turn end. Each of these points yields a list of command
 * strings, keyed by trigger type. RunAutomatic calls RunSingleTurn until a final blow, adding
 * battle-start commands to the first turn and battle-end commands to the last. Turn is shared
 * state that is never reset here, so battle-start effects run only while it is still 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Battle
{
    [Header("Battle Combatants")]
    public Combatant   Enemy;
    [HideInInspector]
    public List<Combatant> Combatants = new List<Combatant>();
    
    [Header("Debugging")]
    public int Turn;

    public Battle(CombatantData _combatantData)
    {
        // Slot 0 uses the empty constructor and needs its character and weapon set before a turn
        // runs; slot 1 is built from the data and becomes Enemy.
        Combatants.Add(new Combatant());
        Combatants.Add(new Combatant(_combatantData));
        
        Enemy = Combatants[1];
    }

    /// <summary>
    /// Collects the commands of every talent whose trigger matches, in the owner's talent order;
    /// gives an empty list when none match.
    /// </summary>
    private List<string> ApplyTalents(TriggerType when, RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null)
    {
        var commands = new List<string>();
        foreach (var talent in owner.Talents)
        {
            if (talent.TriggerType == when)
            {
                commands.AddRange(talent.Activate(owner, weapon, damageDetails));
            }
        }
        return commands;
    }
    

    /// <summary>
    /// Evaluates anything that, at a given timing(when), may have an effect. Returns a commandList: factual commands of the form Command(.,.,...,. )
    /// </summary>
    private List<string> RunTriggeredEffects(TriggerType triggerType, RPGCharacter character, Weapon weapon, Dictionary<string, int> damageDetails = null)
    {
        // Talents
        var commandList = ApplyTalents(triggerType, character, weapon, damageDetails);
        
        // Weapon Qualities
        commandList.AddRange(weapon.ActivateQualityEffects(triggerType, character, weapon, damageDetails));
        
        // Talent commands come first in the list, then weapon-quality commands.
        return commandList;
    } 
    
    public List<TurnDetails> RunAutomatic()
    {
        List<TurnDetails> turns = new List<TurnDetails>();
        // A placeholder whose WasFinalBlow is false, so the loop test passes and at least one turn
        // runs.
        TurnDetails turn_dummy = new TurnDetails(null, null, false, 0, 0, 0, false);

        // The only exit is a turn whose defender ends at 0 HP or below.
        while (!turn_dummy.WasFinalBlow)
        {
            List<string> commandList_atRunStart = new List<string>();
            List<string> commandList_defAtRunStart = new List<string>();
            // Combatant 0 always takes the attacking battle-start trigger and combatant 1 the
            // defending one, whoever attacks first.
            if (Turn == 0)
            {
                commandList_atRunStart = RunTriggeredEffects(TriggerType.AttackingBattleStart, Combatants[0].RPGCharacter, Combatants[0].Weapon);
                commandList_defAtRunStart = RunTriggeredEffects(TriggerType.DefendingBattleStart, Combatants[1].RPGCharacter, Combatants[1].Weapon);
            }
            
            turn_dummy = RunSingleTurn();
            
            // RunSingleTurn builds a fresh dictionary without battle-start keys, so the start
            // commands are attached to it afterwards.
            if (Turn == 0)
            {
                turn_dummy.EffectCommands[TriggerType.AttackingBattleStart] = commandList_atRunStart;
                turn_dummy.EffectCommands[TriggerType.DefendingBattleStart] = commandList_defAtRunStart;
            }
            
            
            if (turn_dummy.WasFinalBlow)
            {
                // Battle-end triggers also follow slots rather than roles: combatant 0 as
                // attacking and 1 as defending, whoever landed the blow.
                turn_dummy.EffectCommands[TriggerType.AttackingBattleEnd] = RunTriggeredEffects(TriggerType.AttackingBattleEnd, Combatants[0].RPGCharacter, Combatants[0].Weapon);
                turn_dummy.EffectCommands[TriggerType.DefendingBattleEnd] = RunTriggeredEffects(TriggerType.DefendingBattleEnd, Combatants[1].RPGCharacter, Combatants[1].Weapon);
            }
            
            turns.Add(turn_dummy);
            Turn++;
        }
        
        return turns;
    }

    public TurnDetails RunSingleTurn()
    {
        // Even turns make Combatants[0] the attacker, odd turns Combatants[1]; for example, Turn 3
        // gives attacker 1 and defender 0.
        Combatant attacker = Combatants[Turn % 2];
        Combatant defender = Combatants[(Turn + 1) % 2];
        
        // Turn Setup
        Dictionary<TriggerType, List<string>> EffectCommands = new Dictionary<TriggerType, List<string>>();
        EffectCommands[TriggerType.AttackingTurnStart] = RunTriggeredEffects(TriggerType.AttackingTurnStart, attacker.RPGCharacter, attacker.Weapon); 
        EffectCommands[TriggerType.DefendingTurnStart] = RunTriggeredEffects(TriggerType.DefendingTurnStart, defender.RPGCharacter, defender.Weapon);

        //  Step 1 | Roll for Damage
        int baseDamage_att    = attacker.Weapon.RollForDamage();
        int weightBonus_att   = attacker.Weapon.GetWeightBonusDamage(attacker.RPGCharacter);
        bool critical_att     = attacker.Weapon.RollForCrit();
        float critMult_att    = critical_att ? attacker.Weapon.CriticalDamageModifier : 1.0f;
        
        // The same dictionary goes to every effect below, and "total" is read only after the crit
        // step, so any change an effect makes to it counts toward the damage.
        Dictionary<string, int> plottingData = new Dictionary<string, int>
        {
            {"base", baseDamage_att},
            {"weight", weightBonus_att},
            {"total", baseDamage_att + weightBonus_att}
        };
        
        EffectCommands[TriggerType.AttackingDmgCalculated] = RunTriggeredEffects(TriggerType.AttackingDmgCalculated, attacker.RPGCharacter, attacker.Weapon, plottingData);
        EffectCommands[TriggerType.DefendingDmgCalculated] = RunTriggeredEffects(TriggerType.DefendingDmgCalculated, defender.RPGCharacter, defender.Weapon, plottingData);

        // Step 2 | IF: Triggers @ Crit => execute
        if(critical_att) EffectCommands[TriggerType.AttackingCrit] = RunTriggeredEffects(TriggerType.AttackingCrit, attacker.RPGCharacter, attacker.Weapon, plottingData);
        

        // Step 3 | Resolution:
        int damageDealt     = (int)(plottingData["total"] * critMult_att);
        // Damage is "total" times the crit multiplier, truncated: a total of 7 with a multiplier
        // of 1.5 gives 10. HP can go below zero.
        defender.RPGCharacter.CurrentHP -= damageDealt;
        
        // Step 4 | Turn end triggers
        plottingData["defenderHP"] = defender.RPGCharacter.CurrentHP;
        // Turn-end effects receive the defender's HP after the hit under "defenderHP".
        EffectCommands[TriggerType.AttackingTurnEnd] = RunTriggeredEffects(TriggerType.AttackingTurnEnd, attacker.RPGCharacter, attacker.Weapon, plottingData);
        EffectCommands[TriggerType.DefendingTurnEnd] = RunTriggeredEffects(TriggerType.DefendingTurnEnd, defender.RPGCharacter, defender.Weapon, plottingData);

        // The hit banner counts as by the hero when the attacker's character is the active
        // adventurer's; it is appended last to the defending turn-end commands.
        bool byHero = attacker.RPGCharacter == GameManager.Instance.ActiveAdventurer.RPGCharacter;
        EffectCommands[TriggerType.DefendingTurnEnd].Add(EffectCommandGenerator.HitBanner(damageDealt, critical_att, byHero));

        // DATA RETURN | Results of Turn => path usage
        return new TurnDetails(attacker, defender, defender.RPGCharacter.CurrentHP <= 0, damageDealt, 
            attacker.RPGCharacter.CurrentHP, defender.RPGCharacter.CurrentHP, critical_att, EffectCommands);
    }
}

/*
 * Record of one battle turn: attacker and defender, damage dealt, whether it was a critical, both
 * health values after the hit, whether it ended the battle, and effect commands keyed by trigger.
 */
using System.Collections.Generic;

[System.Serializable]
public class TurnDetails
{
    public Combatant Attacker;
    public Combatant Defender;
    
    public bool WasFinalBlow;
    public int  DamageDealt;
    
    public int AttackerHealth;
    public int DefenderHealth;
    
    public bool DealtCritical;
    
    public Dictionary<TriggerType, List<string>> EffectCommands;
    
    /// <summary>
    /// The constructor leaves IsBookend false.
    /// </summary>
    public bool IsBookend;
    

    public TurnDetails(Combatant _attacker, Combatant _defender, bool _wasFinalBlow, int _damageDealt, int _attackerHealth, int _defenderHealth, bool _dealtCritical, 
            Dictionary<TriggerType, List<string>> _effectCommands = null)    
    {
        Attacker            = _attacker;
        Defender            = _defender;
        
        DamageDealt         = _damageDealt;
        WasFinalBlow        = _wasFinalBlow;

        AttackerHealth      = _attackerHealth;
        DefenderHealth      = _defenderHealth;

        DealtCritical       = _dealtCritical;
        
        // Null when not passed, as with the placeholder record at the start of Battle's loop.
        EffectCommands      = _effectCommands;
    }
}

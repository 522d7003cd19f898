/*
 * Gives a character a weapon die. Awake wraps each face of the data's die in a WeaponRoll, so Data
 * must be set before then. Attack picks one roll at random and lets that roll's modifiers adjust
 * the damage. It then subtracts the result from the target's HP stat.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponDice : MonoBehaviour
{
    [Header("Configuration")]
    public WeaponDiceData Data;

    [Header("Debugging")]
    public List<WeaponRoll> WeaponRolls = new List<WeaponRoll>();

    public void Awake()
    {
        foreach (RollValue _roll in Data.DieData.PossibleRolls)
        {
            WeaponRolls.Add(new WeaponRoll(_roll));
        }
    }

    public void Attack(Character _target)
    {
        WeaponRoll toUse = WeaponRolls.GetRandomElement();

        Debug.Log( $"{gameObject.name} {toUse.Roll.Value}" );
        float _baseDamage = toUse.Roll.Value;
        
        // Modifiers run in list order and each changes the damage by ref, so later ones see
        // earlier changes.
        foreach(IAttackModifier modifier in toUse.AttackModifiers)
            modifier.OnAttackModification(ref _baseDamage, GetComponent<Character>(), _target );
        
        Character _targetCharacter = _target.GetComponent<Character>();
        
        
        // Damage is applied as a negative change to the "HP" stat, and only when the target has a
        // Character component.
        if (_targetCharacter != null) { _targetCharacter.ChangeCurrentValue("HP", -_baseDamage); Debug.Log($"{this.name} dealt {_baseDamage} to {_target.gameObject.name}"); }

    }
}

[System.Serializable]
public class WeaponRoll
{
    [Header("Debugging")]
    public string ValueString;
    public RollValue Roll;
    
    public List<IAttackModifier> AttackModifiers = new List<IAttackModifier>();

    public WeaponRoll(RollValue _rollValue)
    {
        Roll = _rollValue;
        ValueString = Roll.Value.ToString();
    }
}

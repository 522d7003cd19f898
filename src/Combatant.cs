/*
 * Pairs a character with a weapon; the data constructor fills both from the data's copy methods,
 * and the empty one leaves both unset.
 */
using System;
using UnityEngine;

[Serializable]
public class Combatant
{
    [Header("Debugging")]
    public RPGCharacter RPGCharacter;
    public Weapon Weapon;

    public Combatant(CombatantData _other)
    {
        RPGCharacter =      _other.RPGCharacterData.GetRPGCharacterCopy();
        Weapon =            _other.WeaponData.GetWeaponCopy();
    }

    public Combatant()
    {
    }
}

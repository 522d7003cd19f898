using UnityEngine;

/// <summary>
/// A character and the weapon it fights with, read by Combatant.
/// </summary>
[CreateAssetMenu(fileName = "CombatantData", menuName = "CombatantData")]
public class CombatantData : ScriptableObject
{
    public RPGCharacterData RPGCharacterData;
    public WeaponData WeaponData;
}

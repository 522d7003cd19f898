/*
 * Asset naming the custom die that a weapon rolls.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponDiceData", fileName = "WeaponDiceData")]
public class WeaponDiceData : ScriptableObject
{
    [Header("Configuration")]
    public CustomDieData DieData;
}

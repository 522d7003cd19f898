/*
 * Holds a Weapon instance next to a WeaponData asset field.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour
{
    [Header("Weapon Possession")]
    public Weapon Weapon;

    [Header("Debugging")]
    public WeaponData WeaponData;
}

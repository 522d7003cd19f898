/*
 * Asset wrapper that hands out copies of a WeaponQuality_BloodSacrifice.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_BloodSacrifice", fileName = "WeaponQuality_BloodSacrifice")]
public class WeaponQualityWrapper_BloodSacrifice : WeaponQualityWrapper<WeaponQuality_BloodSacrifice> { }

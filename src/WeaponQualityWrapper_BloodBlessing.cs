/*
 * Asset wrapper that hands out copies of a WeaponQuality_BloodBlessing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_BloodBlessing", fileName = "WeaponQuality_BloodBlessing")]
public class WeaponQualityWrapper_BloodBlessing : WeaponQualityWrapper<WeaponQuality_BloodBlessing> { }

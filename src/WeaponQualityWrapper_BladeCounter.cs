/*
 * Asset wrapper that hands out copies of a WeaponQuality_BladeCounter.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_BladeCounter", fileName = "WeaponQuality_BladeCounter")]
public class WeaponQualityWrapper_BladeCounter : WeaponQualityWrapper<WeaponQuality_BladeCounter> { }

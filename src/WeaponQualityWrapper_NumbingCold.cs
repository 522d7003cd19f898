/*
 * Adds a Create Asset menu entry for a WeaponQuality_NumbingCold wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_NumbingCold", fileName = "WeaponQuality_NumbingCold")]
public class WeaponQualityWrapper_NumbingCold : WeaponQualityWrapper<WeaponQuality_NumbingCold>
{
}

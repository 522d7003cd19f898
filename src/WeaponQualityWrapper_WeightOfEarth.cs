/*
 * Adds a Create Asset menu entry for a WeaponQuality_WeightOfEarth wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_WeightOfEarth", fileName = "WeaponQuality_WeightOfEarth")]
public class WeaponQualityWrapper_WeightOfEarth : WeaponQualityWrapper<WeaponQuality_WeightOfEarth>
{
}

/*
 * Adds a Create Asset menu entry that creates a WeaponQuality_GuidingMoonlight wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_GuidingMoonlight", fileName = "WeaponQuality_GuidingMoonlight")]
public class WeaponQualityWrapper_GuidingMoonlight : WeaponQualityWrapper<WeaponQuality_GuidingMoonlight>
{
}

/*
 * Adds a Create Asset menu entry for a WeaponQuality_DullBlade wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_DullBlade", fileName = "WeaponQuality_DullBlade")]
public class WeaponQualityWrapper_DullBlade : WeaponQualityWrapper<WeaponQuality_DullBlade>
{
}

/*
 * Adds a Create Asset menu entry for a WeaponQuality_Momentum wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_Momentum", fileName = "WeaponQuality_Momentum")]
public class WeaponQualityWrapper_Momentum : WeaponQualityWrapper<WeaponQuality_Momentum>
{
}

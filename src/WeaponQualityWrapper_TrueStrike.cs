/*
 * Adds a Create Asset menu entry for a WeaponQuality_TrueStrike wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_TrueStrike", fileName = "WeaponQuality_TrueStrike")]
public class WeaponQualityWrapper_TrueStrike : WeaponQualityWrapper<WeaponQuality_TrueStrike>
{
}

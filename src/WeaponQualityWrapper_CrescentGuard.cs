/*
 * Adds a Create Asset menu entry for a WeaponQuality_CrescentGuard wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_CrescentGuard", fileName = "WeaponQuality_CrescentGuard")]
public class WeaponQualityWrapper_CrescentGuard : WeaponQualityWrapper<WeaponQuality_CrescentGuard>
{
}

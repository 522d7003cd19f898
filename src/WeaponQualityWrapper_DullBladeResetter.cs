/*
 * Adds a Create Asset menu entry for a WeaponQuality_DullBladeResetter wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_DullBladeResetter", fileName = "WeaponQuality_DullBladeResetter")]
public class WeaponQualityWrapper_DullBladeResetter : WeaponQualityWrapper<WeaponQuality_DullBladeResetter>
{
}

/*
 * Adds a Create Asset menu entry for a WeaponQuality_Extravagance wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_Extravagance", fileName = "WeaponQuality_Extravagance")]
public class WeaponQualityWrapper_Extravagance : WeaponQualityWrapper<WeaponQuality_Extravagance>
{
}

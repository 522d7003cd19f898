/*
 * Adds a Create Asset menu entry for a WeaponQuality_LightAsAir wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_LightAsAir", fileName = "WeaponQuality_LightAsAir")]
public class WeaponQualityWrapper_LightAsAir : WeaponQualityWrapper<WeaponQuality_LightAsAir>
{
}

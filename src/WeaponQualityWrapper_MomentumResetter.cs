/*
 * Adds a Create Asset menu entry that creates a WeaponQuality_MomentumResetter wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_MomentumResetter", fileName = "WeaponQuality_MomentumResetter")]
public class WeaponQualityWrapper_MomentumResetter : WeaponQualityWrapper<WeaponQuality_MomentumResetter>
{
}

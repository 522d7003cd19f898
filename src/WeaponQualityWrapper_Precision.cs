/*
 * Adds a Create Asset menu entry for a WeaponQuality_Precision wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_Precision", fileName = "WeaponQuality_Precision")]
public class WeaponQualityWrapper_Precision : WeaponQualityWrapper<WeaponQuality_Precision>
{
}

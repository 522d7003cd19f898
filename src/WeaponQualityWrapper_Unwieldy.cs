/*
 * Adds a Create Asset menu entry for a WeaponQuality_Unwieldy wrapper asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "WeaponQuality_Unwieldy", fileName = "WeaponQuality_Unwieldy")]
public class WeaponQualityWrapper_Unwieldy : WeaponQualityWrapper<WeaponQuality_Unwieldy>
{
}

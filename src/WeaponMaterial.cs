/*
 * Runtime material for a weapon, whose live qualities are built from its wrapper assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponMaterial
{
    [Header("Weapon Material Data (Read-Only)")]
    public string MaterialName;
    public string MaterialDescription;
    public Sprite Appearance;

    public List<WeaponQualityWrapper> WeaponQualityData = new List<WeaponQualityWrapper>();
    [Header("Real Time Stats (Read-Only)")]
    public List<WeaponQuality> WeaponQualities = new List<WeaponQuality>();

    /// <summary>
    /// Qualities come from the wrappers, each a copy of its own.
    /// </summary>
    public WeaponMaterial(WeaponMaterial _other)
    {
        MaterialName = _other.MaterialName;
        MaterialDescription = _other.MaterialDescription;
        Appearance = _other.Appearance;

        // The list is new, but the wrapper assets in it are the same objects as in _other.
        WeaponQualityData = new List<WeaponQualityWrapper>(_other.WeaponQualityData);

        // WeaponQualities is rebuilt from the wrappers, not copied from _other, so runtime changes
        // to _other's qualities are not carried over.
        foreach (WeaponQualityWrapper weaponQualityData in _other.WeaponQualityData)
        {
            WeaponQuality weaponQuality = weaponQualityData.GetWeaponQuality();
            WeaponQualities.Add(weaponQuality);
        }
    }
}

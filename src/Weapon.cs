using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Weapon
{
    /// <summary>
    /// Weight presets: 0 gives the whole bonus from Dexterity, 1 gives it all from Strength.
    /// </summary>
    public static float WEIGHT_LIGHTEST => 0;
    public static float WEIGHT_LIGHT => .25f;
    public static float WEIGHT_MEDIUM => .5f;
    public static float WEIGHT_HEAVY => .75f;
    public static float WEIGHT_HEAVIEST => 1;

    [Header("Weapon Info")]
    public string WeaponName = "Weapon <GENERIC>";
    public string WeaponDescription;

    public bool UsesWeight;

    [Header("Weapon Stats")]
    [Range(0.0f, 1.0f)] public float Weight;
    public int MinDamage;
    public int MaxDamage;
    [Range(0.0f, 1.0f)] public float CriticalStrikeChance;
    public float CriticalDamageModifier = 2;

    public List<WeaponQualityWrapper> WeaponQualityData = new List<WeaponQualityWrapper>();
    public WeaponMaterialData WeaponMaterialData;

    [Header("Weapon Visuals")]
    public Sprite InHandAppearance;
    public Sprite CraftingIcon;

    [Header("Weapon Audio")]
    public string AttackSoundsName;

    public List<WeaponQuality> WeaponQualities = new List<WeaponQuality>();
    [Header("Weapon Qualities (Read-Only)")]
    public WeaponMaterial WeaponMaterial;

    /// <summary>
    /// WeaponDescription and CraftingIcon are not copied. The wrapper list is a new list, and the
    /// quality objects returned by GetWeaponQuality are copies, so each weapon keeps its own state
    /// on them.
    /// </summary>
    public Weapon(Weapon _other)
    {
        WeaponName = _other.WeaponName;
        UsesWeight = _other.UsesWeight;
        Weight = _other.Weight;
        MinDamage = _other.MinDamage;
        MaxDamage = _other.MaxDamage;
        CriticalStrikeChance = _other.CriticalStrikeChance;
        CriticalDamageModifier = _other.CriticalDamageModifier;

        WeaponQualityData = new List<WeaponQualityWrapper>(_other.WeaponQualityData);
        WeaponMaterialData = _other.WeaponMaterialData;

        InHandAppearance = _other.InHandAppearance;

        AttackSoundsName = _other.AttackSoundsName;

        //  Ensure that the weapon's held effects go into the weaponQualities
        foreach (WeaponQualityWrapper weaponQualityData in WeaponQualityData)
        {
            WeaponQualities.Add(weaponQualityData.GetWeaponQuality());
        }

        //  Add all of the weapon material qualities, too!
        if (WeaponMaterialData != null)
        {
            WeaponMaterial = WeaponMaterialData.GetWeaponMaterialCopy();
            foreach (WeaponQualityWrapper weaponQualityData in WeaponMaterial.WeaponQualityData)
            {
                WeaponQualities.Add(weaponQualityData.GetWeaponQuality());
            }
        }
    }

    /// <summary>
    /// Uses the weapon's damage stats to deal a random damage
    /// </summary>
    /// <returns>Returns the amount of damage to deal as an int</returns>
    public int RollForDamage()
    {
        // The integer Range excludes its upper bound, so the +1 makes MaxDamage itself reachable:
        // 3..5 gives 3, 4 or 5.
        return UnityEngine.Random.Range(this.MinDamage, this.MaxDamage + 1);
    }

    /// <summary>
    /// Checks if an attack with this weapon will be a critical hit
    /// </summary>
    public bool RollForCrit()
    {
        // Uses <=, so a chance of 0 can still crit when the roll is exactly 0, and a chance of 1
        // always crits.
        return (UnityEngine.Random.Range(0f, 1f) <= CriticalStrikeChance);
    }

    /// <summary>
    /// Calculates the additional damage given by the weapon's weight.
    /// The weight decides how much of the bonus comes from Strength and how much from Dexterity.
    /// </summary>
    /// <param name="_character">The attacking character whose stats are checked</param>
    /// <returns>The bonus damage, or 0 if the weapon doesn't use weight</returns>
    public int GetWeightBonusDamage(RPGCharacter _character)
    {
        // A null attacker is logged and gives 0 instead of throwing.
        int statCheck = 0;

        if (_character == null)
            Debug.LogError("Attacker is null");
        else if (UsesWeight)
            statCheck = GetStrWeightBonus(_character) + GetDexWeightBonus(_character);

        return statCheck;
    }

    /// <summary>
    /// Checks how much bonus damage the Strength stat will grant when attacking with this weapon
    /// </summary>
    public int GetStrWeightBonus(RPGCharacter _character)
    {
        // Math.Round uses banker's rounding by default: Strength 10 with Weight .25 gives 2.5,
        // which rounds to 2. With Dexterity 10, the Dex part is 7.5, which rounds to 8, for a
        // total of 10.
        return (int)Math.Round(_character.Strength * Weight);
    }

    /// <summary>
    /// Checks how much bonus damage the Dexterity stat will grant when attacking with this weapon
    /// </summary>
    public int GetDexWeightBonus(RPGCharacter _character)
    {
        return (int)Math.Round(_character.Dexterity * (1 - Weight));
    }

    /// <summary>
    /// Activates the effects of every quality with the given trigger type.
    /// </summary>
    /// <returns>List of the modifier details given by the activated qualities</returns>
    public List<string> ActivateQualityEffects(TriggerType triggerType, RPGCharacter wielder, Weapon weapon, Dictionary<string, int> damageDetails = null)
    {
        List<string> modifierDetails = new List<string>();

        // A copy is walked, because some qualities add their nested qualities to WeaponQualities.
        foreach (WeaponQuality weaponQuality in new List<WeaponQuality>(WeaponQualities))
        {
            if (weaponQuality.TriggerType == triggerType)
            {
                // Qualities whose trigger does not match are skipped; the detail strings keep the
                // order of WeaponQualities.
                modifierDetails.AddRange(weaponQuality.ActivateQualityEffect(wielder, weapon, damageDetails));
            }
        }

        return modifierDetails;
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Adds DamageIncreaseAmount damage per full PerHealthIncrement share of health, or of health
/// lost when BonusForLossInstead is set.
/// </summary>
[System.Serializable]
public class Talent_DamagePerHealthPct : Talent
{
    [Header("Configuration")]
    public int DamageIncreaseAmount = 1;
    [Range(0,1)] public float PerHealthIncrement = 0.2f;
    public bool BonusForLossInstead = false;

    public override List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null) {
        List<string> commandStrings = new List<string>();

        if (damageDetails != null) {
            float factor = (float)owner.CurrentHP/owner.MaxHP;
            if (BonusForLossInstead) {
                factor = 1-factor;
            }
            // Truncates toward zero: at 50% health and 0.2 this gives 2 shares, at full health 5.
            int increment = (int)(factor/PerHealthIncrement) * DamageIncreaseAmount;
            
            if (increment > 0) {
                // Only the running total grows; the "base" entry is left as is.
                damageDetails["total"] += increment;
                commandStrings.Add(EffectCommandGenerator.Banner($"{Name}\n+{increment} Damage"));
            }
        }

        return commandStrings;
    }

    public override string GetDescription()
    {
        return string.Format(RawDescription, DamageIncreaseAmount, System.Math.Round(PerHealthIncrement*100,0));
    }
}

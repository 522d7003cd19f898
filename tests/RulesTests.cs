/*
 * Tests call each talent's Activate, or a weapon's ActivateQualityEffects with a chosen trigger,
 * directly instead of running a battle, and check the returned command strings and the numbers
 * left on the character, weapon or hit. Characters and weapons come from new data assets made per
 * call. A hit is a dictionary with keys base, weight, total and defenderHP that the rules read and
 * rewrite. Many tests depend on call order: a quality is fired at OnCraft, or a resetter at
 * AttackingBattleStart, before later triggers on the same weapon, so the state a weapon keeps
 * between calls is what gets checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The talents' and weapon qualities' rules, as their triggers fire them.</summary>
public class RulesTests
{
    /// <summary>
    /// Each call makes a new data asset, so no two characters share one. MaxHP is set on the asset
    /// before the copy is taken, and CurrentHP on the copy afterwards.
    /// </summary>
    static RPGCharacter Owner(int hp, int maxHP = 20)
    {
        RPGCharacterData data = ScriptableObject.CreateInstance<RPGCharacterData>();
        data.RPGCharacter.MaxHP = maxHP;
        RPGCharacter owner = data.GetRPGCharacterCopy();
        owner.CurrentHP = hp;
        return owner;
    }

    /// <summary>
    /// Follows the same pattern as Owner. Crit chance defaults to 0 and weight to .5, the values
    /// used whenever a test leaves them out.
    /// </summary>
    static Weapon Arm(int min, int max, float crit = 0, float weight = .5f)
    {
        WeaponData data = ScriptableObject.CreateInstance<WeaponData>();
        data.Weapon.MinDamage = min;
        data.Weapon.MaxDamage = max;
        data.Weapon.CriticalStrikeChance = crit;
        data.Weapon.Weight = weight;
        return data.GetWeaponCopy();
    }

    /// <summary>
    /// The total key is the entry that damage rules change. Base is read by the Unpredictable test,
    /// and defenderHP lets the Dull Blade test pass 0 to stand for a defeated defender.
    /// </summary>
    static Dictionary<string, int> Hit(int total, int defenderHP = 10, int baseDamage = 3)
    {
        return new Dictionary<string, int> { { "base", baseDamage }, { "weight", 2 }, { "total", total }, { "defenderHP", defenderHP } };
    }

    /// <summary>A weapon holding one quality, fired at a trigger as Battle fires it.</summary>
    static List<string> Fire(Weapon weapon, WeaponQuality quality, TriggerType trigger, RPGCharacter wielder = null, Dictionary<string, int> hit = null)
    {
        // The Contains check stops repeated Fire calls with the same quality from adding it to the
        // list again, so a test can fire one quality several times.
        if (!weapon.WeaponQualities.Contains(quality)) weapon.WeaponQualities.Add(quality);
        // Without a wielder, a new 10 HP character of 20 max is used.
        return weapon.ActivateQualityEffects(trigger, wielder ?? Owner(10), weapon, hit);
    }

    [Fact]
    public void FirstAidHealsOnlyTheLivingHurtAndClampsAtMax()
    {
        Talent_FirstAid firstAid = new Talent_FirstAid { AmountHealed = 5 };
        RPGCharacter hurt = Owner(18);

        // At 18 of 20 HP only 2 of the 5 are healed, and both commands report the 2 actually
        // healed. At full health, or at 0 HP, nothing is returned.
        Assert.Equal(new[] { "FirstAidBanner(2)", "Heal(2)" }, firstAid.Activate(hurt, null));
        Assert.Equal(20, hurt.CurrentHP);
        Assert.Empty(firstAid.Activate(hurt, null));
        Assert.Empty(firstAid.Activate(Owner(0), null));
    }

    [Fact]
    public void PracticeRaisesMinDamageUpToMax()
    {
        Talent_Practice practice = new Talent_Practice { Name = "Practice", Amount = 2 };
        Weapon weapon = Arm(3, 4);

        // The Amount is 2, but min 3 can only rise by 1 before it reaches max 4, and the banner
        // reports that +1. Once min equals max, the talent returns nothing.
        Assert.Equal(new[] { "Banner(Practice\nMin Dmg +1)" }, practice.Activate(Owner(5), weapon));
        Assert.Equal(4, weapon.MinDamage);
        Assert.Empty(practice.Activate(Owner(5), weapon));
    }

    [Fact]
    public void DamageTalentsChangeTheHitsTotal()
    {
        // Base 3 equals the weapon's minimum of 3, so total 5 becomes 10. With base 4, above the
        // minimum, nothing is returned and total stays 6.
        Dictionary<string, int> minimum = Hit(5, baseDamage: 3);
        Assert.Single(new Talent_Compensator().Activate(Owner(5), Arm(3, 6), minimum));
        Assert.Equal(10, minimum["total"]);
        Dictionary<string, int> higher = Hit(6, baseDamage: 4);
        Assert.Empty(new Talent_Compensator().Activate(Owner(5), Arm(3, 6), higher));
        Assert.Equal(6, higher["total"]);

        Dictionary<string, int> missed = Hit(5);
        // A miss chance of 1 always misses and zeroes the total. A chance of 0 never does.
        Assert.Single(new Talent_Clumsy { MissChance = 1 }.Activate(Owner(5), null, missed));
        Assert.Equal(0, missed["total"]);
        Assert.Empty(new Talent_Clumsy { MissChance = 0 }.Activate(Owner(5), null, Hit(5)));

        // A quarter of the health left: one 20% share of health, three of health lost.
        Dictionary<string, int> vigor = Hit(5);
        // Fractions of a share count for nothing: .25/.2 gives one share, so 5 becomes 6, and
        // .75/.2 gives three shares, so the loss version makes 5 into 8.
        new Talent_DamagePerHealthPct { PerHealthIncrement = .2f }.Activate(Owner(5), null, vigor);
        Assert.Equal(6, vigor["total"]);
        Dictionary<string, int> desperation = Hit(5);
        new Talent_DamagePerHealthPct { PerHealthIncrement = .2f, BonusForLossInstead = true }.Activate(Owner(5), null, desperation);
        Assert.Equal(8, desperation["total"]);
        // At full health no health has been lost, so the loss version adds nothing and returns no
        // command.
        Assert.Empty(new Talent_DamagePerHealthPct { PerHealthIncrement = .2f, BonusForLossInstead = true }.Activate(Owner(20), null, Hit(5)));
    }

    [Fact]
    public void UnpredictableRerollsOverAWiderRangeAndBannersOnlyOutsideTheWeapons()
    {
        Talent_Unpredictable unpredictable = new Talent_Unpredictable { IncreaseAmount = 2, DecreaseAmount = 1 };
        HashSet<int> rolls = new HashSet<int>();
        // With the weapon fixed at 3 to 3, 200 rerolls are expected to produce every base in 2, 3
        // and 4. The total always stays base plus 2. A banner appears only when the new base
        // differs from the weapon's 3.
        for (int i = 0; i < 200; i++)
        {
            Dictionary<string, int> hit = Hit(5);
            List<string> commands = unpredictable.Activate(Owner(5), Arm(3, 3), hit);
            rolls.Add(hit["base"]);
            Assert.Equal(hit["base"] + 2, hit["total"]);
            Assert.Equal(hit["base"] != 3, commands.Count == 1);
        }
        Assert.Equal(new HashSet<int> { 2, 3, 4 }, rolls);
    }

    [Fact]
    public void GrowthTalentsRaiseStatsWhileAlive()
    {
        RPGCharacter alive = Owner(5);
        // A fresh character starts at 0 Strength and 0 Dexterity, so the values afterwards equal
        // the two Amounts.
        new Talent_StillGrowing { Amount = 2 }.Activate(alive, null);
        new Talent_FastLearner { Amount = 3 }.Activate(alive, null);
        Assert.Equal((2, 3), (alive.Strength, alive.Dexterity));

        RPGCharacter dead = Owner(0);
        // At 0 HP neither talent returns anything or changes a stat.
        Assert.Empty(new Talent_StillGrowing().Activate(dead, null));
        Assert.Empty(new Talent_FastLearner().Activate(dead, null));
        Assert.Equal((0, 0), (dead.Strength, dead.Dexterity));
    }

    [Fact]
    public void BladeCounterTurnsDamageTakenIntoCritRateForOneBattle()
    {
        Weapon weapon = Arm(1, 2, .1f);
        // Firing at OnCraft leaves five qualities on the weapon: the one Fire added and four more.
        Fire(weapon, new WeaponQuality_BladeCounter { Name = "Blade Counter", ConversionRate = 2, TriggerType = TriggerType.OnCraft }, TriggerType.OnCraft);
        Assert.Equal(5, weapon.WeaponQualities.Count);

        // The weapon takes 15 damage while defending. At the next attacking turn start its crit
        // chance goes from .1 to .4, compared to four decimal places because float sums are not
        // exact.
        weapon.ActivateQualityEffects(TriggerType.DefendingTurnEnd, Owner(5), weapon, Hit(15));
        weapon.ActivateQualityEffects(TriggerType.AttackingTurnStart, Owner(5), weapon);
        Assert.Equal(.4f, weapon.CriticalStrikeChance, 4);
        Assert.Equal(new[] { "Banner(Blade Counter!)" }, weapon.ActivateQualityEffects(TriggerType.AttackingCrit, Owner(5), weapon, Hit(5)));

        // A new battle followed by a turn start returns crit chance to the crafted .1.
        weapon.ActivateQualityEffects(TriggerType.AttackingBattleStart, Owner(5), weapon);
        weapon.ActivateQualityEffects(TriggerType.AttackingTurnStart, Owner(5), weapon);
        Assert.Equal(.1f, weapon.CriticalStrikeChance, 4);
    }

    [Fact]
    public void NumbingColdSlowsTheEnemyByEachHitUntilTheNextBattle()
    {
        Weapon weapon = Arm(1, 2);
        // The same weapon is used for both sides here. Each of the two attacking hits adds the
        // increment of 1, so incoming damage is later cut by 2.
        Fire(weapon, new WeaponQuality_NumbingCold { DamageReductionIncrement = 1, TriggerType = TriggerType.OnCraft }, TriggerType.OnCraft);
        weapon.ActivateQualityEffects(TriggerType.AttackingDmgCalculated, Owner(5), weapon, Hit(3));
        weapon.ActivateQualityEffects(TriggerType.AttackingDmgCalculated, Owner(5), weapon, Hit(3));

        Dictionary<string, int> incoming = Hit(5);
        Assert.Equal(new[] { "BannerOther(Slow\n-2 Dmg)" }, weapon.ActivateQualityEffects(TriggerType.DefendingDmgCalculated, Owner(5), weapon, incoming));
        // The total goes from 5 to 3. A hit of 1 drops to 0, not below, in the next step.
        Assert.Equal(3, incoming["total"]);
        Dictionary<string, int> small = Hit(1);
        weapon.ActivateQualityEffects(TriggerType.DefendingDmgCalculated, Owner(5), weapon, small);
        Assert.Equal(0, small["total"]);

        // A new battle start clears the reduction, so the next hit keeps its full 5.
        weapon.ActivateQualityEffects(TriggerType.AttackingBattleStart, Owner(5), weapon);
        Dictionary<string, int> after = Hit(5);
        weapon.ActivateQualityEffects(TriggerType.DefendingDmgCalculated, Owner(5), weapon, after);
        Assert.Equal(5, after["total"]);
    }

    [Fact]
    public void DullBladeWearsDownAndItsResetterRestoresFromTheThirdBattle()
    {
        Weapon weapon = Arm(1, 3);
        WeaponQuality_DullBlade dull = new WeaponQuality_DullBlade { Name = "Dull Blade", DamageReductionAmount = 1, TriggerType = TriggerType.AttackingTurnEnd };
        WeaponQuality_DullBladeResetter resetter = new WeaponQuality_DullBladeResetter { TriggerType = TriggerType.AttackingBattleStart };

        // This first battle start only sets up the resetter. It counts as the first of the battles
        // the resetter waits out.
        Fire(weapon, resetter, TriggerType.AttackingBattleStart);
        Assert.Equal(new[] { "Banner(Dull Blade\n-1 Dmg)" }, Fire(weapon, dull, TriggerType.AttackingTurnEnd, hit: Hit(5)));
        // Against a defender at 0 HP no banner is returned. After these two turn ends, damage
        // reads 0 to 1.
        Assert.Empty(Fire(weapon, dull, TriggerType.AttackingTurnEnd, hit: Hit(5, defenderHP: 0)));
        Assert.Equal((0, 1), (weapon.MinDamage, weapon.MaxDamage));
        Assert.Equal(new[] { "Banner(Dull Blade\n-1 Dmg)" }, Fire(weapon, dull, TriggerType.AttackingTurnEnd, hit: Hit(5)));
        // Once both numbers reach 0, the banner changes from -1 Dmg to Dmg Zeroed.
        Assert.Equal(new[] { "Banner(Dull Blade\nDmg Zeroed)" }, Fire(weapon, dull, TriggerType.AttackingTurnEnd, hit: Hit(5)));

        // This is the resetter's second battle start, and damage stays at zero. The third start
        // restores the crafted 1 to 3 with a banner.
        Assert.Empty(Fire(weapon, resetter, TriggerType.AttackingBattleStart));
        Assert.Equal((0, 0), (weapon.MinDamage, weapon.MaxDamage));
        Assert.Equal(new[] { "Banner(Dull Blade\nDmg Reset)" }, Fire(weapon, resetter, TriggerType.AttackingBattleStart));
        Assert.Equal((1, 3), (weapon.MinDamage, weapon.MaxDamage));
    }

    [Fact]
    public void MomentumBuildsCritRateToOneAndItsResetterRestoresIt()
    {
        Weapon weapon = Arm(1, 3, .85f);
        WeaponQuality_Momentum momentum = new WeaponQuality_Momentum { Name = "Momentum", CriticalIncreaseAmount = .1f, TriggerType = TriggerType.AttackingTurnEnd };
        WeaponQuality_MomentumResetter resetter = new WeaponQuality_MomentumResetter { TriggerType = TriggerType.AttackingBattleStart };

        Fire(weapon, resetter, TriggerType.AttackingBattleStart);
        // Each turn end adds .1. From .85, the second step stops at exactly 1 rather than 1.05,
        // and after that the banner reads Crit Rate Maxed.
        Assert.Equal(new[] { "Banner(Momentum\n+10% Crit Rate)" }, Fire(weapon, momentum, TriggerType.AttackingTurnEnd, hit: Hit(5)));
        Fire(weapon, momentum, TriggerType.AttackingTurnEnd, hit: Hit(5));
        Assert.Equal(1, weapon.CriticalStrikeChance);
        Assert.Equal(new[] { "Banner(Momentum\nCrit Rate Maxed)" }, Fire(weapon, momentum, TriggerType.AttackingTurnEnd, hit: Hit(5)));

        // As with Dull Blade, the second battle start leaves crit at 1, and the third restores the
        // crafted .85.
        Fire(weapon, resetter, TriggerType.AttackingBattleStart);
        Assert.Equal(1, weapon.CriticalStrikeChance);
        Fire(weapon, resetter, TriggerType.AttackingBattleStart);
        Assert.Equal(.85f, weapon.CriticalStrikeChance);
    }

    [Fact]
    public void QualitiesOnAHitCutOrMissIt()
    {
        WeaponQuality_CrescentGuard guard = new WeaponQuality_CrescentGuard { Name = "Guard", DamageReductionAmount = 2, TriggerType = TriggerType.DefendingDmgCalculated };
        Dictionary<string, int> hit = Hit(5);
        // Note the space before Blocks in the banner. A hit of 1 can only lose 1, so the banner
        // reports the 1 actually blocked and the total stops at 0.
        Assert.Equal(new[] { "Banner(Guard\n Blocks 2 Dmg)" }, Fire(Arm(1, 2), guard, TriggerType.DefendingDmgCalculated, hit: hit));
        Assert.Equal(3, hit["total"]);
        Dictionary<string, int> small = Hit(1);
        Assert.Equal(new[] { "Banner(Guard\n Blocks 1 Dmg)" }, Fire(Arm(1, 2), guard, TriggerType.DefendingDmgCalculated, hit: small));
        Assert.Equal(0, small["total"]);

        Dictionary<string, int> missed = Hit(5);
        // A miss chance of 1 zeroes the total. A chance of 0 returns nothing and leaves 5.
        Fire(Arm(1, 2), new WeaponQuality_Unwieldy { MissChance = 1, TriggerType = TriggerType.AttackingDmgCalculated }, TriggerType.AttackingDmgCalculated, hit: missed);
        Assert.Equal(0, missed["total"]);
        Dictionary<string, int> landed = Hit(5);
        Assert.Empty(Fire(Arm(1, 2), new WeaponQuality_Unwieldy { MissChance = 0, TriggerType = TriggerType.AttackingDmgCalculated }, TriggerType.AttackingDmgCalculated, hit: landed));
        Assert.Equal(5, landed["total"]);
    }

    [Fact]
    public void WeightQualitiesSnapToTheNextWeightClass()
    {
        // A weight of .6 moves to the next class in the quality's direction. One already at the
        // lightest, or the heaviest, stays there.
        Weapon light = Arm(1, 2, weight: .6f);
        Fire(light, new WeaponQuality_LightAsAir(), TriggerType.OnCraft);
        Assert.Equal(Weapon.WEIGHT_MEDIUM, light.Weight);
        Weapon lightest = Arm(1, 2, weight: .1f);
        Fire(lightest, new WeaponQuality_LightAsAir(), TriggerType.OnCraft);
        Assert.Equal(Weapon.WEIGHT_LIGHTEST, lightest.Weight);

        Weapon heavy = Arm(1, 2, weight: .6f);
        Fire(heavy, new WeaponQuality_WeightOfEarth(), TriggerType.OnCraft);
        Assert.Equal(Weapon.WEIGHT_HEAVY, heavy.Weight);
        Weapon heaviest = Arm(1, 2, weight: 1);
        Fire(heaviest, new WeaponQuality_WeightOfEarth(), TriggerType.OnCraft);
        Assert.Equal(Weapon.WEIGHT_HEAVIEST, heaviest.Weight);
    }

    [Fact]
    public void BloodSacrificeCostsHealthButNeverTheLastPoint()
    {
        RPGCharacter wielder = Owner(10);
        WeaponQuality_BloodSacrifice sacrifice = new WeaponQuality_BloodSacrifice { HPLost = 2, TriggerType = TriggerType.AttackingTurnStart };
        // HP goes from 10 to 8 with both a banner and a damage command.
        Assert.Equal(new[] { "BloodSacBanner(2)", "Damage(2)" }, Fire(Arm(1, 2), sacrifice, TriggerType.AttackingTurnStart, wielder));
        Assert.Equal(8, wielder.CurrentHP);

        RPGCharacter weak = Owner(2);
        // At 2 HP the 2-point cost would leave 0, so nothing is returned and HP stays 2.
        Assert.Empty(Fire(Arm(1, 2), sacrifice, TriggerType.AttackingTurnStart, weak));
        Assert.Equal(2, weak.CurrentHP);
    }

    [Fact]
    public void CraftQualitiesReshapeTheWeaponsNumbers()
    {
        Weapon blessed = Arm(3, 6);
        // The bonus goes to both ends, so 3 to 6 becomes 8 to 11.
        Fire(blessed, new WeaponQuality_BloodBlessing { BonusDamage = 5 }, TriggerType.OnCraft);
        Assert.Equal((8, 11), (blessed.MinDamage, blessed.MaxDamage));

        Weapon gold = Arm(3, 6, .1f);
        // Only max damage and crit rate change: 6 becomes 8, .1 becomes .2, and min stays 3.
        Fire(gold, new WeaponQuality_Extravagance { MaxDamageBonus = 2, CritRateBonus = .1f }, TriggerType.OnCraft);
        Assert.Equal((3, 8), (gold.MinDamage, gold.MaxDamage));
        Assert.Equal(.2f, gold.CriticalStrikeChance, 4);

        Weapon moon = Arm(3, 6, .9f);
        // Crit rate is set to .3 even though the weapon started higher, at .9.
        Fire(moon, new WeaponQuality_GuidingMoonlight { LockedCritRate = .3f }, TriggerType.OnCraft);
        Assert.Equal(.3f, moon.CriticalStrikeChance);

        Weapon sharp = Arm(3, 6);
        Fire(sharp, new WeaponQuality_Precision { CriticalDamageModifier = 5 }, TriggerType.OnCraft);
        Assert.Equal(5, sharp.CriticalDamageModifier);

        Weapon trueStrike = Arm(3, 6, .23f);
        Fire(trueStrike, new WeaponQuality_TrueStrike { CritPercentPerDamageBonus = .05f }, TriggerType.OnCraft);
        // The crit rate of .23 at .05 per point buys 4 whole damage points, added to both ends (3
        // to 7, 6 to 10). The leftover .03 is not kept, and crit rate ends at 0.
        Assert.Equal((7, 10, 0f), (trueStrike.MinDamage, trueStrike.MaxDamage, trueStrike.CriticalStrikeChance));
    }
}

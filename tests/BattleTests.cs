/*
 * Builds weapons, characters and enemies as ScriptableObject data in code, arms an adventurer the
 * way the crafting panel does, and checks the fight through BattleHandler's per-turn TurnDetails.
 * Weapon, Character and Enemy fill in only the fields a test needs. An enemy always gets a
 * fixed-damage weapon with a crit chance of 0, so its hits are predictable. Every test that fights
 * calls Hero before AddBattle. The assertions then read each turn's damage, defender health, crit
 * and final-blow flags, and the effect commands queued per trigger.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The fight's rules, through Battle as BattleHandler runs it.</summary>
public class BattleTests
{
    /// <summary>
    /// min and max bound the damage roll, crit is the strike chance and critMod the crit
    /// multiplier. weight only matters when usesWeight is true; the first fight uses a chance of 1
    /// and sees every hero turn crit.
    /// </summary>
    static WeaponData Weapon(int min, int max, float crit, float critMod = 2, bool usesWeight = false, float weight = .5f)
    {
        WeaponData data = ScriptableObject.CreateInstance<WeaponData>();
        data.Weapon.WeaponName = "Test";
        data.Weapon.MinDamage = min;
        data.Weapon.MaxDamage = max;
        data.Weapon.CriticalStrikeChance = crit;
        data.Weapon.CriticalDamageModifier = critMod;
        data.Weapon.UsesWeight = usesWeight;
        data.Weapon.Weight = weight;
        return data;
    }

    /// <summary>
    /// Talents go onto the data's TalentData list, so any number can follow the stats.
    /// </summary>
    static RPGCharacterData Character(string name, int hp, int str = 0, int dex = 0, params TalentWrapper[] talents)
    {
        RPGCharacterData data = ScriptableObject.CreateInstance<RPGCharacterData>();
        data.RPGCharacter.CharacterName = name;
        data.RPGCharacter.MaxHP = hp;
        data.RPGCharacter.Strength = str;
        data.RPGCharacter.Dexterity = dex;
        data.RPGCharacter.TalentData.AddRange(talents);
        return data;
    }

    /// <summary>
    /// min and max both equal damage and the crit chance is 0, so every enemy hit deals exactly
    /// damage.
    /// </summary>
    static CombatantData Enemy(string name, int hp, int damage)
    {
        CombatantData data = ScriptableObject.CreateInstance<CombatantData>();
        data.RPGCharacterData = Character(name, hp);
        data.WeaponData = Weapon(damage, damage, 0);
        return data;
    }

    /// <summary>The example's scene with the active adventurer armed as the crafting panel arms him.</summary>
    static RPGCharacterHandler Hero(RPGCharacterData character, WeaponData weapon)
    {
        new Play();
        RPGCharacterHandler hero = Object.Instantiate(GameManager.Instance.CharacterPrefab).GetComponent<RPGCharacterHandler>();
        hero.RPGCharacterData = character;
        // BuildCharacter comes before the weapon is set, because hero.RPGCharacter is passed to
        // the OnCraft effects two lines below.
        hero.BuildCharacter();
        // The hero holds the result of GetWeaponCopy rather than the WeaponData itself.
        hero.WeaponHandler.Weapon = weapon.GetWeaponCopy();
        hero.WeaponHandler.Weapon.ActivateQualityEffects(TriggerType.OnCraft, hero.RPGCharacter, hero.WeaponHandler.Weapon);
        // The hero becomes the active adventurer before ClearBattleData runs, and both happen
        // before the test's AddBattle calls.
        GameManager.Instance.ActiveAdventurer = hero;
        BattleHandler.Instance.ClearBattleData();
        return hero;
    }

    [Fact]
    public void AWholeFightAlternatesFromTheHeroWithWeightAndCritUntilTheFinalBlow()
    {
        // Hero 20 HP against a 25 HP rat that hits for 2, with every hero hit a crit of 10. Rat
        // 25-10=15, hero 20-2=18, rat 15-10=5, hero 18-2=16, rat 5-10=-5. That is five turns, with
        // the hero attacking on the even indices.
        Hero(Character("Hero", 20, 2, 2), Weapon(3, 3, 1, 2, true));
        BattleHandler.Instance.AddBattle(Enemy("Rat", 25, 2));

        List<TurnDetails> turns = BattleHandler.Instance.RunAutoBattle()[0];

        // (3 + weight bonus 2) x 2 on every crit; the rat hits back for 2.
        Assert.Equal(new[] { 10, 2, 10, 2, 10 }, turns.Select(t => t.DamageDealt));
        Assert.Equal(new[] { 15, 18, 5, 16, -5 }, turns.Select(t => t.DefenderHealth));
        Assert.Equal(new[] { true, false, true, false, true }, turns.Select(t => t.DealtCritical));
        Assert.Equal(new[] { false, false, false, false, true }, turns.Select(t => t.WasFinalBlow));
        Assert.Equal("Hero", turns[0].Attacker.RPGCharacter.CharacterName);
        // The last DefendingTurnEnd command of the first turn is the hit banner, carrying the 10
        // damage and two true flags as text.
        Assert.Equal("HitBanner(10,True,True)", turns[0].EffectCommands[TriggerType.DefendingTurnEnd].Last());
        // Battle-start effects are queued only with the first turn, and battle-end ones with the
        // last.
        Assert.True(turns[0].EffectCommands.ContainsKey(TriggerType.AttackingBattleStart));
        Assert.False(turns[1].EffectCommands.ContainsKey(TriggerType.AttackingBattleStart));
        Assert.True(turns[4].EffectCommands.ContainsKey(TriggerType.AttackingBattleEnd));
        // The rat fell, so the adventurer did not lose.
        Assert.False(BattleHandler.DidActiveAdventurerLose(turns));
    }

    [Fact]
    public void RunAutoBattleCarriesHealthOverAndStopsAtTheFirstLostBattle()
    {
        // Rat: 8-4=4, hero 10-3=7, rat 4-4=0. Troll: 40-4=36, then the hero at 7 takes 3 down to
        // 4, which is battles[1][1]. The trade goes on 32, 1, 28, -2, so the hero falls and the
        // dragon is never fought.
        Hero(Character("Hero", 10), Weapon(4, 4, 0));
        BattleHandler.Instance.AddBattle(Enemy("Rat", 8, 3));
        BattleHandler.Instance.AddBattle(Enemy("Troll", 40, 3));
        BattleHandler.Instance.AddBattle(Enemy("Dragon", 50, 9));

        List<List<TurnDetails>> battles = BattleHandler.Instance.RunAutoBattle();

        // The troll fight starts at the 7 HP the rat left.

        Assert.Equal(2, battles.Count);
        Assert.Equal(4, battles[1][1].DefenderHealth);
        Assert.True(BattleHandler.DidActiveAdventurerLose(battles[1]));
        // Single requires exactly one dead-adventurer record, naming the hero and the troll that
        // killed him.
        DeadAdventurerData dead = BattleHandler.Instance.QuestResults.DeadAdventurerData.Single();
        Assert.Equal(("Hero", "Troll"), (dead.AdventurerName, dead.KillerName));
    }

    [Fact]
    public void WeightBonusRoundsEachHalfToEven()
    {
        Weapon weapon = Weapon(1, 1, 0, 2, true, .25f).GetWeaponCopy();
        RPGCharacter character = Character("Hero", 1, 10, 10).GetRPGCharacterCopy();

        // With weight .25 and both stats at 10 the bonus is 10. Turning UsesWeight off, or passing
        // no character, gives 0.
        Assert.Equal(10, weapon.GetWeightBonusDamage(character));
        weapon.UsesWeight = false;
        Assert.Equal(0, weapon.GetWeightBonusDamage(character));
        Assert.Equal(0, weapon.GetWeightBonusDamage(null));
    }

    [Fact]
    public void CopiesTakeQualitiesOfTheirOwnAndLeaveTheWeaponsDescriptionBehind()
    {
        // The blade counter sits on the Gold material with an OnCraft trigger. Both weapons share
        // that material but differ in base crit, .2 against .05.
        WeaponQualityWrapper_Precision precision = ScriptableObject.CreateInstance<WeaponQualityWrapper_Precision>();
        WeaponQualityWrapper_BladeCounter bladeCounter = ScriptableObject.CreateInstance<WeaponQualityWrapper_BladeCounter>();
        bladeCounter.WeaponQuality.TriggerType = TriggerType.OnCraft;
        WeaponMaterialData material = ScriptableObject.CreateInstance<WeaponMaterialData>();
        material.WeaponMaterial.MaterialName = "Gold";
        material.WeaponMaterial.WeaponQualityData.Add(bladeCounter);
        WeaponData style = Weapon(1, 2, .2f);
        style.Weapon.WeaponDescription = "Sharp";
        style.Weapon.CraftingIcon = new Sprite();
        style.Weapon.WeaponQualityData.Add(precision);
        style.Weapon.WeaponMaterialData = material;
        WeaponData other = Weapon(1, 2, .05f);
        other.Weapon.WeaponMaterialData = material;

        // Both copies run their OnCraft effects, so the shared material's blade counter is
        // triggered once from each weapon.
        Weapon copy = style.GetWeaponCopy();
        Weapon otherCopy = other.GetWeaponCopy();
        copy.ActivateQualityEffects(TriggerType.OnCraft, null, copy);
        otherCopy.ActivateQualityEffects(TriggerType.OnCraft, null, otherCopy);

        // The style's own quality comes before the material's in the copy's list.
        Assert.Equal(new[] { typeof(WeaponQuality_Precision), typeof(WeaponQuality_BladeCounter) }, copy.WeaponQualities.Take(2).Select(q => q.GetType()));
        // The copy holds a new quality instance, not the wrapper's own.
        Assert.NotSame(precision.WeaponQuality, copy.WeaponQualities[0]);
        // Each GetWeaponMaterialCopy call yields fresh quality instances too.
        Assert.NotSame(material.GetWeaponMaterialCopy().WeaponQualities[0], material.GetWeaponMaterialCopy().WeaponQualities[0]);
        // Each blade counter rebuilds its crit rate from its own weapon's base.
        copy.ActivateQualityEffects(TriggerType.AttackingTurnStart, null, copy);
        Assert.Equal(.2f, copy.CriticalStrikeChance);
        // Description and crafting icon are not carried over to the copy, while the material is.
        Assert.Null(copy.WeaponDescription);
        Assert.Null(copy.CraftingIcon);
        Assert.Equal("Gold", copy.WeaponMaterial.MaterialName);
    }
}

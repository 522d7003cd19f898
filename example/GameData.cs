// The host's part: the game's data assets (materials, styles, adventurers, enemies and the quest), as
// the editor would have saved them. Every talent and weapon quality appears at least once.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every data asset in its constructor, in an order the lookups depend on: materials and
/// styles first, then adventurers and enemies, then the quest, whose encounters look materials and
/// styles up by name and enemies by key. Each asset is a ScriptableObject instance named after its
/// display name. Qualities and talents are configured objects placed in typed wrapper assets with
/// the same name, and their icons are sprites named from that name with spaces removed. The filled
/// lists are public so scene-building code can hand them to scripts and look items up.
/// </summary>
public class GameData
{
    public readonly List<WeaponMaterialData> Materials = new List<WeaponMaterialData>();
    public readonly List<WeaponData> Styles = new List<WeaponData>();
    public readonly List<RPGCharacterData> Adventurers = new List<RPGCharacterData>();
    /// <summary>
    /// Keyed by enemy name. Adding a name twice replaces the earlier asset, and indexing a name
    /// that was never added throws KeyNotFoundException.
    /// </summary>
    public readonly Dictionary<string, CombatantData> Enemies = new Dictionary<string, CombatantData>();
    public QuestData Quest;

    /// <summary>
    /// List.Find returns the first match, or null when no name matches. A null material or style
    /// given to Encounter adds no unlock.
    /// </summary>
    public WeaponMaterialData Material(string name) { return Materials.Find(m => m.MaterialName == name); }
    public WeaponData Style(string name) { return Styles.Find(s => s.WeaponName == name); }

    /// <summary>
    /// Creates an unsaved in-memory instance and gives it the display name, so the dump and the
    /// lookups show readable names.
    /// </summary>
    static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The constraint pairs each wrapper with its own quality type, so a mismatched pair does not
    /// compile. The wrapper is returned as the base type so different qualities fit one params
    /// array. Example: "Guiding Moonlight" gets the icon "Icon_Quality_GuidingMoonlight".
    /// </summary>
    static WeaponQualityWrapper Quality<TWrapper, TQuality>(TQuality quality, string name, TriggerType trigger, string description)
        where TWrapper : WeaponQualityWrapper<TQuality> where TQuality : WeaponQuality
    {
        quality.Name = name;
        quality.TriggerType = trigger;
        quality.Description = description;
        quality.QualityIcon = Make.Sprite("Icon_Quality_" + name.Replace(" ", ""));
        TWrapper wrapper = Asset<TWrapper>(name);
        wrapper.WeaponQuality = quality;
        return wrapper;
    }

    /// <summary>
    /// Works like Quality for talents. The description goes into RawDescription unchanged, with its
    /// {0} and {1} placeholders still in place.
    /// </summary>
    static TalentWrapper Talent<TWrapper, TTalent>(TTalent talent, string name, TriggerType trigger, string description)
        where TWrapper : TalentWrapper<TTalent> where TTalent : Talent
    {
        talent.Name = name;
        talent.TriggerType = trigger;
        talent.RawDescription = description;
        talent.TalentIcon = Make.Sprite("Icon_Talent_" + name.Replace(" ", ""));
        TWrapper wrapper = Asset<TWrapper>(name);
        wrapper.Talent = talent;
        return wrapper;
    }

    /// <summary>
    /// Writes into the WeaponMaterial the asset already holds, and appends the qualities in the
    /// order given. Example: "Frost Iron" gets the icon "Icon_Material_FrostIron".
    /// </summary>
    void AddMaterial(string name, string description, params WeaponQualityWrapper[] qualities)
    {
        WeaponMaterialData data = Asset<WeaponMaterialData>(name);
        data.WeaponMaterial.MaterialName = name;
        data.WeaponMaterial.MaterialDescription = description;
        data.WeaponMaterial.Appearance = Make.Sprite("Icon_Material_" + name.Replace(" ", ""));
        data.WeaponMaterial.WeaponQualityData.AddRange(qualities);
        Materials.Add(data);
    }

    /// <summary>
    /// Unlike the other icon names, this one keeps spaces, so the enemy weapon "Cave Rat Attack"
    /// asks for "Icon_Weapon_Cave Rat Attack".
    /// </summary>
    static WeaponData Weapon(string name, int min, int max, float weight, float crit, float critMod, bool usesWeight, params WeaponQualityWrapper[] qualities)
    {
        WeaponData data = Asset<WeaponData>(name);
        Weapon weapon = data.Weapon;
        weapon.WeaponName = name;
        weapon.MinDamage = min;
        weapon.MaxDamage = max;
        weapon.Weight = weight;
        weapon.CriticalStrikeChance = crit;
        weapon.CriticalDamageModifier = critMod;
        weapon.UsesWeight = usesWeight;
        weapon.CraftingIcon = Make.Sprite("Icon_Weapon_" + name);
        weapon.WeaponQualityData.AddRange(qualities);
        return data;
    }

    void AddStyle(string name, string description, int min, int max, float weight, float crit, params WeaponQualityWrapper[] qualities)
    {
        // Every style gets a critical damage modifier of 2 and uses weight. Only enemy weapons
        // pass false.
        WeaponData data = Weapon(name, min, max, weight, crit, 2, true, qualities);
        data.Weapon.WeaponDescription = description;
        Styles.Add(data);
    }

    static RPGCharacterData Character(string name, string flavor, int hp, int str, int dex, Texture background, params TalentWrapper[] talents)
    {
        RPGCharacterData data = Asset<RPGCharacterData>(name);
        RPGCharacter character = data.RPGCharacter;
        character.CharacterName = name;
        character.FlavorText = flavor;
        character.MaxHP = hp;
        // Current HP starts equal to max HP.
        character.CurrentHP = hp;
        character.Strength = str;
        character.Dexterity = dex;
        character.BGImage = background;
        character.TalentData.AddRange(talents);
        return data;
    }

    void AddEnemy(string name, int hp, int min, int max, string background, params TalentWrapper[] talents)
    {
        CombatantData data = Asset<CombatantData>(name);
        // Enemies have empty flavor text, 0 STR and 0 DEX, and the background "BG_" plus the given
        // word. Their weapon is named after them, with 5% crit, x2 crit damage and no weight: the
        // Troll hits for 4 to 6 and has 24 HP.
        data.RPGCharacterData = Character(name, "", hp, 0, 0, Make.Texture("BG_" + background), talents);
        data.WeaponData = Weapon(name + " Attack", min, max, 0, .05f, 2, false);
        Enemies[name] = data;
    }

    static Encounter Encounter(string name, bool milestone, CombatantData enemy, WeaponMaterialData material = null, WeaponData style = null)
    {
        // Each encounter holds exactly one possible enemy, plus at most one material and one style
        // to unlock.
        Encounter encounter = new Encounter { EncounterName = name, IsMilestone = milestone };
        encounter.PossibleEnemies.Add(enemy);
        if (material != null) encounter.MaterialsUnlockedOnWin.Add(material);
        if (style != null) encounter.WeaponStylesUnlockedOnWin.Add(style);
        return encounter;
    }

    public GameData()
    {
        // Iron has no qualities. Gold's figures are only in its text, because its quality object
        // gets no fields set here.
        AddMaterial("Iron", "Plain and dependable.");
        AddMaterial("Gold", "Shiny: +2 max damage and +10% crit rate.",
            Quality<WeaponQualityWrapper_Extravagance, WeaponQuality_Extravagance>(new WeaponQuality_Extravagance(), "Extravagance", TriggerType.OnCraft, "+2 max damage, +10% crit rate"));
        AddMaterial("Moonsilver", "Guided by the moon.",
            Quality<WeaponQualityWrapper_GuidingMoonlight, WeaponQuality_GuidingMoonlight>(new WeaponQuality_GuidingMoonlight { LockedCritRate = .3f }, "Guiding Moonlight", TriggerType.OnCraft, "Crit rate is always 30%"));
        // Bloodstone carries two qualities with different triggers, in this order.
        AddMaterial("Bloodstone", "It drinks from its wielder.",
            Quality<WeaponQualityWrapper_BloodSacrifice, WeaponQuality_BloodSacrifice>(new WeaponQuality_BloodSacrifice { HPLost = 1 }, "Blood Sacrifice", TriggerType.AttackingTurnStart, "Lose 1 HP before each attack"),
            Quality<WeaponQualityWrapper_BloodBlessing, WeaponQuality_BloodBlessing>(new WeaponQuality_BloodBlessing { BonusDamage = 4 }, "Blood Blessing", TriggerType.OnCraft, "+4 damage"));
        AddMaterial("Frost Iron", "Cold to the touch.",
            Quality<WeaponQualityWrapper_NumbingCold, WeaponQuality_NumbingCold>(new WeaponQuality_NumbingCold { DamageReductionIncrement = 1 }, "Numbing Cold", TriggerType.OnCraft, "Each hit slows the enemy: -1 damage to its hits"));
        AddMaterial("Obsidian", "Sharp as glass.",
            Quality<WeaponQualityWrapper_Precision, WeaponQuality_Precision>(new WeaponQuality_Precision { CriticalDamageModifier = 3 }, "Precision", TriggerType.OnCraft, "Crits deal x3 damage"));
        AddMaterial("Wyrmsong Steel", "Forged in dragon song.",
            Quality<WeaponQualityWrapper_CrescentGuard, WeaponQuality_CrescentGuard>(new WeaponQuality_CrescentGuard { DamageReductionAmount = 2 }, "Crescent Guard", TriggerType.DefendingDmgCalculated, "Blocks 2 damage of each hit taken"));

        AddStyle("Dagger", "Quick and light.", 2, 4, .1f, .15f,
            Quality<WeaponQualityWrapper_LightAsAir, WeaponQuality_LightAsAir>(new WeaponQuality_LightAsAir(), "Light as Air", TriggerType.OnCraft, "One weight class lighter"));
        AddStyle("Longsword", "A true blade.", 3, 5, .5f, .1f,
            Quality<WeaponQualityWrapper_TrueStrike, WeaponQuality_TrueStrike>(new WeaponQuality_TrueStrike { CritPercentPerDamageBonus = .05f }, "True Strike", TriggerType.OnCraft, "Every 5% crit rate becomes +1 damage"));
        // Rapier and Cleaver each pair a per-attack quality with a resetter quality triggered at
        // battle start.
        AddStyle("Rapier", "Builds momentum.", 2, 4, .25f, .2f,
            Quality<WeaponQualityWrapper_Momentum, WeaponQuality_Momentum>(new WeaponQuality_Momentum { CriticalIncreaseAmount = .1f }, "Momentum", TriggerType.AttackingTurnEnd, "+10% crit rate after each attack"),
            Quality<WeaponQualityWrapper_MomentumResetter, WeaponQuality_MomentumResetter>(new WeaponQuality_MomentumResetter(), "Momentum Reset", TriggerType.AttackingBattleStart, "Momentum fades between battles"));
        AddStyle("Katana", "Answers every cut.", 3, 5, .4f, .15f,
            Quality<WeaponQualityWrapper_BladeCounter, WeaponQuality_BladeCounter>(new WeaponQuality_BladeCounter { ConversionRate = 2 }, "Blade Counter", TriggerType.OnCraft, "Damage taken raises the next attack's crit rate"));
        AddStyle("Claymore", "Heavy and wild.", 5, 8, .9f, .05f,
            Quality<WeaponQualityWrapper_WeightOfEarth, WeaponQuality_WeightOfEarth>(new WeaponQuality_WeightOfEarth(), "Weight of Earth", TriggerType.OnCraft, "One weight class heavier"),
            Quality<WeaponQualityWrapper_Unwieldy, WeaponQuality_Unwieldy>(new WeaponQuality_Unwieldy { MissChance = .2f }, "Unwieldy", TriggerType.AttackingDmgCalculated, "20% of attacks miss"));
        AddStyle("Cleaver", "Dulls as it chops.", 4, 7, .75f, .1f,
            Quality<WeaponQualityWrapper_DullBlade, WeaponQuality_DullBlade>(new WeaponQuality_DullBlade { DamageReductionAmount = 1 }, "Dull Blade", TriggerType.AttackingTurnEnd, "-1 damage after each attack"),
            Quality<WeaponQualityWrapper_DullBladeResetter, WeaponQuality_DullBladeResetter>(new WeaponQuality_DullBladeResetter(), "Whetstone", TriggerType.AttackingBattleStart, "The edge is restored between battles"));

        // A named null, so no adventurer gets a background texture.
        Texture none = null;
        Adventurers.Add(Character("Aldric", "A veteran of many caves.", 42, 3, 2, none,
            Talent<TalentWrapper_FirstAid, Talent_FirstAid>(new Talent_FirstAid { AmountHealed = 2 }, "First Aid", TriggerType.AttackingTurnStart, "Heals {0} HP before attacking when hurt")));
        Adventurers.Add(Character("Brenna", "", 40, 2, 3, none,
            Talent<TalentWrapper_Practice, Talent_Practice>(new Talent_Practice { Amount = 1 }, "Practice", TriggerType.AttackingTurnEnd, "Min damage +{0} after each attack")));
        Adventurers.Add(Character("Corvin", "Never rolls low twice.", 38, 3, 3, none,
            Talent<TalentWrapper_Compensator, Talent_Compensator>(new Talent_Compensator(), "Compensator", TriggerType.AttackingDmgCalculated, "A minimum roll deals double damage")));
        Adventurers.Add(Character("Dagny", "Young and strong.", 42, 3, 1, none,
            Talent<TalentWrapper_StillGrowing, Talent_StillGrowing>(new Talent_StillGrowing { Amount = 1 }, "Still Growing", TriggerType.AttackingBattleEnd, "STR +{0} after each battle")));
        Adventurers.Add(Character("Elric", "", 38, 1, 3, none,
            Talent<TalentWrapper_FastLearner, Talent_FastLearner>(new Talent_FastLearner { Amount = 1 }, "Fast Learner", TriggerType.AttackingBattleEnd, "DEX +{0} after each battle")));
        Adventurers.Add(Character("Fenna", "Strongest when fresh.", 40, 2, 2, none,
            Talent<TalentWrapper_DamagePerHealthPct, Talent_DamagePerHealthPct>(new Talent_DamagePerHealthPct { PerHealthIncrement = .2f }, "Vigor", TriggerType.AttackingDmgCalculated, "+{0} damage per {1}% health")));
        Adventurers.Add(Character("Garrick", "Big, brave, and clumsy.", 46, 4, 1, none,
            Talent<TalentWrapper_Clumsy, Talent_Clumsy>(new Talent_Clumsy { MissChance = .1f }, "Clumsy", TriggerType.AttackingDmgCalculated, "{0}% of attacks miss")));
        Adventurers.Add(Character("Hilde", "", 40, 2, 3, none,
            Talent<TalentWrapper_Unpredictable, Talent_Unpredictable>(new Talent_Unpredictable { IncreaseAmount = 2, DecreaseAmount = 1 }, "Unpredictable", TriggerType.AttackingDmgCalculated, "Damage rolls range {0} higher and {1} lower")));
        // Ivo reuses Fenna's talent type with BonusForLossInstead set, as a separate asset named
        // "Desperation".
        Adventurers.Add(Character("Ivo", "Fights harder when hurt.", 42, 2, 2, none,
            Talent<TalentWrapper_DamagePerHealthPct, Talent_DamagePerHealthPct>(new Talent_DamagePerHealthPct { PerHealthIncrement = .2f, BonusForLossInstead = true }, "Desperation", TriggerType.AttackingDmgCalculated, "+{0} damage per {1}% health lost")));

        // Enemies must exist before the quest below, because Encounter reads them through the
        // dictionary indexer.
        AddEnemy("Cave Rat", 8, 2, 3, "Cave");
        AddEnemy("Goblin", 12, 3, 4, "Camp");
        AddEnemy("Giant Spider", 16, 3, 5, "Nest");
        AddEnemy("Troll", 24, 4, 6, "Bridge");
        AddEnemy("Wraith", 20, 4, 6, "Hall");
        AddEnemy("Dragon", 40, 6, 8, "Lair");

        Quest = Asset<QuestData>("Quest_TheCave");
        // The encounters run in list order. Goblin Camp and Troll Bridge are milestones, Cave
        // Mouth unlocks only Frost Iron, and Dragon's Lair unlocks nothing. Together they unlock
        // five of the seven materials and four of the six styles.
        Quest.Quest.Encounters.AddRange(new[]
        {
            Encounter("Cave Mouth", false, Enemies["Cave Rat"], Material("Frost Iron")),
            Encounter("Goblin Camp", true, Enemies["Goblin"], Material("Moonsilver"), Style("Rapier")),
            Encounter("Spider Nest", false, Enemies["Giant Spider"], Material("Wyrmsong Steel"), Style("Katana")),
            Encounter("Troll Bridge", true, Enemies["Troll"], Material("Bloodstone"), Style("Claymore")),
            Encounter("Haunted Hall", false, Enemies["Wraith"], Material("Obsidian"), Style("Cleaver")),
            Encounter("Dragon's Lair", false, Enemies["Dragon"]),
        });
    }
}

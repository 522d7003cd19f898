// The host's part: the dice-battle prototype's scene, with two heroes and two enemies, their dice and
// HP bars, and a die panel.
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds a small dice-battle scene between Engine.BeginScene and Engine.EndScene. Two heroes and
/// two enemies are each a Character at a fixed x position, with a weapon die component and an HP
/// stat whose display is a slider bar under it. All four are registered with one battle handler
/// that is marked as in progress. A die panel under a canvas points at the sword blueprint and at a
/// row prefab. Each die is a pair of assets: a custom die that lists its faces, wrapped in weapon
/// dice data.
/// </summary>
public static class DiceScene
{
    static WeaponDiceData Die(string name, params int[] faces)
    {
        CustomDieData die = ScriptableObject.CreateInstance<CustomDieData>();
        die.name = name + " Die";
        // Faces are kept in order and repeats are kept: the Bow lists six rolls with 2, 3 and 4
        // twice each, and the Knife has only four faces.
        foreach (int face in faces) die.PossibleRolls.Add(new RollValue { Value = face });
        WeaponDiceData weapon = ScriptableObject.CreateInstance<WeaponDiceData>();
        weapon.name = name;
        weapon.DieData = die;
        return weapon;
    }

    static Character Fighter(string name, float x, float hp, WeaponDiceData weapon)
    {
        Character fighter = Make.Add<Character>(name);
        fighter.transform.position = new Vector3(x, 0, 0);
        fighter.gameObject.AddComponent<WeaponDice>().Data = weapon;
        Bar bar = Make.At(fighter.transform, "HPBar", typeof(Slider), typeof(Bar)).GetComponent<Bar>();
        // Current and max HP start equal, e.g. 20 and 20 for the knight.
        fighter.Stats.Add(new Stat { Name = "HP", CurrentValue = hp, MaxValue = hp, Display = bar });
        return fighter;
    }

    public static void Build()
    {
        Engine.BeginScene();
        // Kept in a variable because the same asset serves the knight's weapon and the panel's
        // WeaponBlueprint.
        WeaponDiceData sword = Die("Sword", 1, 2, 3, 4, 5, 6);

        BattleHandler_Dice battle = Make.Add<BattleHandler_Dice>("BattleHandler_Dice");
        battle.BattleInProgress = true;
        battle.AddHeroToBattle(Fighter("Hero_Knight", -3, 20, sword));
        battle.AddHeroToBattle(Fighter("Hero_Archer", -5, 16, Die("Bow", 2, 2, 3, 3, 4, 4)));
        battle.AddEnemyToBattle(Fighter("Enemy_Orc", 3, 22, Die("Club", 1, 1, 2, 5, 6, 6)));
        battle.AddEnemyToBattle(Fighter("Enemy_Goblin", 5, 14, Die("Knife", 1, 2, 2, 3)));

        WeaponDiceInfo info = Make.Add<WeaponDiceInfo>(Make.At("== UI ==", typeof(Canvas)).transform, "WeaponDiceInfo");
        info.WeaponBlueprint = sword;
        info.WeaponNameTMP = Make.Text(info.transform, "WeaponNameTMP", "");
        info.WeaponIcon = Make.Image(info.transform, "WeaponIcon", Make.Sprite("Icon_Sword"));
        info.RollInfosContainer = Make.At(info.transform, "RollInfosContainer").transform;
        info.ExpectedValue = Make.Text(info.transform, "ExpectedValue", "");
        // The row template is built outside the panel, with a ValueTMP text child, and is then
        // made a prefab.
        GameObject rollInfo = new GameObject("RollInfo", typeof(RectTransform));
        Make.Text(rollInfo.transform, "ValueTMP", "");
        Engine.MakePrefab(rollInfo);
        info.RollInfoPrefab = rollInfo;

        Engine.EndScene();
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Fights the quest's battles with the active adventurer, then replays them on screen.
/// </summary>
public class BattleHandler : MonoSingleton<BattleHandler>
{
    [Header("Battles")]
    public List<Battle> Battles = new List<Battle>();

    [Header("Required Components")]
    public BattleBGScrollFadeController BattleBGController;
    public Transform EnemySpawn;
    public GameObject BannerPrefab;
    public QuestResults QuestResults;

    [Header("Cinematics")]
    public float SpawnDelay = 1f;
    public float LungeTime = .4f;
    public float LungeDistance = .3f;
    public float BannerDelay = .5f;
    public float BannerLifetime = 1f;
    public float TurnDelay = .5f;

    [Header("Debugging")]
    public RPGCharacterHandler EnemyInstance;

    public void ClearBattleData()
    {
        Battles.Clear();
    }

    public void AddBattle(CombatantData _enemy)
    {
        Battles.Add(new Battle(_enemy));
    }

    /// <summary>
    /// Fights the queued battles in order with the active adventurer and his crafted weapon, until
    /// one is lost or all are won. The same character fights every battle, so health carries over.
    /// Returns the turns of each battle fought.
    /// </summary>
    public List<List<TurnDetails>> RunAutoBattle()
    {
        RPGCharacterHandler adventurer = GameManager.Instance.ActiveAdventurer;
        List<List<TurnDetails>> battleEncounters = new List<List<TurnDetails>>();

        foreach (Battle battle in Battles)
        {
            battle.Combatants[0].RPGCharacter = adventurer.RPGCharacter;
            battle.Combatants[0].Weapon = adventurer.WeaponHandler.Weapon;

            List<TurnDetails> turns = battle.RunAutomatic();
            battleEncounters.Add(turns);

            if (DidActiveAdventurerLose(turns))
            {
                RecordFallenAdventurer(adventurer, turns[turns.Count - 1].Attacker);
                break;
            }
        }

        return battleEncounters;
    }

    /// <summary>
    /// The adventurer opens every battle, so he lost when the final blow fell on the first turn's
    /// attacker.
    /// </summary>
    public static bool DidActiveAdventurerLose(List<TurnDetails> _turns)
    {
        return _turns[_turns.Count - 1].Defender == _turns[0].Attacker;
    }

    /// <summary>
    /// Keeps the fallen adventurer for the results scroll.
    /// </summary>
    void RecordFallenAdventurer(RPGCharacterHandler _adventurer, Combatant _killer)
    {
        QuestResults.DeadAdventurerData.Add(new DeadAdventurerData
        {
            WeaponIcon = _adventurer.WeaponHolder.sprite,
            AdventurerName = _adventurer.RPGCharacter.CharacterName,
            KillerName = _killer.RPGCharacter.CharacterName
        });
    }

    /// <summary>
    /// Replaces the enemy on screen with one for _enemy and fades the background to its image.
    /// </summary>
    public IEnumerator SpawnEnemyCombatant(Combatant _enemy)
    {
        if (EnemyInstance)
        {
            Destroy(EnemyInstance.gameObject);
        }

        EnemyInstance = Instantiate(GameManager.Instance.CharacterPrefab, EnemySpawn.position, Quaternion.identity).GetComponent<RPGCharacterHandler>();
        EnemyInstance.RPGCharacter = _enemy.RPGCharacter;
        EnemyInstance.name = _enemy.RPGCharacter.CharacterName;
        EnemyInstance.transform.localScale = new Vector3(-1, 1, 1);
        EnemyInstance.SetEnabledCarriedWeaponSprite(false);
        EnemyInstance.CharacterUI.SetHealthBarValue(1);
        GameManager.Instance.ActiveAdventurer.GetComponentInChildren<UI_Bar>().ShowBar();

        BattleBGController.FadeToBG(_enemy.RPGCharacter.BGImage);
        Debug.Log(EnemyInstance.name + " appears");

        yield return new WaitForSeconds(SpawnDelay);
    }

    /// <summary>
    /// Replays one turn: the attacker's lunge, every effect command in the order its trigger ran,
    /// each over the combatant it belongs to, then both health bars.
    /// </summary>
    public IEnumerator AttackVisual(TurnDetails _turn)
    {
        RPGCharacterHandler hero = GameManager.Instance.ActiveAdventurer;
        RPGCharacterHandler attacker = (_turn.Attacker.RPGCharacter == hero.RPGCharacter) ? hero : EnemyInstance;
        RPGCharacterHandler defender = (attacker == hero) ? EnemyInstance : hero;

        Vector3 start = attacker.transform.position;
        Vector3 lunge = start + (defender.transform.position - start) * LungeDistance;
        LeanTween.move(attacker.gameObject, lunge, LungeTime / 2).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.move(attacker.gameObject, start, LungeTime / 2).setEase(LeanTweenType.easeInOutSine);
        });
        yield return new WaitForSeconds(LungeTime);

        foreach (TriggerType trigger in Enum.GetValues(typeof(TriggerType)))
        {
            if (!_turn.EffectCommands.TryGetValue(trigger, out List<string> commands))
                continue;

            // Battle-wide triggers belong to a side (Attacking is the adventurer's); the others to
            // this turn's attacker or defender.
            string when = trigger.ToString();
            bool attacking = when.StartsWith("Attacking");
            RPGCharacterHandler owner;
            if (when.EndsWith("BattleStart") || when.EndsWith("BattleEnd"))
                owner = attacking ? hero : EnemyInstance;
            else
                owner = attacking ? attacker : defender;
            RPGCharacterHandler other = (owner == hero) ? EnemyInstance : hero;

            foreach (string command in commands)
            {
                ShowCommand(command, owner, other);
                yield return new WaitForSeconds(BannerDelay);
            }
        }

        attacker.CharacterUI.SetHealthBarValue((float)_turn.AttackerHealth / _turn.Attacker.RPGCharacter.MaxHP);
        defender.CharacterUI.SetHealthBarValue((float)_turn.DefenderHealth / _turn.Defender.RPGCharacter.MaxHP);

        yield return new WaitForSeconds(TurnDelay);
    }

    /// <summary>
    /// Reads a command of the form Name(arg,...) back; a text argument runs to the last parenthesis.
    /// </summary>
    void ShowCommand(string _command, RPGCharacterHandler _owner, RPGCharacterHandler _other)
    {
        int open = _command.IndexOf('(');
        string command = _command.Substring(0, open);
        string args = _command.Substring(open + 1, _command.Length - open - 2);

        switch (command)
        {
            case "Banner":
                ShowBanner(_owner, args);
                break;
            case "BannerOther":
                ShowBanner(_other, args);
                break;
            case "HitBanner":
                string[] hit = args.Split(',');
                ShowBanner(_owner, (bool.Parse(hit[1]) ? "Critical!\n" : "") + hit[0] + " Dmg");
                break;
            case "BloodSacBanner":
                ShowBanner(_owner, "Blood Sacrifice\n-" + args + " HP");
                break;
            case "FirstAidBanner":
                ShowBanner(_owner, "First Aid\n+" + args + " HP");
                break;
            case "Damage":
                ShowBanner(_owner, "-" + args);
                break;
            case "Heal":
                ShowBanner(_owner, "+" + args);
                break;
        }
    }

    void ShowBanner(RPGCharacterHandler _over, string _text)
    {
        TextMeshProUGUI banner = Instantiate(BannerPrefab, _over.transform).GetComponentInChildren<TextMeshProUGUI>();
        banner.text = _text;
        Debug.Log(_over.name + ": " + _text.Replace("\n", " "));

        LeanTween.delayedCall(BannerLifetime, () => { Destroy(banner.gameObject); });
    }
}

/*
 * Runs a party battle by hand: each Space press during a battle lets one side attack, heroes on
 * even turns and enemies on odd ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleHandler_Dice : MonoBehaviour
{
    [Header("Battle State")]
    public bool BattleInProgress;

    [Header("Characters In Battle")]
    public List<Character> Heroes;
    public List<Character> Enemies;
    
    [Header("Turn Handling")]
    public int Turn;

    public void Update()
    {
        if (BattleInProgress && Input.GetKeyDown(KeyCode.Space))
        {
            if (Turn % 2 == 0) TakeTurn(Heroes, Enemies);
            else TakeTurn(Enemies, Heroes);

            Turn++;
        }
    }

    public void AddHeroToBattle(Character _hero) { Heroes.Add(_hero); }

    public void AddEnemyToBattle(Character _enemy) { Enemies.Add(_enemy); }

    public void TakeTurn(List<Character> ActiveParty, List<Character> PassiveParty)
    {
        // Each active character attacks one member of the other party, picked at random for that
        // attacker, using its WeaponDice component.
        foreach (Character c in ActiveParty)
        {
            Character target = PassiveParty.GetRandomElement();
            
            c.GetComponent<WeaponDice>().Attack(target);
        }
    }
}

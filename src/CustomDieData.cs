/*
 * Asset describing a die as a list of face values; RollDie picks one face at random, and
 * GetExpectedValue averages all faces.
 */
using System.Collections.Generic;
using System.Dynamic;
using UnityEngine;

[CreateAssetMenu(menuName = "CustomDieData", fileName = "CustomDieData")]
public class CustomDieData : ScriptableObject
{
    [Header("Configuration")]
    public List<RollValue> PossibleRolls = new List<RollValue>();

    public RollValue RollDie()
    {
        return PossibleRolls.GetRandomElement();
    }
    
    public float GetExpectedValue()
    {
        int _sum = 0;
        foreach (RollValue _roll in PossibleRolls)
        {
            _sum += _roll.Value;
        }
        
        // Faces 1, 2, 2 and 6 give 11 / 4 = 2.75; an empty list gives NaN.
        return (float)_sum / PossibleRolls.Count;
    }
}

[System.Serializable]
public class RollValue
{
    [Header("Configuration")]
    public int Value = 1;
}

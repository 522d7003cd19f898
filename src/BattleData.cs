/*
 * Asset holding one Battle so that it can be set up in the editor.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BattleData", menuName = "BattleData")]
public class BattleData : ScriptableObject
{
    public Battle Battle;
}

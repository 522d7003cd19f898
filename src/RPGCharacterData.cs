using UnityEngine;

[CreateAssetMenu(fileName = "RPGCharacterData", menuName = "RPGCharacterData")]
public class RPGCharacterData : ScriptableObject
{
    /// <summary>
    /// Acts as a template; GetRPGCharacterCopy builds a fresh runtime character instead of handing
    /// out this asset's instance.
    /// </summary>
    public RPGCharacter RPGCharacter;

    /// <summary>
    /// Returns a copy of the real-time character at full health, with its talents
    /// </summary>
    public RPGCharacter GetRPGCharacterCopy()
    {
        return new RPGCharacter(this.RPGCharacter);
    }
}

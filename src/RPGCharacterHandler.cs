using UnityEngine;

/// <summary>
/// The root of the character prefab: a customer in the smithy, the adventurer on a quest, or an
/// enemy in battle.
/// </summary>
public class RPGCharacterHandler : MonoBehaviour
{
    [Header("Character Data")]
    public RPGCharacterData RPGCharacterData;
    public RPGCharacter RPGCharacter;

    [Header("Required Components")]
    public WeaponHandler WeaponHandler;
    public SpriteRenderer SpriteRenderer;
    public SpriteRenderer WeaponHolder;
    public UI_RPGCharacter CharacterUI;

    /// <summary>
    /// Makes the runtime character from RPGCharacterData, at full health.
    /// </summary>
    public void BuildCharacter()
    {
        RPGCharacter = RPGCharacterData.GetRPGCharacterCopy();
        name = RPGCharacter.CharacterName;
        CharacterUI.SetHealthBarValue(1);
    }

    public void HealToFullHP()
    {
        RPGCharacter.CurrentHP = RPGCharacter.MaxHP;
        CharacterUI.SetHealthBarValue(1);
    }

    public void SetEnabledCarriedWeaponSprite(bool _enabled)
    {
        WeaponHolder.enabled = _enabled;
    }

    public void SetCarriedWeaponSprite(Sprite _sprite)
    {
        WeaponHolder.sprite = _sprite;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    [Header("Adventurers")]
    public RPGCharacterHandler ActiveAdventurer;
    public GameObject CharacterPrefab;
    public List<RPGCharacterData> RPGCharacterRoster = new List<RPGCharacterData>();

    [Header("Unlocked Crafting Choices")]
    public List<WeaponMaterialData> WeaponMaterials = new List<WeaponMaterialData>();
    public List<WeaponData> WeaponRoster = new List<WeaponData>();

    [Header("Required Components")]
    public SilhouetteFader SilhouetteFader;

    [Header("Debugging")]
    public RPGCharacterData CharacterToTest;

    /// <summary>
    /// Opens the game: the fader opens and the main menu comes in.
    /// </summary>
    public void Start()
    {
        FadeOut();
        MainMenuUI.Instance.MainMenuTransitionIn();
    }

    /// <summary>
    /// Covers the screen, then calls _onFadeComplete
    /// </summary>
    public void FadeIn(Action _onFadeComplete)
    {
        SilhouetteFader.FadeIn(_onFadeComplete);
    }

    /// <summary>
    /// Uncovers the screen, then calls _onFadeComplete if one is given
    /// </summary>
    public void FadeOut(Action _onFadeComplete = null)
    {
        SilhouetteFader.FadeOut(_onFadeComplete);
    }
}

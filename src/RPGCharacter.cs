using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RPGCharacter
{
    [Header("Character Info")]
    public string CharacterName;
    public string FlavorText;

    [Header("Character Stats")]
    public int MaxHP;
    public int CurrentHP;
    public int Strength;
    public int Dexterity;

    [Header("Talents")]
    public List<TalentWrapper> TalentData = new List<TalentWrapper>();
    public List<Talent> Talents = new List<Talent>();

    [Header("Battle Visuals")]
    public Texture BGImage;

    /// <summary>
    /// Starts at full health. The talents come from the wrappers, so their references are shared
    /// with the template, as weapon qualities are.
    /// </summary>
    public RPGCharacter(RPGCharacter _other)
    {
        CharacterName = _other.CharacterName;
        FlavorText = _other.FlavorText;
        MaxHP = _other.MaxHP;
        CurrentHP = _other.MaxHP;
        Strength = _other.Strength;
        Dexterity = _other.Dexterity;
        BGImage = _other.BGImage;

        TalentData = new List<TalentWrapper>(_other.TalentData);
        foreach (TalentWrapper talentData in TalentData)
        {
            Talents.Add(talentData.GetTalent());
        }
    }
}

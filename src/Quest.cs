/*
 * Quest data: an ordered list of encounters plus the last milestone reached, stored in a
 * ScriptableObject asset that hands out copies for runtime use.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Quest
{
    [Header("Quest Status")]
    public Encounter LastMilestoneEncounter;

    [Header("Quest Info")]
    public List<Encounter> Encounters = new List<Encounter>();

    public Quest(Quest _other)
    {
        // Copies the list's references, not the encounters themselves. LastMilestoneEncounter is
        // left unset, so a fresh copy starts at index 0.
        Encounters = new List<Encounter>(_other.Encounters);
    }
}

[System.Serializable]
public class Encounter {
    public string EncounterName;
    public bool IsMilestone;
    public List<WeaponMaterialData> MaterialsUnlockedOnWin = new List<WeaponMaterialData>();
    public List<WeaponData> WeaponStylesUnlockedOnWin = new List<WeaponData>();
    public List<CombatantData> PossibleEnemies = new List<CombatantData>();
}

[CreateAssetMenu(fileName = "QuestData", menuName = "QuestData")]
public class QuestData : ScriptableObject
{
    public Quest Quest;

    public Quest GetQuestCopy()
    {
        return new Quest(Quest);
    }
}

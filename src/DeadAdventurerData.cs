using UnityEngine;

/// <summary>
/// One fallen adventurer, shown as a card on the results scroll.
/// </summary>
[System.Serializable]
public class DeadAdventurerData
{
    public Sprite WeaponIcon;
    public string AdventurerName;
    public string KillerName;
}

/*
 * Base for talents: Activate returns effect command strings, empty by default, and may edit
 * damageDetails; GetDescription returns RawDescription unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class Talent
{
    [Header("Text Fields (Read-Only)")]
    public string Name;
    public string RawDescription;

    [Header("Trigger Type (Read-Only)")]
    public TriggerType TriggerType;

    [Header("UI Icon")]
    public Sprite TalentIcon;

    public virtual List<string> Activate(RPGCharacter owner, Weapon weapon, Dictionary<string, int> damageDetails = null)
    {
        return new List<string>();
    }

    public virtual string GetDescription()
    {
        return RawDescription;
    }
}
public class TalentWrapper : ScriptableObject
{
    public virtual Talent GetTalent() { return null;}
}
/// <summary>
/// Each asset type serializes one concrete talent, which callers read through the non-generic
/// GetTalent.
/// </summary>
public class TalentWrapper<TTalent> : TalentWrapper where TTalent : Talent
{
    public TTalent Talent;

    public override Talent GetTalent()
    {
        return Talent;
    }
}

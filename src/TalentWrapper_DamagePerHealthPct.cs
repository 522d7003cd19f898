/*
 * Creatable asset type storing one serialized Talent_DamagePerHealthPct instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_DamagePerHealthPct", menuName = "Talent_DamagePerHealthPct")]
public class TalentWrapper_DamagePerHealthPct : TalentWrapper<Talent_DamagePerHealthPct> { }

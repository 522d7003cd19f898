/*
 * Creatable asset type that stores one serialized Talent_Compensator instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_Compensator", menuName = "Talent_Compensator")]
public class TalentWrapper_Compensator : TalentWrapper<Talent_Compensator> { }

/*
 * Creatable asset type that stores one serialized Talent_FirstAid instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_FirstAid", menuName = "Talent_FirstAid")]
public class TalentWrapper_FirstAid : TalentWrapper<Talent_FirstAid> { }

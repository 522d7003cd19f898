/*
 * Creatable asset type that stores one serialized Talent_StillGrowing instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_StillGrowing", menuName = "Talent_StillGrowing")]
public class TalentWrapper_StillGrowing : TalentWrapper<Talent_StillGrowing> { }

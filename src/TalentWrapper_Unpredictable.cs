/*
 * Creatable asset type storing one serialized Talent_Unpredictable instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_Unpredictable", menuName = "Talent_Unpredictable")]
public class TalentWrapper_Unpredictable : TalentWrapper<Talent_Unpredictable> { }

/*
 * Creatable asset type that stores one serialized Talent_Practice instance.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Talent_Practice", menuName = "Talent_Practice")]
public class TalentWrapper_Practice : TalentWrapper<Talent_Practice> { }

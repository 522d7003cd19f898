/*
 * Creatable asset type that stores one serialized Talent_Clumsy instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_Clumsy", menuName = "Talent_Clumsy")]
public class TalentWrapper_Clumsy : TalentWrapper<Talent_Clumsy> { }

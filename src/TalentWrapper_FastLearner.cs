/*
 * Creatable asset type that stores one serialized Talent_FastLearner instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Talent_FastLearner", menuName = "Talent_FastLearner")]
public class TalentWrapper_FastLearner : TalentWrapper<Talent_FastLearner> { }

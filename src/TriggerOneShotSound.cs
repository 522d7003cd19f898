/*
 * Plays the set clip once through the AudioManager's one-shot source.
 */
using UnityEngine;

public class TriggerOneShotSound : MonoBehaviour
{
    [Header("Audio Clip")]
    public AudioClip Clip;

    public void PlayAudioClip()
    {
        AudioManager.Instance.PlayOneShot(Clip);
    }
}

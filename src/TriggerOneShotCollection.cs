/*
 * Plays a random clip from the AudioManager collection named Name when the method is invoked, for
 * example from an event.
 */
using UnityEngine;

public class TriggerOneShotCollection : MonoBehaviour
{
    [Header("Collection Name")]
    public string Name;

    public void PlayFromCollection()
    {
        AudioManager.Instance.PlayOneShotFromCollection(Name);
    }
}

using UnityEngine;

/// <summary>
/// Shows one stat of a Character; the character connects it and calls OnStatUpdate when the stat
/// changes.
/// </summary>
public class StatDisplay : MonoBehaviour
{
    [Header("Debugging")]
    public Stat ConnectedStat;

    public virtual void OnStatUpdate()
    {
    }
}

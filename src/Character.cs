using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter of the dice battle, holding its stats by name.
/// </summary>
public class Character : MonoBehaviour
{
    [Header("Stats")]
    public List<Stat> Stats = new List<Stat>();

    /// <summary>
    /// Displays are connected in Start, once every display has run its own Awake.
    /// </summary>
    public void Start()
    {
        foreach (Stat stat in Stats)
        {
            if (stat.Display != null)
            {
                stat.Display.ConnectedStat = stat;
                stat.Display.OnStatUpdate();
            }
        }
    }

    /// <summary>
    /// Adds _delta to the named stat's current value and redraws its display; a negative delta
    /// lowers it.
    /// </summary>
    public void ChangeCurrentValue(string _statName, float _delta)
    {
        Stat stat = Stats.Find(s => s.Name == _statName);
        stat.CurrentValue += _delta;

        if (stat.Display != null)
        {
            stat.Display.OnStatUpdate();
        }
    }
}

[System.Serializable]
public class Stat
{
    public string Name;
    public float CurrentValue;
    public float MaxValue;
    public StatDisplay Display;
}

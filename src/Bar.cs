/*
 * Shows a connected stat as the fill of the first child Slider: the current value divided by the
 * maximum, clamped to the range 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Bar : StatDisplay
{
    [Header("Debugging")]
    public Slider SliderUI;

    void Awake()
    {
        SliderUI = GetComponentInChildren<Slider>();
    }

    public override void OnStatUpdate()
    {
        // The slider keeps its old value until a stat is connected.
        if (ConnectedStat != null)
        {
            SliderUI.value = Mathf.Clamp(ConnectedStat.CurrentValue / ConnectedStat.MaxValue, 0, 1);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class UI_Bar : MonoBehaviour
{
    [Header("Required Components (Read-Only)")]
    public Slider SliderUI;      //  The resource bar itself

    public Image Fill;
    public Image Border;
    public Image Background;

    #region Unity Hooks

    /// <summary>
    /// Before anything else, make sure the resource is valid to work from
    /// </summary>
    public void Awake()
    {
        if (SliderUI == null)
        {
            Debug.LogError("Please assign a Slider to the UI_Bar on " + gameObject.name);
        }
    }

    #endregion Unity Hooks

    /// <summary>
    /// Updates the slider value
    /// </summary>
    /// <param name="_value">The value to set the slider to. Local works better, I think.</param>
    public void UpdateBar(float _value)
    {
        // Input is clamped to 0..1, so callers must pass a fraction rather than raw health; this
        // only works if the slider's own range is also 0..1.
        SliderUI.value = Mathf.Clamp01(_value);
    }

    /// <summary>
    /// Only alpha changes, so the tint is kept and ShowBar restores it exactly.
    /// </summary>
    public void HideBar()
    {
        Fill.color = new Color(Fill.color.r, Fill.color.g, Fill.color.b, 0);
        Border.color = new Color(Border.color.r, Border.color.g, Border.color.b, 0);
        Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 0);
    }

    public void ShowBar()
    {
        Fill.color = new Color(Fill.color.r, Fill.color.g, Fill.color.b, 1);
        Border.color = new Color(Border.color.r, Border.color.g, Border.color.b, 1);
        Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 1);
    }
}

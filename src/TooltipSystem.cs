/*
 * Gives static Show, Hide and delay access to one tooltip. Awake stores this object as current,
 * then finds, initializes and hides its child named Tooltip. Show and Hide need that Awake to have
 * run, while GetDelaySeconds returns 0 without it.
 */
using UnityEngine;

public class TooltipSystem : MonoBehaviour
{
    private static TooltipSystem current;

    [Header("Global Config")]
    public float DelaySeconds;
    public AudioClip PopInClip;

    private Tooltip tooltip;

    public void Awake()
    {
        current = this;
        tooltip = transform.Find("Tooltip").GetComponent<Tooltip>();
        tooltip.InitFromSystem();

        tooltip.gameObject.SetActive(false);
    }

    public static float GetDelaySeconds()
    {
        if (current != null) return current.DelaySeconds;
        else return 0.0f;
    }

    public static void Show(TooltipTrigger trigger)
    {
        //  Some catch statement to prevent empty tips from ever showing
        if (string.IsNullOrEmpty(trigger.Header) && string.IsNullOrEmpty(trigger.Content))
            return;

        // Text and position are set before activation, so the panel appears already placed.
        current.tooltip.SetTooltip(trigger);
        current.tooltip.gameObject.SetActive(true);
        AudioManager.Instance.PlayOneShot(current.PopInClip);
    }

    public static void Hide()
    {
        current.tooltip.gameObject.SetActive(false);
    }
}

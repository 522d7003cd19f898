using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Tooltip Values")]
    public string Header;
    public string Content;
    public Vector2 OffsetFlags;

    /// <summary>
    /// Static, so it is shared by all triggers: only the latest hover's pending show can be
    /// cancelled. It is null until the first enter.
    /// </summary>
    static LTDescr delayedShow;

    #region Unity Hooks

    void IPointerEnterHandler.OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Shows the tooltip after the configured delay unless the pointer leaves first.
        delayedShow = LeanTween.delayedCall(TooltipSystem.GetDelaySeconds(), () => { TooltipSystem.Show(this); });
    }

    void IPointerExitHandler.OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        ForceHideTooltip();
    }

    public void ForceHideTooltip()
    {
        if (delayedShow != null)
            LeanTween.cancel(delayedShow.uniqueId);
        TooltipSystem.Hide();
    }
    #endregion Unity Hooks
}

/*
 * Shows one tooltip panel for a TooltipTrigger. InitFromSystem must run first: it caches the
 * header and content text from the first two children, plus the layout and rect components that
 * SetTooltip uses. SetTooltip fills the text, sizes the panel and places it against the trigger.
 * Each time the panel is enabled it restarts small and grows in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public class Tooltip : MonoBehaviour
{
    public int CharacterWrapLimit;
    public float GrowInRate = 1.2f;

    #region Core

    TextMeshProUGUI HeaderTMP;
    TextMeshProUGUI ContentTMP;
    LayoutElement LayoutElement;
    RectTransform RectTransform;

    public void InitFromSystem()
    {
        HeaderTMP = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        ContentTMP = transform.GetChild(1).GetComponent<TextMeshProUGUI>();

        LayoutElement = GetComponent<LayoutElement>();

        RectTransform = GetComponent<RectTransform>();
    }


    void SetTextAndSizing(TooltipTrigger trigger)
    {
        string content = trigger.Content;
        string header = trigger.Header;
        int headerLength = 0;
        int contentLength = content.Length;

        //  Set headers if any
        if (string.IsNullOrEmpty(header)) { HeaderTMP.gameObject.SetActive(false); }
        else { HeaderTMP.gameObject.SetActive(true); headerLength = header.Length; }

        // The layout element is on only when the header or content is longer than
        // CharacterWrapLimit. With a limit of 80, 120 characters give 120 and enable it, while 50
        // characters give 80 and disable it.
        int newLength = Mathf.Max(Mathf.Max(contentLength, headerLength), CharacterWrapLimit);
        LayoutElement.enabled = newLength != CharacterWrapLimit;

        HeaderTMP.text = header;
        ContentTMP.text = content;
    }

    void SetPosition(TooltipTrigger trigger)
    {
        Rect triggerRect = ((RectTransform)trigger.transform).rect;

        //  Anchor point of the tip pointer
        Vector2 triggerCenter = triggerRect.center + new Vector2(trigger.transform.position.x, trigger.transform.position.y);

        //  Half of the trigger's height and width
        Vector2 halfTriggerSize = triggerRect.size / 2;

        //  Center our position of our tooltip around the trigger
        Vector2 position = triggerCenter + (halfTriggerSize * trigger.OffsetFlags);
        // OffsetFlags picks a trigger edge and the opposite pivot. With (1, 0), the position is
        // the middle of the right edge and the pivot is (0, 0.5), so the tooltip starts at that
        // edge.
        Vector2 pivot = ((-(trigger.OffsetFlags / 2)) + new Vector2(.5f, .5f));

        RectTransform.pivot = pivot;

        transform.position = position;
    }

    public void SetTooltip(TooltipTrigger trigger)
    {
        //  called from tooltip system when shown
        SetTextAndSizing(trigger);
        SetPosition(trigger);
    }

    #endregion Core




    #region Unity Hooks

    void OnEnable()
    {
        transform.localScale = new Vector3(.1f, .1f, .1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localScale.x < 0.99f)
        {
            // GrowInRate must be above 1 or the scale never reaches 1. At 1.2 from 0.1, it takes
            // thirteen frames to pass 0.99, and the next frame snaps it to 1.
            transform.localScale *= GrowInRate;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }


    #endregion Unity Hooks
}

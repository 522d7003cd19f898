using UnityEngine;

public class SilhouetteFader : MonoBehaviour
{
    [Header("Fade Settings")]
    public float FadeInDuration;
    public float FadeOutDuration;
    public LeanTweenType FadeOutEase;
    public LeanTweenType FadeInEase;

    public float FaderInvisibleScale = 1000;
    public float FaderVisibleScale = 0.001f;

    [Header("Required Components")]
    public Transform ParentMask;
    public Transform Cover;

    /// <summary>
    /// Both scales run over the same duration and ease, so the mask and the cover stay reciprocal:
    /// at 1000 the cover sits at 0.001.
    /// </summary>
    public void FadeOut(System.Action _onFadeComplete)
    {
        //  Scale the parent mask up and the cover down by the same factor
        LeanTween.scale(ParentMask.gameObject, new Vector3(FaderInvisibleScale, FaderInvisibleScale), FadeOutDuration).setEase(FadeOutEase);
        LeanTween.scale(Cover.gameObject, new Vector3(1 / FaderInvisibleScale, 1 / FaderInvisibleScale), FadeOutDuration).setEase(FadeOutEase).setOnComplete(_onFadeComplete);
    }


    /// <summary>
    /// FaderVisibleScale of 0.001 gives the cover a scale of 1000, the inverse of FadeOut.
    /// </summary>
    public void FadeIn(System.Action _onFadeComplete)
    {
        //  Scale the parent mask down and the cover up by the same factor
        LeanTween.scale(ParentMask.gameObject, new Vector3(FaderVisibleScale, FaderVisibleScale), FadeInDuration).setEase(FadeInEase);
        LeanTween.scale(Cover.gameObject, new Vector3(1 / FaderVisibleScale, 1 / FaderVisibleScale), FadeInDuration).setEase(FadeInEase).setOnComplete(_onFadeComplete);
    }
}

// Stand-in for LeanTween: tweens of values, positions, scales and colours, and delayed calls. A tween
// waits out its delay, then advances each frame by Time.deltaTime, applies its ease and calls back when
// done. A plain replacement written for this project from its callers; it is not LeanTween.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuart, easeOutQuart, easeInOutSine, easeInBounce }

public class LTDescr
{
    internal GameObject target;
    internal bool hasTarget;
    internal float time, delay, passed;
    internal bool begun;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action begin;
    internal Action<float> apply;
    Action<float> onUpdateFloat;
    Action<Color> onUpdateColor;
    internal Action onComplete;

    public int uniqueId { get; internal set; }

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

    internal void Report(float value) { onUpdateFloat?.Invoke(value); }
    internal void Report(Color value) { onUpdateColor?.Invoke(value); }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    /// <summary>
    /// This body is empty, while LeanTween's init sets aside room for that many tweens at once;
    /// here the tween list simply grows as tweens are added.
    /// </summary>
    public static void init(int maxSimultaneousTweens) { }

    internal static void Clear() { tweens.Clear(); }

    static LTDescr Add(GameObject target, float time, Action<float> apply, Action begin = null)
    {
        LTDescr tween = new LTDescr { target = target, hasTarget = !ReferenceEquals(target, null), time = time, apply = apply, begin = begin, uniqueId = ++lastId };
        tweens.Add(tween);
        return tween;
    }

    static float Lerp(float from, float to, float t) { return from + (to - from) * t; }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = null;
        tween = Add(gameObject, time, t => tween.Report(Lerp(from, to, t)));
        return tween;
    }

    public static LTDescr value(float from, float to, float time) { return value(null, from, to, time); }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr tween = null;
        tween = Add(gameObject, time, t => tween.Report(Color.LerpUnclamped(from, to, t)));
        return tween;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(gameObject, time,
            t => gameObject.transform.position = new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t)),
            () => from = gameObject.transform.position);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.one;
        return Add(gameObject, time,
            t => gameObject.transform.localScale = new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t)),
            () => from = gameObject.transform.localScale);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        float from = 1;
        return Add(gameObject, time, t =>
        {
            Vector3 scale = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(Lerp(from, to, t), scale.y, scale.z);
        }, () => from = gameObject.transform.localScale.x);
    }

    /// <summary>Tweens the colour of the object's SpriteRenderer.</summary>
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        Color from = to;
        return Add(gameObject, time, t => renderer.color = Color.LerpUnclamped(from, to, t), () => from = renderer.color);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, t => { }).setOnComplete(callback);
    }

    /// <summary>Stops the tween with that id, if it is still running; its callbacks are not called.</summary>
    public static void cancel(int uniqueId) { tweens.RemoveAll(t => t.uniqueId == uniqueId); }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.hasTarget && tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (tween.delay > 0)
            {
                tween.delay -= deltaTime;
                continue;
            }
            if (!tween.begun)
            {
                tween.begun = true;
                tween.begin?.Invoke();
            }
            tween.passed += deltaTime;
            float ratio = tween.time <= 0 ? 1 : Math.Min(1, tween.passed / tween.time);
            tween.apply(Ease(tween.ease, ratio));
            if (ratio >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    /// <summary>The eases' curves, from 0 at the start to 1 at the end.</summary>
    internal static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1 - (float)Math.Pow(1 - t, 4);
            case LeanTweenType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
            case LeanTweenType.easeInBounce: return 1 - BounceOut(1 - t);
            default: return t;
        }
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}

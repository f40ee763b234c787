// Stand-in for NGUI's tweens (TweenAlpha, TweenPosition, TweenScale, TweenLetters): each moves one value from "from"
// to "to" as its UITweener factor advances.
using UnityEngine;

/// <summary>Tweens the alpha of the UIRect (widget or panel) on the object, or of the first one below it.</summary>
public class TweenAlpha : UITweener
{
    /// <summary>
    /// Each tween maps the eased factor from UITweener onto one value, and Begin reads the current
    /// value as the start.
    /// </summary>
    public float from = 1f;
    public float to = 1f;

    [System.NonSerialized] bool mCached = false;
    [System.NonSerialized] UIRect mRect;

    /// <summary>
    /// Only UIRects are found here; NGUI's TweenAlpha also fades a SpriteRenderer or a renderer's
    /// material.
    /// </summary>
    void Cache()
    {
        mCached = true;
        mRect = GetComponent<UIRect>();
        if (mRect == null) mRect = GetComponentInChildren<UIRect>();
    }

    public float value
    {
        get
        {
            if (!mCached) Cache();
            return mRect != null ? mRect.alpha : 1f;
        }
        set
        {
            if (!mCached) Cache();
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
        comp.from = comp.value;
        comp.to = alpha;
        return EndIfInstant(comp);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the local (or world) position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace) transform.position = value;
            else transform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        return EndIfInstant(comp);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        return EndIfInstant(comp);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public bool updateTable = false;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
        if (updateTable)
        {
            UITable table = NGUITools.FindInParents<UITable>(gameObject);
            if (table != null) table.repositionNow = true;
        }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        return EndIfInstant(comp);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Animates a label's letters one by one (only the timing runs here; letters are not drawn).</summary>
public class TweenLetters : UITweener
{
    public enum AnimationLetterOrder { Forward, Reverse, Random }

    protected override void OnUpdate(float factor, bool isFinished) { }
}

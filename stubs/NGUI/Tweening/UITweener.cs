// Stand-in for NGUI's UITweener: advances a 0..1 factor by Time.deltaTime each frame, applies it, and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Advances a factor each frame once the delay has passed, eases it and hands it to the subclass's
/// OnUpdate, ending Once tweens with onFinished and callWhenFinished; Begin resets a component for
/// a fresh run.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tweener whose onFinished is running.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool steeperCurves = false;
    public int tweenGroup = 0;
    public bool useFixedUpdate = false;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>Receives callWhenFinished (sent as a message) when the tween ends.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    [System.NonSerialized] protected bool mStarted = false;
    [System.NonSerialized] protected float mWaited = 0f;
    [System.NonSerialized] protected float mDuration = 0f;
    [System.NonSerialized] protected float mAmountPerDelta = 1000f;
    [System.NonSerialized] protected float mFactor = 0f;

    /// <summary>Factor change per second (negative while playing in reverse).</summary>
    public float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start() { DoUpdate(); }

    protected void Update() { if (!useFixedUpdate) DoUpdate(); }

    protected void FixedUpdate() { if (useFixedUpdate) DoUpdate(); }

    /// <summary>
    /// One step: waits out the delay, moves the factor by amountPerDelta * deltaTime, wraps it for
    /// Loop/PingPong, and for Once stops at the end, disables itself and runs onFinished.
    /// </summary>
    protected void DoUpdate()
    {
        // This stub has no ignoreTimeScale, so time is always scaled and a tween stalls when
        // timeScale is 0, while NGUI's UITweener uses unscaled real time by default.
        float delta = useFixedUpdate ? Time.fixedDeltaTime : Time.deltaTime;

        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mWaited = 0f;
        }

        if (mWaited < delay)
        {
            mWaited += delta;
            if (mWaited < delay) return;
            delta = mWaited - delay;
        }

        float apd = amountPerDelta;
        mFactor += (duration == 0f) ? 1f : apd * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;

            if (current != this)
            {
                UITweener before = current;
                current = this;
                try
                {
                    if (onFinished != null)
                    {
                        List<EventDelegate> temp = onFinished;
                        onFinished = new List<EventDelegate>();
                        EventDelegate.Execute(temp);
                        foreach (var ed in temp)
                            if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
                    }
                    if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                        eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
                }
                finally
                {
                    current = before;
                }
            }
        }
        else Sample(mFactor, false);
    }

    protected virtual void OnDisable() { mStarted = false; }

    /// <summary>Applies the factor through the easing method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        // This stub has no animationCurve; NGUI also runs the factor through the tweener's curve.
        float val = Mathf.Clamp01(factor);
        const float pi2 = Mathf.PI * 2f;

        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves) val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn) val = BounceLogic(val);
        else if (method == Method.BounceOut) val = 1f - BounceLogic(1f - val);

        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f) val = 7.5685f * val * val;
        else if (val < 0.727272f) val = 7.5625f * (val -= 0.545454f) * val + 0.75f;
        else if (val < 0.909090f) val = 7.5625f * (val -= 0.818181f) * val + 0.9375f;
        else val = 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
        return val;
    }

    /// <summary>Applies the eased factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The tweener T on go (added when missing), reset to run once from its current value over
    /// duration after delay.
    /// </summary>
    /// <summary>A tween begun with no duration ends at once, at its end value.</summary>
    protected static T EndIfInstant<T>(T comp) where T : UITweener
    {
        if (comp.duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
    {
        T comp = null;
        foreach (var t in go.GetComponents<T>())
        {
            if (t != null && t.tweenGroup == 0)
            {
                comp = t;
                break;
            }
        }
        if (comp == null)
        {
            comp = go.AddComponent<T>();
            if (comp == null) return null;
        }

        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.mDuration = duration;
        comp.delay = delay;
        comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    public virtual void SetStartToCurrentValue() { }
    public virtual void SetEndToCurrentValue() { }
}

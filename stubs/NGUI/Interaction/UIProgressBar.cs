// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a 0..1 value (optionally in steps) with onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    /// <summary>The bar whose onChange is running.</summary>
    public static UIProgressBar current;

    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    [System.NonSerialized] protected bool mStarted = false;

    /// <summary>Number of positions the value snaps to (0 or 1 = continuous).</summary>
    public int numberOfSteps = 0;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>The value, rounded to the nearest step when numberOfSteps is above 1.</summary>
    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set { Set(value, true); }
    }

    protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }
    protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

    /// <summary>Clamps to 0..1; when the (stepped) value changes after Start, onChange runs if notify.</summary>
    protected void Set(float input, bool notify)
    {
        float val = Mathf.Clamp01(input);
        if (mValue == val) return;
        float before = value;
        mValue = val;
        if (mStarted && before != value && notify && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
        {
            UIProgressBar old = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = old;
            }
        }
        ForceUpdate();
    }

    protected virtual void Start()
    {
        mStarted = true;
        OnStart();
        if (current == null && onChange != null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
        ForceUpdate();
    }

    protected virtual void OnStart() { }

    /// <summary>Shows the value on the foreground: a filled sprite's fill amount, or the foreground's size.</summary>
    public virtual void ForceUpdate()
    {
        if (mFG == null) return;
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = value;
            sprite.invert = isInverted;
        }
        else if (mBG != null)
        {
            if (isHorizontal) mFG.width = Mathf.Max(2, Mathf.RoundToInt(mBG.width * value));
            else mFG.height = Mathf.Max(2, Mathf.RoundToInt(mBG.height * value));
        }
    }
}

/// <summary>A progress bar the user can drag.</summary>
public class UISlider : UIProgressBar
{
    protected override void OnStart() { }
}

/// <summary>A slider whose thumb covers barSize of the track; used by scroll views.</summary>
public class UIScrollBar : UISlider
{
    [SerializeField] protected float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mSize == val) return;
            mSize = val;
            ForceUpdate();
        }
    }
}

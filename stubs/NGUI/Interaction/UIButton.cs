// Stand-in for NGUI's buttons: UIWidgetContainer, UIButtonColor, UIButton (runs onClick on a click), UIButtonScale.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of NGUI's interactive scripts.</summary>
public abstract class UIWidgetContainer : MonoBehaviour { }

/// <summary>Tracks the button state (normal, hover, pressed, disabled); nothing is tinted.</summary>
public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    protected State mState = State.Normal;
    protected bool mInitDone;

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    protected virtual void OnInit() { mInitDone = true; }

    protected virtual void Awake()
    {
        if (!mInitDone) OnInit();
    }

    protected virtual void OnEnable()
    {
        if (!mInitDone) OnInit();
        if (isEnabled && mState == State.Disabled) SetState(State.Normal, true);
    }

    protected virtual void OnDisable()
    {
        if (mInitDone && mState != State.Normal) SetState(State.Normal, true);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        SetState(isPressed ? State.Pressed : State.Normal, false);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (!isEnabled) return;
        SetState(isOver ? State.Hover : State.Normal, false);
    }

    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone) OnInit();
        mState = state;
    }
}

/// <summary>A button: runs onClick when clicked while enabled; swaps sprites by state.</summary>
public class UIButton : UIButtonColor
{
    public static UIButton current;

    public string hoverSprite;
    public string pressedSprite;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] protected string mNormalSprite;
    [System.NonSerialized] protected UISprite mSprite;

    /// <summary>
    /// A button is enabled while the component is enabled and its collider (when it has one) is
    /// enabled. Setting it switches the collider, or the component when there is no collider.
    /// </summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            if (col != null) return col.enabled;
            return true;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The sprite shown in the normal state; setting it also shows it now when the button is normal.</summary>
    public string normalSprite
    {
        get
        {
            if (!mInitDone) OnInit();
            return mNormalSprite;
        }
        set
        {
            if (!mInitDone) OnInit();
            mNormalSprite = value;
            if (mState == State.Normal) SetSprite(value);
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
    }

    protected override void OnEnable()
    {
        if (!mInitDone) OnInit();
        if (isEnabled) SetState(mState == State.Disabled ? State.Normal : mState, true);
        else SetState(State.Disabled, true);
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }

    public override void SetState(State state, bool immediate)
    {
        base.SetState(state, immediate);
        switch (state)
        {
            case State.Normal: SetSprite(mNormalSprite); break;
            case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
            case State.Pressed: SetSprite(pressedSprite); break;
        }
    }

    protected void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
    }
}

/// <summary>Scales a target while hovered or pressed in NGUI; here nothing scales, and the component holds no settings.</summary>
public class UIButtonScale : MonoBehaviour
{
}

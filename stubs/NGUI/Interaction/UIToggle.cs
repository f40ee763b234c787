// Stand-in for NGUI's UIToggle: a checkbox/radio button with onChange and groups.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public delegate bool Validate(bool choice);

    /// <summary>Every enabled toggle (groups are looked up here).</summary>
    public static BetterList<UIToggle> list = new BetterList<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles sharing a non-zero group act as radio buttons.</summary>
    public int group = 0;

    public bool startsActive = false;
    public bool instantTween = false;

    /// <summary>With a group, whether clicking the active toggle may turn it off.</summary>
    public bool optionCanBeNone = false;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Validate validator;

    [SerializeField] UIWidget mActiveSprite;

    [System.NonSerialized] bool mIsActive = true;
    [System.NonSerialized] bool mStarted = false;

    /// <summary>The checkmark widget, shown while on. A child "Checkmark" sprite is made when none was given.</summary>
    public UIWidget activeSprite
    {
        get
        {
            if (mActiveSprite == null)
            {
                GameObject go = NGUITools.AddChild(gameObject);
                go.name = "Checkmark";
                UISprite sp = go.AddComponent<UISprite>();
                sp.alpha = (mStarted ? mIsActive : startsActive) ? 1f : 0f;
                mActiveSprite = sp;
            }
            return mActiveSprite;
        }
        set { mActiveSprite = value; }
    }

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
        }
    }

    public bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

    protected virtual void OnDisable() { list.Remove(this); }

    public void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        bool instant = instantTween;
        instantTween = true;
        Set(startsActive);
        instantTween = instant;
    }

    protected virtual void OnClick()
    {
        if (enabled && isColliderEnabled && UICamera.currentTouchID != -2) value = !value;
    }

    /// <summary>
    /// Turns the toggle on or off. Turning on one of a group turns the others off. With notify,
    /// onChange runs (once started). Before Start, only the starting state is recorded.
    /// </summary>
    public void Set(bool state, bool notify = true)
    {
        if (validator != null && !validator(state)) return;

        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (mActiveSprite != null) mActiveSprite.alpha = state ? 1f : 0f;
            return;
        }

        if (mIsActive == state) return;

        if (group != 0 && state)
        {
            if (!list.Contains(this) && isActiveAndEnabled) list.Add(this);
            for (int i = 0; i < list.size;)
            {
                UIToggle cb = list[i];
                if (cb != this && cb != null && cb.group == group) cb.Set(false);
                if (list.size != 0 && i < list.size && list[i] != cb) continue;
                ++i;
            }
        }

        mIsActive = state;
        if (mActiveSprite != null) mActiveSprite.alpha = state ? 1f : 0f;

        if (notify && current == null)
        {
            UIToggle tog = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = tog;
            }
        }
    }
}

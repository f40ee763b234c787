// Stand-in for NGUI's UIPopupList: a list of items with a selected value and onChange (the list is never drawn).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the selected item and runs onChange when it changes; Show and Close only flip a flag,
/// where NGUI builds a popup of item labels.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
    public enum OpenOn { ClickOrTap, RightClick, DoubleClick, Manual }

    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();

    public OpenOn openOn = OpenOn.ClickOrTap;

    /// <summary>Whether item names are keys for Localization.</summary>
    public bool isLocalized = false;

    public UILabel textLabel;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mSelectedItem;
    [System.NonSerialized] protected bool mExecuting = false;
    [System.NonSerialized] protected bool mOpen = false;

    public bool isOpen { get { return mOpen; } }

    public string value
    {
        get { return mSelectedItem; }
        set { Set(value, true); }
    }

    public bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    public void Clear()
    {
        items.Clear();
        itemData.Clear();
    }

    /// <summary>Selects an item; when it differs and notify is set, onChange runs.</summary>
    public void Set(string value, bool notify = true)
    {
        if (mSelectedItem == value) return;
        mSelectedItem = value;
        if (textLabel != null)
            textLabel.text = isLocalized && value != null ? Localization.Get(value) : value;
        if (notify) TriggerCallbacks();
    }

    protected void TriggerCallbacks()
    {
        if (mExecuting) return;
        mExecuting = true;
        UIPopupList old = current;
        current = this;
        try
        {
            if (EventDelegate.IsValid(onChange)) EventDelegate.Execute(onChange);
        }
        finally
        {
            current = old;
            mExecuting = false;
        }
    }

    protected virtual void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) Set(items[0], false);
        else if (!string.IsNullOrEmpty(mSelectedItem))
        {
            string s = mSelectedItem;
            mSelectedItem = null;
            Set(s, false);
        }
    }

    public virtual void Show() { if (enabled && NGUITools.GetActive(gameObject) && items.Count > 0) mOpen = true; }
    public virtual void Close() { mOpen = false; }

    /// <summary>
    /// Only ClickOrTap opens the list here; NGUI also opens it by right click or double click for
    /// those modes.
    /// </summary>
    protected virtual void OnClick()
    {
        if (openOn == OpenOn.ClickOrTap && isColliderEnabled)
        {
            if (mOpen) Close();
            else Show();
        }
    }

    protected virtual void OnSelect(bool isSelected)
    {
        if (!isSelected) Close();
    }
}

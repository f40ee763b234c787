// Stand-in for NGUI's UIScrollView, UIDragScrollView and SpringPanel: content moved inside a clipped panel.
using UnityEngine;

/// <summary>
/// Scrolls content by moving this object's position and the panel's clip offset in opposite
/// directions, driven by scroll bars, SetDragAmount or MoveRelative, and springs it back inside the
/// view on release through SpringPanel; unlike NGUI, nothing here reads touch drags or the mouse
/// wheel itself.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;

    /// <summary>No dragging when the content fits inside the view.</summary>
    public bool disableDragIfFits = false;

    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public Vector2 customMovement = new Vector2(1f, 0f);

    public OnDragNotification onDragFinished;

    // The content was dragged since the press: its release ends the drag.
    bool mDragged;

    public static System.Collections.Generic.List<UIScrollView> list = new System.Collections.Generic.List<UIScrollView>();

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// <summary>
    /// In this stub this is only zeroed on press and is never read, so a released drag stops dead;
    /// NGUI carries the content on by momentum.
    /// </summary>
    public Vector3 currentMomentum { get; set; }

    /// <summary>Bounds of the content widgets, in this object's space.</summary>
    public virtual Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public bool canMoveHorizontally
    {
        get
        {
            return movement == Movement.Horizontal || movement == Movement.Unrestricted ||
                (movement == Movement.Custom && customMovement.x != 0f);
        }
    }

    public bool canMoveVertically
    {
        get
        {
            return movement == Movement.Vertical || movement == Movement.Unrestricted ||
                (movement == Movement.Custom && customMovement.y != 0f);
        }
    }

    /// <summary>Whether the content is wider than the view.</summary>
    public virtual bool shouldMoveHorizontally
    {
        get
        {
            UIPanel p = panel;
            if (p == null) return false;
            float size = bounds.size.x;
            if (p.clipping == UIDrawCall.Clipping.SoftClip) size += p.clipSoftness.x * 2f;
            return Mathf.RoundToInt(size - p.width) > 0;
        }
    }

    /// <summary>Whether the content is taller than the view.</summary>
    public virtual bool shouldMoveVertically
    {
        get
        {
            UIPanel p = panel;
            if (p == null) return false;
            float size = bounds.size.y;
            if (p.clipping == UIDrawCall.Clipping.SoftClip) size += p.clipSoftness.y * 2f;
            return Mathf.RoundToInt(size - p.height) > 0;
        }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void Start()
    {
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        UpdateScrollbars(true);
    }

    /// <summary>Stops a running SpringPanel on this object.</summary>
    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Springs the content back inside the view (along the directions it moves in).</summary>
    void RestrictWithinBounds()
    {
        UIPanel p = panel;
        if (p == null) return;
        Vector3 constraint = CalculateConstrainOffset(p, bounds);
        if (!canMoveHorizontally) constraint.x = 0f;
        if (!canMoveVertically) constraint.y = 0f;
        if (constraint.magnitude > 0.1f)
        {
            Vector3 pos = transform.localPosition + constraint;
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            SpringPanel.Begin(p.gameObject, pos, 8f);
        }
    }

    /// <summary>How far the content must move so that it covers the view (or sits at its top-left when smaller).</summary>
    static Vector3 CalculateConstrainOffset(UIPanel p, Bounds b)
    {
        Vector4 cr = p.finalClipRegion;
        float viewMinX = cr.x - cr.z * 0.5f, viewMaxX = cr.x + cr.z * 0.5f;
        float viewMinY = cr.y - cr.w * 0.5f, viewMaxY = cr.y + cr.w * 0.5f;
        float minX = b.center.x - b.extents.x, maxX = b.center.x + b.extents.x;
        float minY = b.center.y - b.extents.y, maxY = b.center.y + b.extents.y;

        Vector3 offset = Vector3.zero;
        float contentW = maxX - minX, viewW = viewMaxX - viewMinX;
        if (contentW <= viewW) offset.x = viewMinX - minX;
        else if (minX > viewMinX) offset.x = viewMinX - minX;
        else if (maxX < viewMaxX) offset.x = viewMaxX - maxX;

        float contentH = maxY - minY, viewH = viewMaxY - viewMinY;
        if (contentH <= viewH) offset.y = viewMaxY - maxY;
        else if (maxY < viewMaxY) offset.y = viewMaxY - maxY;
        else if (minY > viewMinY) offset.y = viewMinY - minY;
        return offset;
    }

    /// <summary>Updates the scroll bars from the content's position.</summary>
    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        UIPanel p = panel;
        if (p == null) return;
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Bounds b = bounds;
        Vector4 cr = p.finalClipRegion;
        if (horizontalScrollBar != null)
        {
            float contentMin = b.center.x - b.extents.x, contentSize = b.size.x;
            float viewMin = cr.x - cr.z * 0.5f;
            float range = contentSize - cr.z;
            float v = range > 0.001f ? Mathf.Clamp01((viewMin - contentMin) / range) : 0f;
            SetBar(horizontalScrollBar, v, contentSize > 0f ? Mathf.Clamp01(cr.z / contentSize) : 1f);
        }
        if (verticalScrollBar != null)
        {
            float contentMax = b.center.y + b.extents.y, contentSize = b.size.y;
            float viewMax = cr.y + cr.w * 0.5f;
            float range = contentSize - cr.w;
            float v = range > 0.001f ? Mathf.Clamp01((contentMax - viewMax) / range) : 0f;
            SetBar(verticalScrollBar, v, contentSize > 0f ? Mathf.Clamp01(cr.w / contentSize) : 1f);
        }
    }

    bool mIgnoreCallbacks;

    void SetBar(UIProgressBar bar, float value, float size)
    {
        mIgnoreCallbacks = true;
        var sb = bar as UIScrollBar;
        if (sb != null) sb.barSize = size;
        bar.value = value;
        mIgnoreCallbacks = false;
    }

    void OnScrollBar()
    {
        if (mIgnoreCallbacks) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    /// <summary>
    /// Scrolls to a relative position: 0 = left/top edge of the content, 1 = right/bottom, 0.5 =
    /// centered.
    /// </summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        DisableSpring();

        Bounds b = bounds;
        if (b.size.x == 0f || b.size.y == 0f) return;

        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        float left = b.center.x - b.extents.x + hx;
        float right = b.center.x + b.extents.x - hx;
        float bottom = b.center.y - b.extents.y + hy;
        float top = b.center.y + b.extents.y - hy;

        if (p.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= p.clipSoftness.x;
            right += p.clipSoftness.x;
            bottom -= p.clipSoftness.y;
            top += p.clipSoftness.y;
        }

        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);

        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }

        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;

        Vector4 cr = p.baseClipRegion;
        p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);

        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>A drag moves the content by relative (the clip offset moves the opposite way).</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        mDragged = true;
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
        UpdateScrollbars(false);
    }

    /// <summary>A press on the content stops it; the release springs it back inside the view and ends a drag (onDragFinished).</summary>
    public void Press(bool pressed)
    {
        // disableDragIfFits is never read here; NGUI's press and drag handling skip content that
        // already fits the view.
        if (!enabled || !NGUITools.GetActive(gameObject)) return;
        if (pressed)
        {
            currentMomentum = Vector3.zero;
            DisableSpring();
            mDragged = false;
        }
        else
        {
            RestrictWithinBounds();
            if (mDragged && onDragFinished != null) onDragFinished();
        }
    }
}

/// <summary>Stand-in for NGUI's UIDragScrollView: drags on this object scroll the given scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected virtual void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    /// <summary>
    /// Only presses are forwarded here; NGUI's UIDragScrollView also forwards drags and mouse-wheel
    /// scrolls to the scroll view.
    /// </summary>
    protected virtual void OnPress(bool pressed)
    {
        if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed);
    }
}

/// <summary>Stand-in for NGUI's SpringPanel: eases a panel's position (and its clip offset) to a target.</summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    protected virtual void Update() { AdvanceTowardsPosition(); }

    protected virtual void AdvanceTowardsPosition()
    {
        // Uses scaled Time.deltaTime, so the spring stalls when timeScale is 0; NGUI's SpringPanel
        // uses unscaled real time.
        float delta = Time.deltaTime;
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
        bool trigger = false;
        if ((after - target).magnitude < 0.1f)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        t.localPosition = after;

        Vector3 offset = after - before;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector2 cr = p.clipOffset;
            cr.x -= offset.x;
            cr.y -= offset.y;
            p.clipOffset = cr;
        }
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null) sv.UpdateScrollbars(false);

        if (trigger && onFinished != null)
        {
            current = this;
            onFinished();
            current = null;
        }
    }

    /// <summary>Starts (or retargets) the spring on go towards the local position pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

// Stand-in for NGUI's UIPanel: groups widgets; keeps alpha, depth, sorting order and the clip region.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public static List<UIPanel> list = new List<UIPanel>();

    /// <summary>Called when clipOffset changes (a scroll view moved its content).</summary>
    public OnClippingMoved onClipMove;

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] int mSortingOrder = 0;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    /// <summary>Offset of the clip region, moved opposite to the panel's position while scrolling.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    /// <summary>Clip region without the offset: center x, y and size z, w.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>
    /// Clip region with the offset. A panel that does not clip reports the screen's size instead.
    /// </summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping == UIDrawCall.Clipping.None)
            {
                Vector2 size = GetViewSize();
                return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
            }
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    public float width { get { return GetViewSize().x; } }
    public float height { get { return GetViewSize().y; } }

    /// <summary>Size of the visible area in this panel's units.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
        UIRoot rt = root;
        float h = rt != null ? rt.activeHeight : Screen.height;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : Screen.width;
        return new Vector2(w, h);
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            return Corners(x0, y0, x0 + cr.z, y0 + cr.w);
        }
    }

    /// <summary>Sets the clip region to the rectangle (x, y = bottom-left corner).</summary>
    public override void SetRect(float x, float y, float width, float height)
    {
        int w = Mathf.Max(2, Mathf.FloorToInt(width + 0.5f));
        int h = Mathf.Max(2, Mathf.FloorToInt(height + 0.5f));
        mClipRange = new Vector4(Mathf.Floor(x + 0.5f) + w * 0.5f, Mathf.Floor(y + 0.5f) + h * 0.5f, w, h);
    }

    protected override void OnAnchor()
    {
        Transform parentT = transform.parent;
        Vector3 pos = transform.localPosition;
        Vector4 cr = mClipRange;
        float lt = pos.x + cr.x - cr.z * 0.5f;
        float rt = lt + cr.z;
        float bt = pos.y + cr.y - cr.w * 0.5f;
        float tt = bt + cr.w;
        lt = AnchorSide(leftAnchor, parentT, true, lt);
        rt = AnchorSide(rightAnchor, parentT, true, rt);
        bt = AnchorSide(bottomAnchor, parentT, false, bt);
        tt = AnchorSide(topAnchor, parentT, false, tt);
        mClipRange = new Vector4((lt + rt) * 0.5f - pos.x, (bt + tt) * 0.5f - pos.y, rt - lt, tt - bt);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (!list.Contains(this)) list.Add(this);
    }

    protected override void OnDisable()
    {
        list.Remove(this);
        base.OnDisable();
    }
}

/// <summary>Stand-in for NGUI's UIDrawCall: only its clipping modes are used here.</summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
}

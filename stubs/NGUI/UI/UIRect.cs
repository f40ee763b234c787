// Stand-in for NGUI's UIRect: base of widgets and panels, with the anchor system (left/right/bottom/top).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: a target transform, a relative point on it (0..1) and a pixel offset.</summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative = 0f;
        public int absolute = 0;
        [System.NonSerialized] public UIRect rect;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        /// <summary>
        /// The target's side midpoints (left, top, right, bottom) in relativeTo's space, or null when the
        /// target is not a UIRect.
        /// </summary>
        public Vector3[] GetSides(Transform relativeTo)
        {
            if ((object)target == null) return null;
            if (rect == null || rect.transform != target) rect = target.GetComponent<UIRect>();
            if (rect == null) return null;
            return rect.GetSides(relativeTo);
        }
    }

    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    protected bool mUpdateAnchors = true;
    protected bool mStarted;

    /// <summary>Nearest UIRect above this one.</summary>
    public UIRect parent
    {
        get
        {
            var p = transform.parent;
            return (object)p != null ? NGUITools.FindInParents<UIRect>(p.gameObject) : null;
        }
    }

    public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

    public bool isAnchored
    {
        get
        {
            return (leftAnchor.target || rightAnchor.target || topAnchor.target || bottomAnchor.target);
        }
    }

    public abstract float alpha { get; set; }

    /// <summary>Alpha multiplied by the alpha of every UIRect above.</summary>
    public virtual float finalAlpha
    {
        get
        {
            var p = parent;
            return p != null ? alpha * p.finalAlpha : alpha;
        }
    }

    public abstract Vector3[] localCorners { get; }

    /// <summary>The local corners in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            Transform t = transform;
            for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
            return c;
        }
    }

    /// <summary>The corners of a rectangle: bottom-left, top-left, top-right, bottom-right.</summary>
    protected static Vector3[] Corners(float x0, float y0, float x1, float y1)
    {
        return new[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
    }

    /// <summary>Side midpoints (left, top, right, bottom) in relativeTo's space (world space when null).</summary>
    public virtual Vector3[] GetSides(Transform relativeTo)
    {
        Vector3[] c = worldCorners;
        var sides = new Vector3[4];
        sides[0] = Vector3.Lerp(c[0], c[1], 0.5f);
        sides[1] = Vector3.Lerp(c[1], c[2], 0.5f);
        sides[2] = Vector3.Lerp(c[2], c[3], 0.5f);
        sides[3] = Vector3.Lerp(c[3], c[0], 0.5f);
        if ((object)relativeTo != null)
            for (int i = 0; i < 4; ++i) sides[i] = relativeTo.InverseTransformPoint(sides[i]);
        return sides;
    }

    /// <summary>Anchors all four sides to t (or removes the anchors when t is null).</summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t;
        rightAnchor.target = t;
        topAnchor.target = t;
        bottomAnchor.target = t;
        ResetAnchors();
        UpdateAnchors();
    }

    public void ResetAnchors()
    {
        leftAnchor.rect = null;
        rightAnchor.rect = null;
        bottomAnchor.rect = null;
        topAnchor.rect = null;
    }

    public void ResetAndUpdateAnchors()
    {
        ResetAnchors();
        UpdateAnchors();
    }

    /// <summary>Applies the anchors now.</summary>
    public void UpdateAnchors()
    {
        if (isAnchored) OnAnchor();
        mUpdateAnchors = false;
    }

    public abstract void SetRect(float x, float y, float width, float height);

    protected abstract void OnAnchor();

    /// <summary>Position of the anchor's target in relativeTo's space.</summary>
    protected Vector3 GetLocalPos(AnchorPoint ac, Transform relativeTo)
    {
        Vector3 p = ac.target.position;
        return (object)relativeTo != null ? relativeTo.InverseTransformPoint(p) : p;
    }

    /// <summary>Where one side lands: a point between the target's opposite sides, plus the offset.</summary>
    protected float AnchorSide(AnchorPoint ac, Transform parentT, bool horizontal, float current)
    {
        if ((object)ac.target == null || !ac.target) return current;
        Vector3[] sides = ac.GetSides(parentT);
        if (sides != null)
        {
            return horizontal
                ? Mathf.Lerp(sides[0].x, sides[2].x, ac.relative) + ac.absolute
                : Mathf.Lerp(sides[3].y, sides[1].y, ac.relative) + ac.absolute;
        }
        Vector3 lp = GetLocalPos(ac, parentT);
        return (horizontal ? lp.x : lp.y) + ac.absolute;
    }

    protected virtual void Awake() { }

    protected virtual void OnEnable()
    {
        if (updateAnchors == AnchorUpdate.OnEnable) mUpdateAnchors = true;
    }

    protected virtual void OnDisable() { }

    protected virtual void Start()
    {
        mStarted = true;
        OnStart();
        if (isAnchored) UpdateAnchors();
    }

    protected virtual void OnStart() { }

    protected virtual void Update()
    {
        if (updateAnchors == AnchorUpdate.OnUpdate || mUpdateAnchors)
            if (isAnchored) UpdateAnchors();
        OnUpdate();
    }

    protected virtual void OnUpdate() { }
}

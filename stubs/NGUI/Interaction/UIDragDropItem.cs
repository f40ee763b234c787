// Stand-in for NGUI's drag-and-drop: UIDragDropItem (an item that can be picked up), UIDragDropContainer, UIDragDropRoot.
using System.Collections.Generic;
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical, PressAndHold }

    /// <summary>Items being dragged right now.</summary>
    public static List<UIDragDropItem> draggedItems = new List<UIDragDropItem>();

    public Restriction restriction = Restriction.None;

    /// <summary>Drag a copy and leave the original in place.</summary>
    public bool cloneOnDrag = false;
    public float pressAndHoldDelay = 1f;
    public bool interactable = true;

    [System.NonSerialized] protected Transform mTrans;
    [System.NonSerialized] protected Transform mParent;
    [System.NonSerialized] protected Collider mCollider;
    [System.NonSerialized] protected UIButton mButton;
    [System.NonSerialized] protected UIGrid mGrid;
    [System.NonSerialized] protected UITable mTable;
    [System.NonSerialized] protected float mDragStartTime = 0f;
    [System.NonSerialized] protected UIDragScrollView mDragScrollView = null;
    [System.NonSerialized] protected bool mPressed = false;
    [System.NonSerialized] protected bool mDragging = false;
    [System.NonSerialized] protected UICamera.MouseOrTouch mTouch;

    protected virtual void Awake()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
    }

    protected virtual void OnEnable() { }

    protected virtual void OnDisable()
    {
        if (mDragging) StopDragging(null);
    }

    protected virtual void Start()
    {
        mTrans = transform;
        mButton = GetComponent<UIButton>();
        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable || UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;
        if (isPressed)
        {
            if (!mPressed)
            {
                mTouch = UICamera.currentTouch;
                mDragStartTime = Time.time + pressAndHoldDelay;
                mPressed = true;
            }
        }
        else if (mPressed && mTouch == UICamera.currentTouch)
        {
            mPressed = false;
            mTouch = null;
        }
    }

    /// <summary>
    /// Only PressAndHold starts a drag by itself here. This stub has no OnDragStart, OnDrag or
    /// OnDragEnd handlers, so unlike NGUI's item it is never picked up, moved or dropped by
    /// UICamera drag events. The Horizontal and Vertical restrictions therefore have no effect.
    /// </summary>
    protected virtual void Update()
    {
        if (restriction == Restriction.PressAndHold && mPressed && !mDragging && mDragStartTime < Time.time)
            StartDragging();
    }

    /// <summary>Picks the item up (or, with cloneOnDrag, a copy of it).</summary>
    public virtual void StartDragging()
    {
        if (!interactable || mDragging) return;
        if (cloneOnDrag)
        {
            mPressed = false;
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;

            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            if (item != null)
            {
                item.mTouch = mTouch;
                item.mPressed = true;
                item.mDragging = true;
                item.Start();
                item.OnClone(gameObject);
                item.OnDragDropStart();
                if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;
                mTouch = null;
                UICamera.Notify(gameObject, "OnPress", false);
                UICamera.Notify(gameObject, "OnHover", false);
            }
            else
            {
                Destroy(clone);
            }
        }
        else
        {
            mDragging = true;
            OnDragDropStart();
        }
    }

    protected virtual void OnClone(GameObject original) { }

    /// <summary>Drops the item on go (null = nowhere).</summary>
    public void StopDragging(GameObject go)
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(go);
    }

    /// <summary>The item leaves its grid/table and goes to the drag-and-drop root while dragged.</summary>
    protected virtual void OnDragDropStart()
    {
        if (!draggedItems.Contains(this)) draggedItems.Add(this);
        if (mTrans == null) mTrans = transform;
        if (mDragScrollView != null) mDragScrollView.enabled = false;
        if (mButton != null) mButton.isEnabled = false;
        else if (mCollider != null) mCollider.enabled = false;

        mParent = mTrans.parent;
        mGrid = mParent != null ? NGUITools.FindInParents<UIGrid>(mParent.gameObject) : null;
        mTable = mParent != null ? NGUITools.FindInParents<UITable>(mParent.gameObject) : null;

        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;

        if (mTable != null) mTable.repositionNow = true;
        if (mGrid != null) mGrid.repositionNow = true;
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        if (mTrans == null) mTrans = transform;
        mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    /// <summary>
    /// Dropped on surface: joins the UIDragDropContainer above it, or goes back where it came from.
    /// A clone is destroyed instead.
    /// </summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (!cloneOnDrag)
        {
            if (mButton != null) mButton.isEnabled = true;
            else if (mCollider != null) mCollider.enabled = true;

            UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
            if (container != null)
            {
                mTrans.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
                Vector3 pos = mTrans.localPosition;
                pos.z = 0f;
                mTrans.localPosition = pos;
            }
            else
            {
                mTrans.parent = mParent;
            }

            mParent = mTrans.parent;
            mGrid = NGUITools.FindInParents<UIGrid>(mParent != null ? mParent.gameObject : gameObject);
            mTable = NGUITools.FindInParents<UITable>(mParent != null ? mParent.gameObject : gameObject);

            if (mDragScrollView != null) mDragScrollView.enabled = true;
            if (mTable != null) mTable.repositionNow = true;
            if (mGrid != null) mGrid.repositionNow = true;
        }
        else
        {
            NGUITools.Destroy(gameObject);
        }
        draggedItems.Remove(this);
        OnDragDropEnd();
    }

    protected virtual void OnDragDropEnd() { }
}

/// <summary>A surface that takes dropped UIDragDropItems as its children (or reparentTarget's).</summary>
public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;

    protected virtual void Start()
    {
        if (reparentTarget == null) reparentTarget = transform;
    }
}

/// <summary>Dragged items are moved under this object while dragged.</summary>
public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;

    protected virtual void OnEnable() { root = transform; }

    protected virtual void OnDisable()
    {
        if (root == transform) root = null;
    }
}

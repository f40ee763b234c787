/*
 * Recycles a fixed set of child items inside an NGUI scroll view so they can stand for a longer
 * list. Children are sorted and lined up itemSize apart. Whenever the panel's clip moves,
 * WrapContent shifts any child that has drifted more than half the content span from the view
 * centre by one full span to the other side, renames it to its logical index and hands it to
 * onInitializeItem. minIndex and maxIndex bound the logical indexes, endMargin is kept beyond the
 * last one, and after a drag TrySpringBack returns content that fits inside the view to the start.
 * The first Update runs a full initializing pass and hooks the panel and scroll callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Wrap Content [Selreza]")]
public class UIWrapContentMF : MonoBehaviour
{
    public int itemSize = 100;
    public bool cullContent = false;
    /// <summary>
    /// Bounds of the logical index; WrapContent treats minIndex equal to maxIndex as unbounded, and
    /// OnValidate keeps maxIndex from dropping below minIndex.
    /// </summary>
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
    public UIWidget endMargin;
    public int marginOffset = 0;

    private UnityEngine.Transform _mTrans;
    private UIPanel _mPanel;
    private UIScrollView _mScroll;
    private bool mHorizontal = false;
    /// <summary>
    /// True until the end of the first Update; while set, WrapContent passes every child to
    /// UpdateItem, moved or not.
    /// </summary>
    private bool mFirstTime = true;
    /// <summary>
    /// Children in sorted order; a child's position in this list is the wrapIndex passed to
    /// onInitializeItem.
    /// </summary>
    private List<Transform> mChildren = new List<Transform>();
    /// <summary>
    /// Local position at Start, restored by CenterWrap when the content does not fit the view.
    /// </summary>
    private Vector3 originalPos;

    #region ChachedTransforms
    Transform mTrans
    {
        get
        {
            // Each cached lookup is retried on every access while its result is still null.
            if (_mTrans == null)
            {
                _mTrans = transform;
            }
            return _mTrans;
        }
    }
    UIPanel mPanel
    {
        get
        {
            if (_mPanel == null)
            {
                _mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            }
            return _mPanel;
        }
    }
    UIScrollView mScroll
    {
        get
        {
            if (_mScroll == null)
            {
                _mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
            }
            return _mScroll;
        }
    }
    #endregion

    protected virtual void Start()
    {
        // Sorting here fills mChildren, which WrapContent works from; if no suitable scroll view
        // is found the list stays empty and wrapping has nothing to move.
        originalPos = this.transform.localPosition;
        SortBasedOnScrollMovement();
    }

    protected virtual void Update()
    {
        if (mFirstTime)
        {
            WrapContent();
            if (mScroll != null)
            {
                // Plain assignment replaces any callbacks already set on the panel's onClipMove
                // and the scroll view's onDragFinished.
                mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
                mScroll.onDragFinished = TrySpringBack;
            }
            // Cleared before CenterWrap, whose centring only runs once mFirstTime is false.
            mFirstTime = false;
            CenterWrap();
        }
    }

    public UIScrollView GetUIScrollView()
    {
        return mScroll;
    }

    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        // Only purely horizontal or vertical scroll views are handled; for other movement types
        // the children are left unsorted and unmoved.
        if (!CacheScrollView()) return;

        // Cache all children
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));

        // Sort the list of children so that they are in order
        if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
        else mChildren.Sort(UIGrid.SortVertical);
        ResetChildPositions();
    }
    /// <summary>
    /// Sort the scroll view contents alphabetically.
    /// </summary>

    [ContextMenu("Sort Alphabetically")]
    public void SortAlphabetically()
    {
        if(!CacheScrollView()) return;

        // Cache all children
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
        mChildren.Sort(UIGrid.SortByName);
        ResetChildPositions();
    }

    protected bool CacheScrollView()
    {
        // Also sets mHorizontal, which picks the axis for sorting, layout and wrapping.
        if (mScroll == null) return false;
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
            mHorizontal = true;
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
            mHorizontal = false;
        else return false;
        return true;
    }
    void ResetChildPositions()
    {
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            // Vertical lists grow downward: with itemSize 100 the third child sits at y = -200.
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
    }

    /// <summary>
    /// Wrap all content, repositioning all children as needed.
    /// </summary>

    public void WrapContent()
    {
        // Half the span of all children; e.g. 5 children of size 100 give extents 250 and
        // contentExtents 500.
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3[] corners = mPanel.worldCorners;
        
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            // The panel's corners are brought into this object's local space so they compare
            // directly with child positions.
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        // Midpoint of opposite corners 0 and 2, the centre of the visible area.
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        float contentExtents = extents * 2f;

        UpdateMarginPos();
        
        if (mHorizontal)
        {
            // The view is widened by one item on each side, so culling keeps one extra item's
            // width beyond each edge.
            float viewLeft = corners[0].x - itemSize;
            float viewRight = corners[2].x + itemSize;
            // Determine the position of the first and last children in the scroll view
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.x - center.x;
                // Example: centre x 600, extents 250 and a child at x 0 give distance -600, so the
                // child moves to x 500 and its id becomes 5.
                if (distance < -extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.x += contentExtents;
                    distance = pos.x - center.x;

                    int id = Mathf.RoundToInt(pos.x / itemSize);
                    // Outside minIndex..maxIndex the child stays where it is; on the first pass it
                    // is still initialized in place.
                    if(minIndex == maxIndex || (minIndex <= id && id <= maxIndex)) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                        t.name = id.ToString();
                    } else if(mFirstTime) {                
                        UpdateItem(t, i);   
                    }
                }
                else if (distance > extents) {
                    
                    Vector3 pos = t.localPosition;
                    pos.x -= contentExtents;
                    distance = pos.x - center.x;
                    int id = Mathf.RoundToInt(pos.x / itemSize);
                    if(minIndex == maxIndex || (minIndex <= id && id <= maxIndex)) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                        t.name = id.ToString();
                    } else if(mFirstTime) {                        
                        UpdateItem(t, i);   
                    }

                } else if(mFirstTime) {
                    UpdateItem(t, i);    
                }
                // Culling runs after UpdateItem, so within one pass its active state overrides the
                // one UpdateItem set.
                if (cullContent)
                {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    // Pressed children are never culled, so an item being held is not switched off
                    // mid-press.
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > viewLeft && distance < viewRight), false);
                }
            }
        }
        else
        {
            float viewBottom = corners[0].y - itemSize;
            float viewTop = corners[2].y + itemSize;
            // Determine the position of the first and last children in the scroll view
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.y - center.y;
                if (distance < -extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.y += contentExtents;
                    distance = pos.y - center.y;
                    // Y is negated because vertical items run downward: a child at y -500 gets id
                    // 5.
                    int id = Mathf.RoundToInt(-pos.y / itemSize);
                    if(minIndex == maxIndex || (minIndex <= id && id <= maxIndex)) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                        t.name = id.ToString();
                    } else if(mFirstTime) {
                        UpdateItem(t, i);   
                    }
                }
                else if (distance > extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.y -= contentExtents;
                    distance = pos.y - center.y;
                    int id = Mathf.RoundToInt(-pos.y / itemSize);
                    if(minIndex == maxIndex || (minIndex <= id && id <= maxIndex)) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                        t.name = id.ToString();
                    } else if(mFirstTime) {                        
                        UpdateItem(t, i);   
                    }

                }else if(mFirstTime) {
                    UpdateItem(t, i);    
                }
                if (cullContent)
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > viewBottom && distance < viewTop), false);
                }
            }
        }
        CenterWrap();
    }

    private void OnValidate() {
        // Runs in the editor when values change, keeping at least one index in range.
        if(maxIndex < minIndex) {
            maxIndex = minIndex;
        }
    }
    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            // The logical index comes from position, not from the child's list slot; e.g. itemSize
            // 100 and y -300 give 3.
            int realIndex = mScroll.movement == UIScrollView.Movement.Vertical ? Mathf.RoundToInt(item.localPosition.y / -itemSize) : Mathf.RoundToInt(item.localPosition.x / itemSize);
            onInitializeItem(item.gameObject, index, realIndex);
            // Children whose logical index falls outside minIndex..maxIndex are hidden; when the
            // two are equal, only that one index is shown.
            bool a = realIndex < minIndex || realIndex > maxIndex;
            if(!a) {
                item.gameObject.SetActive(true);
            } else {
                item.gameObject.SetActive(false);  
            }
        }
    }

    /// <summary>
    /// Reruns onInitializeItem for every child at its current position without moving anything.
    /// </summary>
    public virtual void RefreshContent()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            UpdateItem(t, i);
        }
    }

    public virtual void ForceResetContent()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            // Returns children to the starting line; vertical wins when both axes can move, and
            // with neither axis every child goes to zero.
            t.localPosition = Vector3.zero +
                            (mScroll.canMoveVertically ? Vector3.down * itemSize * i :
                            (mScroll.canMoveHorizontally ? Vector3.right * itemSize * i : Vector3.zero));
            UpdateItem(t, i);
        }
        if (mScroll != null) mScroll.DisableSpring();
        ResetPanelPosition();
    }

    public virtual void ResetPanelPosition()
    {
        // Both are reset because the scroll view moves the panel and shifts its clip offset
        // together.
        mPanel.transform.localPosition = Vector3.zero;
        mPanel.clipOffset = Vector2.zero;
    }

    private void CenterWrap()
    {
        // Runs only after the first Update and only when the scroll view is set to disable
        // dragging when content fits.
        if (!mFirstTime && mScroll.disableDragIfFits)
        {
            // Panel center relative to zero plane
            // Since the bounds take into account the full size of the scroll view
            // When the content narrower than the width of the scroll view
            // Center the content by setting the panel's center instead
            if (!mScroll.shouldMoveHorizontally && !mScroll.shouldMoveVertically)
            {
                if (mScroll.canMoveHorizontally)
                {
                    mScroll.SetDragAmount(0.5f, 0f, false);
                }
                else
                {
                    mScroll.SetDragAmount(0f, 0.5f, false);
                }
            }
            else
            {
                // Content larger than the view returns to its Start position.
                mTrans.localPosition = originalPos;
            }
        }
    }

    void TrySpringBack()
    {
        bool canMoveHorizontally = mScroll.canMoveHorizontally;
        bool canMoveVertically = mScroll.canMoveVertically;

        // Calculate the bounds of the scroll view content
        Bounds b = mScroll.bounds;

        // Calculate the dimensions of the visible view
        Vector4 clip = mPanel.finalClipRegion;
        Bounds viewBounds = b;
        // Half the clip size; an unclipped panel reports 0 and falls back to the full screen size.
        // E.g. clip width 800 gives 400, so content under 800 wide springs back.
        float hw = clip.z == 0f ? Screen.width : clip.z * 0.5f;
        float hh = clip.w == 0f ? Screen.height : clip.w * 0.5f;
        // Only one axis is checked, horizontal first.
        if (canMoveHorizontally)
        {
            if (viewBounds.extents.x < hw)
            {
                // Momentum and the scroll view's own spring are stopped first so they do not
                // compete with the SpringPanel back to zero.
                mScroll.currentMomentum = Vector3.zero;
                mScroll.DisableSpring();
                SpringPanel.Begin(mPanel.gameObject, Vector3.zero, 13f);
            }
        }
        else if (canMoveVertically)
        {
            if (viewBounds.extents.y < hh)
            {
                mScroll.currentMomentum = Vector3.zero;
                mScroll.DisableSpring();
                SpringPanel.Begin(mPanel.gameObject, Vector3.zero, 13f);
            }
        }
    }

    private void UpdateMarginPos()
    {
        if (mScroll != null && endMargin != null)
        {
            bool canMoveVertically = mScroll.canMoveVertically;
            // Places the margin at the last logical item's position plus marginOffset: maxIndex 9,
            // itemSize 100 and marginOffset 20 put it 920 units down or right of this object's own
            // local position.
            float offset = ((maxIndex) * itemSize) + marginOffset;
            Vector3 vecToVector = canMoveVertically ? Vector3.down : Vector3.right;
            Vector3 offsetToApply = offset * vecToVector;
            endMargin.transform.localPosition = this.transform.localPosition + offsetToApply;
        }
    }
    /// <summary>
    /// wrapIndex is the child's slot in the sorted list; realIndex is the logical index derived
    /// from its position.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
}

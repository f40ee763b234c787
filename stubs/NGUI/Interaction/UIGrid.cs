// Stand-in for NGUI's UIGrid: lays its children out in fixed-size cells, in order of the chosen sorting.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    /// <summary>Cells per line before wrapping (0 = one line).</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public Comparison<Transform> onCustomSort;

    [System.NonSerialized] protected bool mReposition = false;
    [System.NonSerialized] protected bool mInitDone = false;

    /// <summary>Setting it to true lays the grid out on its next update.</summary>
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    /// <summary>The children to lay out, sorted.</summary>
    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        var list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i) list.Add(myTrans.GetChild(i));

        if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
            else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
            else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
            else if (onCustomSort != null) list.Sort(onCustomSort);
            else Sort(list);
        }
        return list;
    }

    /// <summary>Makes trans a child of the grid and lays the grid out again.</summary>
    public void AddChild(Transform trans) { AddChild(trans, true); }

    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null) return;
        trans.parent = transform;
        ResetPosition(GetChildList());
    }

    protected virtual void Init() { mInitDone = true; }

    protected virtual void Start()
    {
        if (!mInitDone) Init();
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
    public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    /// <summary>Custom sorting used when sorting is Custom and no onCustomSort is set.</summary>
    protected virtual void Sort(List<Transform> list) { }

    /// <summary>Lays the children out now.</summary>
    [ContextMenu("Execute")]
    public virtual void Reposition()
    {
        if (!mInitDone) Init();
        mReposition = false;
        // Unlike NGUI's grid, nothing follows the layout: this stub has no onReposition callback
        // and no animateSmoothly option. Children jump to their cells at once, and no code is told
        // that the grid was laid out again.
        ResetPosition(GetChildList());
    }

    /// <summary>
    /// Puts child i at its cell: along the arrangement's direction first, wrapping every
    /// maxPerLine cells, then shifts all cells so the grid's pivot sits at the origin.
    /// </summary>
    protected virtual void ResetPosition(List<Transform> list)
    {
        mReposition = false;
        int x = 0, y = 0, maxX = 0, maxY = 0;

        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            float depth = pos.z;

            if (arrangement == Arrangement.CellSnap)
            {
                if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
            else if (arrangement == Arrangement.Horizontal)
            {
                pos = new Vector3(cellWidth * x, -cellHeight * y, depth);
            }
            else
            {
                pos = new Vector3(cellWidth * y, -cellHeight * x, depth);
            }
            t.localPosition = pos;

            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        if (pivot != UIWidget.Pivot.TopLeft && arrangement != Arrangement.CellSnap)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            float fx, fy;
            if (arrangement == Arrangement.Horizontal)
            {
                fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
                fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
            }
            else
            {
                fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
                fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
            }
            for (int i = 0; i < list.Count; ++i)
            {
                Transform t = list[i];
                Vector3 pos = t.localPosition;
                pos.x -= fx;
                pos.y -= fy;
                t.localPosition = pos;
            }
        }
    }
}

/// <summary>Stand-in for NGUI's UITable: lays children out in columns sized by their widgets' bounds.</summary>
public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public Comparison<Transform> onCustomSort;

    [System.NonSerialized] protected bool mReposition = false;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        var list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting != Sorting.None)
        {
            if (sorting == Sorting.Alphabetic) list.Sort(UIGrid.SortByName);
            else if (sorting == Sorting.Horizontal) list.Sort(UIGrid.SortHorizontal);
            else if (sorting == Sorting.Vertical) list.Sort(UIGrid.SortVertical);
            else if (onCustomSort != null) list.Sort(onCustomSort);
            else Sort(list);
        }
        return list;
    }

    protected virtual void Sort(List<Transform> list) { list.Sort(UIGrid.SortByName); }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void LateUpdate()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    /// <summary>
    /// Cell sizes come from each child's widget bounds; each column is as wide as its widest
    /// cell and each row as tall as its tallest. Rows go down (or up), columns to the right;
    /// a child sits at its cell's top-left.
    /// </summary>
    protected void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0;
        float yOffset = 0;
        int colCount = columns > 0 ? columns : children.Count;
        int rowCount = columns > 0 ? children.Count / columns + 1 : 1;

        // bounds[row, column]; colBounds[x] gives each column's width, rowBounds[y] each row's height.
        var bounds = new Bounds[rowCount, colCount];
        var colBounds = new Bounds[colCount];
        var rowBounds = new Bounds[rowCount];

        int x = 0, y = 0;
        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, false);
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[y, x] = b;
            colBounds[x].Encapsulate(b);
            rowBounds[y].Encapsulate(b);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }

        x = 0;
        y = 0;
        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            Bounds b = bounds[y, x];
            Bounds br = colBounds[x];
            Bounds bc = rowBounds[y];

            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x;
            if (direction == Direction.Down) pos.y = -yOffset - b.extents.y - b.center.y;
            else pos.y = yOffset + b.extents.y - b.center.y - b.size.y + bc.size.y;

            // NGUI's table adds its padding to each cell's offset and calls onReposition after the
            // layout. This stub has neither, so neighbouring cells touch and no callback runs when
            // the table is laid out.
            xOffset += br.size.x;
            t.localPosition = pos;

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                yOffset += bc.size.y;
            }
        }

        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
            float fx = Mathf.Lerp(0f, b.size.x, po.x);
            float fy = Mathf.Lerp(-b.size.y, 0f, po.y);
            Transform myTrans = transform;
            for (int i = 0; i < myTrans.childCount; ++i)
            {
                Transform t = myTrans.GetChild(i);
                Vector3 pos = t.localPosition;
                pos.x -= fx;
                pos.y -= fy;
                t.localPosition = pos;
            }
        }
    }

    /// <summary>Lays the children out now.</summary>
    [ContextMenu("Execute")]
    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> ch = GetChildList();
        if (ch.Count > 0) RepositionVariableSize(ch);
    }
}

// Stand-in for NGUI's UIWidget: a rectangle with color/alpha, depth, pivot and size (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnDimensionsChanged();

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public OnDimensionsChanged onChange;

    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public int width
    {
        get { return mWidth; }
        set
        {
            int v = Mathf.Max(value, minWidth);
            if (mWidth == v) return;
            mWidth = v;
            if (onChange != null) onChange();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int v = Mathf.Max(value, minHeight);
            if (mHeight == v) return;
            mHeight = v;
            if (onChange != null) onChange();
        }
    }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }

    /// <summary>Changing the pivot keeps the widget where it is on screen.</summary>
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            Vector3 before = worldCorners[0];
            mPivot = value;
            Vector3 after = worldCorners[0];
            Transform t = transform;
            Vector3 pos = t.position;
            pos.x += before.x - after.x;
            pos.y += before.y - after.y;
            t.position = pos;
        }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public virtual Texture mainTexture { get { return null; } set { } }
    public virtual Material material { get { return null; } set { } }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            return Corners(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    /// <summary>Places the widget over the rectangle (x, y = bottom-left corner in parent space).</summary>
    public override void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = pivotOffset;
        float fx = Mathf.Lerp(x, x + width, po.x);
        float fy = Mathf.Lerp(y, y + height, po.y);
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Floor(fx + 0.5f);
        pos.y = Mathf.Floor(fy + 0.5f);
        t.localPosition = pos;
        this.width = Mathf.FloorToInt(width + 0.5f);
        this.height = Mathf.FloorToInt(height + 0.5f);
    }

    protected override void OnAnchor()
    {
        Transform t = transform;
        Transform parentT = t.parent;
        Vector3 pos = t.localPosition;
        Vector2 po = pivotOffset;

        // Current sides in parent space; a side without a target stays where it is.
        float lt = pos.x - po.x * mWidth;
        float bt = pos.y - po.y * mHeight;
        float rt = lt + mWidth;
        float tt = bt + mHeight;

        lt = AnchorSide(leftAnchor, parentT, true, lt);
        rt = AnchorSide(rightAnchor, parentT, true, rt);
        bt = AnchorSide(bottomAnchor, parentT, false, bt);
        tt = AnchorSide(topAnchor, parentT, false, tt);

        Vector3 newPos = new Vector3(Mathf.Lerp(lt, rt, po.x), Mathf.Lerp(bt, tt, po.y), pos.z);
        newPos.x = Mathf.Round(newPos.x);
        newPos.y = Mathf.Round(newPos.y);
        t.localPosition = newPos;
        width = Mathf.RoundToInt(rt - lt);
        height = Mathf.RoundToInt(tt - bt);
    }

    /// <summary>Rounds the position and resets the scale to 1.</summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        t.localPosition = pos;
        Vector3 ls = t.localScale;
        t.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
    }
}

/// <summary>Stand-in for NGUI's UIBasicSprite: the sprite types and the fill settings.</summary>
public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1.0f;
    [SerializeField] protected bool mInvert = false;

    public virtual Type type { get { return mType; } set { mType = value; } }
    public bool invert { get { return mInvert; } set { mInvert = value; } }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>Stand-in for NGUI's UISprite: a sprite named from an atlas.</summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UISpriteData GetAtlasSprite()
    {
        if (mAtlas == null || string.IsNullOrEmpty(mSpriteName)) return null;
        return mAtlas.GetSprite(mSpriteName);
    }

    public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }

    /// <summary>Takes the sprite's own size when the atlas knows it, then rounds position and scale.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        if (sp != null && (mType == Type.Simple || mType == Type.Filled))
        {
            int w = sp.width + sp.paddingLeft + sp.paddingRight;
            int h = sp.height + sp.paddingTop + sp.paddingBottom;
            if (w > 0) width = w;
            if (h > 0) height = h;
        }
        base.MakePixelPerfect();
    }
}

/// <summary>Stand-in for NGUI's UITexture: a widget showing one texture.</summary>
public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}

/// <summary>Stand-in for NGUI's UILabel: a widget holding text (with NGUI's [color] codes kept as written).</summary>
public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] int mMaxLineCount = 0;
    [SerializeField] bool mEncoding = true;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
    public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

    /// <summary>The text as shown: without encoding symbols when encoding is on, cut to maxLineCount lines.</summary>
    public string processedText
    {
        get
        {
            // NGUI's UILabel also wraps the text to the label's width and font when it builds
            // processedText. This stub does no wrapping: it only strips symbols and cuts the text
            // to mMaxLineCount newline-separated lines, so one long line stays whole.
            string s = mEncoding ? NGUIText.StripSymbols(mText) : mText;
            if (mMaxLineCount > 0)
            {
                string[] lines = s.Split('\n');
                if (lines.Length > mMaxLineCount) s = string.Join("\n", lines, 0, mMaxLineCount);
            }
            return s;
        }
    }
}

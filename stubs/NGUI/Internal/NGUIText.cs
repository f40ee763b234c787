// Stand-in for NGUI's NGUIText and NGUIMath: text symbol handling, pivots, widget bounds and spring easing.
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    /// <summary>
    /// Length of the encoding symbol at text[index] ([rrggbb], [rrggbbaa], [-], [b], [/b], [i], [u],
    /// [s], [c], [sub], [sup] and their closers, [url=...], [/url]), or 0 when there is none.
    /// </summary>
    public static int ParseSymbolLength(string text, int index)
    {
        int length = text.Length;
        if (index + 2 >= length || text[index] != '[') return 0;
        if (text[index + 1] == '-' && text[index + 2] == ']') return 3;

        int close = text.IndexOf(']', index + 1);
        if (close < 0) return 0;
        string inner = text.Substring(index + 1, close - index - 1);
        switch (inner)
        {
            case "b": case "i": case "u": case "s": case "c": case "sub": case "sup":
            case "/b": case "/i": case "/u": case "/s": case "/c": case "/sub": case "/sup": case "/url":
                return close - index + 1;
        }
        if (inner.StartsWith("url=")) return close - index + 1;
        if ((inner.Length == 6 || inner.Length == 8) && IsHex(inner)) return close - index + 1;
        return 0;
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
            if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
        return true;
    }

    /// <summary>The text without its encoding symbols.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length;)
        {
            if (text[i] == '[')
            {
                int len = ParseSymbolLength(text, i);
                if (len > 0)
                {
                    i += len;
                    continue;
                }
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }
}

public static class NGUIMath
{
    /// <summary>Pivot as a fraction of the rectangle: x 0 = left, 1 = right; y 0 = bottom, 1 = top.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        var v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        else v.x = 0f;

        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        else v.y = 0f;
        return v;
    }

    /// <summary>Bounds of all widgets under trans, in trans's own space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false); }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false); }

    /// <summary>
    /// Bounds of the widgets under content (active ones unless considerInactive), in relativeTo's
    /// space. Zero-size bounds at the origin when there are none.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool found = false;
        Vector3 vMin = Vector3.zero, vMax = Vector3.zero;
        Accumulate(relativeTo, content, considerInactive, ref found, ref vMin, ref vMax);
        if (!found) return new Bounds(Vector3.zero, Vector3.zero);
        var b = new Bounds(vMin, Vector3.zero);
        b.Encapsulate(vMax);
        return b;
    }

    static void Accumulate(Transform relativeTo, Transform t, bool considerInactive, ref bool found, ref Vector3 vMin, ref Vector3 vMax)
    {
        if (!considerInactive && !t.gameObject.activeSelf) return;
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null && (considerInactive || w.enabled))
        {
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
                if (!found)
                {
                    vMin = v;
                    vMax = v;
                    found = true;
                }
                else
                {
                    vMin = Vector3.Min(v, vMin);
                    vMax = Vector3.Max(v, vMax);
                }
            }
        }
        for (int i = 0; i < t.childCount; ++i)
            Accumulate(relativeTo, t.GetChild(i), considerInactive, ref found, ref vMin, ref vMax);
    }

    /// <summary>
    /// The fraction of the remaining distance a spring covers in deltaTime: the per-millisecond
    /// step (strength / 1000) applied once for every millisecond.
    /// </summary>
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = Mathf.Clamp01(0.001f * strength);
        return 1f - Mathf.Pow(1f - step, ms);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }
}

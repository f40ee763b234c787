// The entries the Player (the host standing in for Unity's input and renderer) uses to work the NGUI screens:
// find an object, click it, type into an input, and describe what the active widgets show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class NGUIHost
{
    /// <summary>A tap at the place of at that reaches go (see UICamera.Click): OnPress(true), OnPress(false), OnClick. False when go is missing or inactive.</summary>
    public static bool Click(GameObject go, GameObject at) { return UICamera.Click(go, at); }

    /// <summary>
    /// Types text into the UIInput on go (or the first one below it): focuses it, sets the value
    /// (onChange runs when it differs), submits (onSubmit runs) and removes the focus. On an object
    /// holding a UIPopupList instead, selects the item (onChange runs). False when there is neither
    /// or the object is inactive.
    /// </summary>
    public static bool Type(GameObject go, string text)
    {
        if (go == null || !NGUITools.GetActive(go)) return false;
        UIInput input = go.GetComponent<UIInput>();
        if (input == null) input = go.GetComponentInChildren<UIInput>();
        if (input != null && NGUITools.GetActive(input.gameObject))
        {
            UICamera.selectedObject = input.gameObject;
            input.value = text;
            input.Submit();
            if (UICamera.selectedObject == input.gameObject) UICamera.selectedObject = null;
            return true;
        }
        UIPopupList popup = go.GetComponent<UIPopupList>();
        if (popup == null) popup = go.GetComponentInChildren<UIPopupList>();
        if (popup != null && NGUITools.GetActive(popup.gameObject))
        {
            popup.value = text;
            popup.Close();
            return true;
        }
        return false;
    }

    /// <summary>"root/child/.../name" of go.</summary>
    public static string PathOf(GameObject go) { return NGUITools.GetHierarchy(go); }

    /// <summary>
    /// The active object named by spec: its full path from the root ("UIRoot/LoginView/btnLogin"),
    /// else the end of a path ("LoginView/btnLogin" or just "btnLogin"). Among several matches the
    /// first (in hierarchy order) that reacts to a click wins, else the first. Null when none.
    /// "#n" after it ("planet(Clone)/btnExpand#2") picks the n-th match that reacts to a click (itself or through
    /// ClickTarget), for objects of one prefab whose paths are the same.
    /// </summary>
    public static GameObject Find(string spec)
    {
        if (string.IsNullOrEmpty(spec)) return null;
        spec = spec.Trim().Trim('/');
        int nth = 0, hash = spec.LastIndexOf('#');
        if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out nth)) spec = spec.Substring(0, hash);
        GameObject first = null, firstClickable = null;
        foreach (GameObject go in ActiveObjects())
        {
            string path = PathOf(go);
            if (nth > 0)
            {
                if ((path == spec || path.EndsWith("/" + spec, StringComparison.Ordinal)) && ReactsToClick(ClickTarget(go)) && --nth == 0) return go;
                continue;
            }
            if (path == spec) return go;
            if (path.EndsWith("/" + spec, StringComparison.Ordinal))
            {
                if (first == null) first = go;
                if (firstClickable == null && ReactsToClick(go)) firstClickable = go;
            }
        }
        return firstClickable ?? first;
    }

    /// <summary>Every active object of the scene, depth first, roots in creation order.</summary>
    public static List<GameObject> ActiveObjects()
    {
        var result = new List<GameObject>();
        foreach (GameObject root in UnityEngine.Internal.Host.GetRootGameObjects())
            Collect(root.transform, result);
        return result;
    }

    static void Collect(Transform t, List<GameObject> result)
    {
        if (t == null || !t.gameObject.activeSelf) return;
        result.Add(t.gameObject);
        for (int i = 0; i < t.childCount; ++i) Collect(t.GetChild(i), result);
    }

    /// <summary>
    /// What the screen shows: one line per active object holding an enabled widget or control,
    /// "path: what" where what is each of: label "text" (as displayed, without [color] codes),
    /// sprite "name" (with its fill when below 1), texture "name", widget, input "value",
    /// toggle on|off, slider/scrollbar/progress value, popup "value", button (disabled when
    /// it is; with its normal sprite when the object has no sprite widget), clickable (another
    /// script takes OnClick); "(alpha 0)" marks an invisible widget.
    /// </summary>
    public static List<string> DescribeScreen()
    {
        var lines = new List<string>();
        foreach (GameObject go in ActiveObjects())
        {
            string what = Describe(go);
            if (what.Length > 0) lines.Add(PathOf(go) + ": " + what);
        }
        return lines;
    }

    /// <summary>What one object shows (empty when it holds no enabled widget or control).</summary>
    public static string Describe(GameObject go)
    {
        var parts = new List<string>();

        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null && w.enabled)
        {
            string part;
            if (w is UILabel) part = "label " + Quote(((UILabel)w).processedText);
            else if (w is UISprite)
            {
                var sp = (UISprite)w;
                part = "sprite " + Quote(sp.spriteName);
                if (sp.fillAmount < 1f) part += " fill " + F(sp.fillAmount);
            }
            else if (w is UITexture)
            {
                Texture tex = ((UITexture)w).mainTexture;
                part = "texture " + (tex != null ? Quote(tex.name) : "none");
            }
            else part = "widget";
            if (w.finalAlpha <= 0.001f) part += " (alpha 0)";
            parts.Add(part);
        }

        UIInput input = go.GetComponent<UIInput>();
        if (input != null && input.enabled) parts.Add("input " + Quote(input.value));

        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null && toggle.enabled) parts.Add("toggle " + (toggle.value ? "on" : "off") + (toggle.group != 0 ? " group " + toggle.group : ""));

        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null && bar.enabled)
            parts.Add((bar is UIScrollBar ? "scrollbar " : bar is UISlider ? "slider " : "progress ") + F(bar.value));

        UIPopupList popup = go.GetComponent<UIPopupList>();
        if (popup != null && popup.enabled) parts.Add("popup " + Quote(popup.value) + (popup.isOpen ? " [" + string.Join("|", popup.items.ToArray()) + "]" : ""));

        UIButton button = go.GetComponent<UIButton>();
        if (button != null)
        {
            string part = button.isEnabled ? "button" : "button (disabled)";
            if (!(w is UISprite) && !string.IsNullOrEmpty(button.normalSprite)) part += " sprite " + Quote(button.normalSprite);
            parts.Add(part);
        }
        else if (toggle == null && input == null && popup == null && HasOnClick(go)) parts.Add("clickable");

        return string.Join("; ", parts.ToArray());
    }

    /// <summary>
    /// The object a tap on go reaches: go itself, or, for an object that shows no widget and takes no click (a map
    /// cell's or a ship's sprite), the nearest parent that takes one (the map's collider behind it); go when none does.
    /// </summary>
    public static GameObject ClickTarget(GameObject go)
    {
        if (go.GetComponent<UIWidget>() != null || ReactsToClick(go)) return go;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            if (ReactsToClick(t.gameObject)) return t.gameObject;
        return go;
    }

    /// <summary>Whether a click on go reaches a script (a button, toggle, input, popup or any OnClick method).</summary>
    public static bool ReactsToClick(GameObject go)
    {
        return go.GetComponent<UIButton>() != null || go.GetComponent<UIToggle>() != null ||
            go.GetComponent<UIInput>() != null || go.GetComponent<UIPopupList>() != null || HasOnClick(go);
    }

    static bool HasOnClick(GameObject go)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb == null) continue;
            if (mb is UIEventListener)
            {
                if (((UIEventListener)mb).onClick != null) return true;
                continue;
            }
            if (mb is UIPlaySound) continue;
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
                    return true;
            }
        }
        return false;
    }

    static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

    static string Quote(string s)
    {
        if (s == null) return "\"\"";
        var sb = new StringBuilder(s.Length + 2);
        sb.Append('"');
        foreach (char c in s)
        {
            if (c == '\n') sb.Append("\\n");
            else if (c == '\r') continue;
            else if (c == '"') sb.Append("\\\"");
            else sb.Append(c);
        }
        sb.Append('"');
        return sb.ToString();
    }
}

// Stand-in for NGUI's UICamera: the UI event state (current touch, last hit, hovered and selected objects)
// and the sending of UI messages (OnPress, OnClick, OnSelect, ...) to the GameObject under the touch.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    /// <summary>State of one mouse button or finger.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject last;
        public GameObject pressed;
        public GameObject dragged;
    }

    public static List<UICamera> list = new List<UICamera>();

    /// <summary>Touches currently held down.</summary>
    public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();

    /// <summary>The touch being processed while UI messages are sent (null between events).</summary>
    public static MouseOrTouch currentTouch = null;

    /// <summary>-1 = left mouse button / first touch; -100 between events.</summary>
    public static int currentTouchID = -100;

    /// <summary>Where the last event's ray hit, in world space.</summary>
    public static RaycastHit lastHit;

    public static GameObject hoveredObject;

    static GameObject mSelected;

    /// <summary>The selected object (an input with focus); changing it sends OnSelect(false) / OnSelect(true).</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = null;
            if (old != null) Notify(old, "OnSelect", false);
            mSelected = value;
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    /// <summary>The UICamera drawing the given layer, or null.</summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (var cam in list)
            if (cam != null && cam.gameObject.layer == layer) return cam;
        foreach (var cam in Object.FindObjectsOfType<UICamera>())
            if (cam.gameObject.layer == layer) return cam;
        return null;
    }

    /// <summary>Whether a held touch is pressing go.</summary>
    public static bool IsPressed(GameObject go)
    {
        foreach (var t in activeTouches)
            if (t.pressed == go) return true;
        return false;
    }

    /// <summary>Sends a UI message to every component of go (when go is active).</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !NGUITools.GetActive(go)) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void Awake() { }
    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    /// <summary>Screen position of a world point as the UI camera for go's layer sees it (screen center without one).</summary>
    static Vector2 ScreenPointOf(GameObject go)
    {
        UICamera uiCam = FindCameraForLayer(go.layer);
        if (uiCam == null && list.Count > 0) uiCam = list[0];
        Camera cam = uiCam != null ? uiCam.GetComponent<Camera>() : null;
        if (cam == null) cam = Camera.main;
        if (cam != null)
        {
            Vector3 vp = cam.WorldToViewportPoint(go.transform.position);
            Vector3 sp = cam.ViewportToScreenPoint(vp);
            return new Vector2(sp.x, sp.y);
        }
        return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    }

    /// <summary>
    /// A tap at the place of the object at that reaches go's collider (a map cell's sprite in front of the map's
    /// collider; at is go itself for a plain tap): go becomes the hovered and selected object, then receives
    /// OnPress(true), OnPress(false) and OnClick (each sent to all its components). UICamera.currentTouch
    /// (at's screen position), currentTouchID and lastHit (at's position) are set while the messages run. Returns false
    /// (and sends nothing) when go is missing or inactive.
    /// </summary>
    public static bool Click(GameObject go, GameObject at)
    {
        if (go == null || !NGUITools.GetActive(go)) return false;

        var touch = new MouseOrTouch();
        touch.pos = ScreenPointOf(at);

        currentTouch = touch;
        currentTouchID = -1;
        var hit = new RaycastHit();
        hit.point = at.transform.position;
        lastHit = hit;

        try
        {
            if (hoveredObject != go)
            {
                if (hoveredObject != null) Notify(hoveredObject, "OnHover", false);
                hoveredObject = go;
            }

            // Press
            touch.pressed = go;
            activeTouches.Add(touch);
            Notify(go, "OnPress", true);
            if (currentTouch == null) currentTouch = touch;
            selectedObject = go;

            // Release
            currentTouch = touch;
            currentTouchID = -1;
            Notify(touch.pressed, "OnPress", false);
            if (currentTouch == null) currentTouch = touch;
            if (touch.pressed == go) Notify(go, "OnClick", null);
        }
        finally
        {
            activeTouches.Remove(touch);
            touch.pressed = null;
            currentTouch = null;
            currentTouchID = -100;
        }
        return true;
    }
}

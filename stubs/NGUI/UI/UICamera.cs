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
        public Vector2 lastPos;
        public Camera pressedCam;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float clickTime = 0f;
        public bool pressStarted = false;
    }

    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public static List<UICamera> list = new List<UICamera>();

    /// <summary>Touches currently held down.</summary>
    public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();

    /// <summary>The touch being processed while UI messages are sent (null between events).</summary>
    public static MouseOrTouch currentTouch = null;

    /// <summary>-1 = left mouse button / first touch; -100 between events.</summary>
    public static int currentTouchID = -100;

    /// <summary>Where the last event's ray hit, in world space.</summary>
    public static RaycastHit lastHit;

    public static Vector2 lastTouchPosition = Vector2.zero;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static UICamera current = null;
    public static Camera currentCamera = null;
    public static GameObject hoveredObject;

    /// <summary>Receives a copy of every UI message sent through Notify.</summary>
    public static GameObject genericEventHandler;

    public static VoidDelegate onClick;
    public static BoolDelegate onPress;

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

    /// <summary>Sends a UI message to every component of go (when go is active), and to the generic handler.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !NGUITools.GetActive(go)) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        if (genericEventHandler != null && genericEventHandler != go)
            genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void Awake() { }
    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    /// <summary>Screen position of a world point as the UI camera for go's layer sees it (screen center without one).</summary>
    static Vector2 ScreenPointOf(GameObject go, out UICamera uiCam)
    {
        uiCam = FindCameraForLayer(go.layer);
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
    /// OnPress(true), OnPress(false) and OnClick (each sent to all its components). UICamera.currentTouch,
    /// currentTouchID, lastHit and lastTouchPosition are set, where at is, while the messages run. Returns false
    /// (and sends nothing) when go is missing or inactive.
    /// </summary>
    public static bool Click(GameObject go, GameObject at)
    {
        if (go == null || !NGUITools.GetActive(go)) return false;

        UICamera uiCam;
        Vector2 pos = ScreenPointOf(at, out uiCam);
        var touch = new MouseOrTouch();
        touch.pos = pos;
        touch.lastPos = pos;
        touch.current = go;
        touch.last = go;
        touch.pressedCam = uiCam != null ? uiCam.GetComponent<Camera>() : null;

        current = uiCam;
        currentCamera = touch.pressedCam;
        currentTouch = touch;
        currentTouchID = -1;
        lastTouchPosition = pos;
        lastWorldPosition = at.transform.position;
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
            touch.pressStarted = true;
            activeTouches.Add(touch);
            Notify(go, "OnPress", true);
            if (onPress != null) onPress(go, true);
            if (currentTouch == null) currentTouch = touch;
            selectedObject = go;

            // Release
            currentTouch = touch;
            currentTouchID = -1;
            Notify(touch.pressed, "OnPress", false);
            if (onPress != null) onPress(go, false);
            if (currentTouch == null) currentTouch = touch;
            if (touch.pressed == touch.current && touch.pressed != null)
            {
                touch.clickTime = Time.time;
                Notify(touch.pressed, "OnClick", null);
                if (onClick != null) onClick(touch.pressed);
            }
        }
        finally
        {
            activeTouches.Remove(touch);
            touch.pressed = null;
            touch.pressStarted = false;
            currentTouch = null;
            currentTouchID = -100;
            current = null;
            currentCamera = null;
        }
        return true;
    }
}

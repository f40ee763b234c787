// Stand-in for NGUI's UIEventListener: forwards the UI messages of its GameObject to delegates.
using UnityEngine;

/// <summary>
/// Only four events are forwarded. NGUI's listener also has onDrag, onDrop and other delegates,
/// plus a static Get.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }
    void OnHover(bool isOver) { if (isColliderEnabled && onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (isColliderEnabled && onSelect != null) onSelect(gameObject, selected); }
}

/// <summary>Stand-in for NGUI's UIPlaySound: plays its clip on a UI event (there is no sound to play here).</summary>
public class UIPlaySound : MonoBehaviour
{
    /// <summary>
    /// OnMouseOver, OnMouseOut, OnEnable and OnDisable never play here, since this stub has no
    /// OnHover, OnEnable or OnDisable handlers.
    /// </summary>
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, Custom, OnEnable, OnDisable }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    bool canPlay
    {
        get
        {
            if (!enabled) return false;
            UIButton btn = GetComponent<UIButton>();
            return btn == null || btn.isEnabled;
        }
    }

    void OnClick() { if (canPlay && trigger == Trigger.OnClick) Play(); }

    void OnPress(bool isPressed)
    {
        if (!canPlay) return;
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Play();
    }

    public void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}

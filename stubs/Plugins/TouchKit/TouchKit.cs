// Stands in for the TouchKit gesture plugin (TouchKit, TKAbstractGestureRecognizer, TKTapRecognizer, TKPanRecognizer, TKPinchRecognizer, TKOneFingerRotationRecognizer, TKSwipeDirection): recognizers hold their events; with no touch screen, a gesture is fired through TouchKit.fireTap.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The recognizers the game has added. Touches come from the host (the Player) through fireTap.</summary>
public static class TouchKit
{
    static readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (recognizer != null && !recognizers.Contains(recognizer))
        {
            recognizers.Add(recognizer);
        }
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        recognizers.Remove(recognizer);
    }

    /// <summary>
    /// A tap at a screen position: every added, enabled tap recognizer whose boundaryFrame holds
    /// the position (or that has none) records it and raises its gestureRecognizedEvent.
    /// Returns how many recognizers fired.
    /// </summary>
    public static int fireTap(Vector2 screenPosition)
    {
        int fired = 0;
        foreach (var recognizer in recognizers.ToArray())
        {
            var tap = recognizer as TKTapRecognizer;
            if (tap != null && tap.enabled && tap.Contains(screenPosition))
            {
                tap.Recognize(screenPosition);
                fired++;
            }
        }
        return fired;
    }

    /// <summary>
    /// A tap on an object: the tap lands where the object is (its position taken as screen
    /// position), so it fires the tap recognizers whose boundary holds the object, as a finger
    /// on the object would. This is the entry the Player's "click" calls.
    /// </summary>
    public static int fireTap(GameObject target)
    {
        if (target == null)
        {
            return 0;
        }
        var p = target.transform.position;
        return fireTap(new Vector2(p.x, p.y));
    }
}

/// <summary>Base of all recognizers: whether it is enabled, where it may start, and the last touch location.</summary>
public abstract class TKAbstractGestureRecognizer
{
    public bool enabled = true;

    /// <summary>Screen rectangle the gesture must start in; null means the whole screen.</summary>
    public Rect? boundaryFrame = null;

    protected Vector2 touchLocation;

    internal bool Contains(Vector2 screenPosition)
    {
        return !boundaryFrame.HasValue || boundaryFrame.Value.Contains(screenPosition);
    }
}

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKTapRecognizer> gestureRecognizedEvent;

    internal void Recognize(Vector2 position)
    {
        touchLocation = position;
        if (gestureRecognizedEvent != null)
        {
            gestureRecognizedEvent(this);
        }
    }
}

public class TKPanRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKPanRecognizer> gestureRecognizedEvent;

    /// <summary>Movement since the last recognized step.</summary>
    public Vector2 deltaTranslation;

    /// <summary>Distance (cm) a finger must move before the pan starts.</summary>
    public readonly float minPanDistanceCm;

    public TKPanRecognizer(float minPanDistanceCm = 0.5f)
    {
        this.minPanDistanceCm = minPanDistanceCm;
    }
}

public class TKPinchRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKPinchRecognizer> gestureRecognizedEvent;

    /// <summary>Change of the finger distance since the last step, relative to the start distance.</summary>
    public float deltaScale;
}

public class TKOneFingerRotationRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKOneFingerRotationRecognizer> gestureRecognizedEvent;

    /// <summary>Degrees turned around the target point since the last step.</summary>
    public float deltaRotation;

}

/// <summary>Swipe directions (named by the game only as a stored value).</summary>
[Flags]
public enum TKSwipeDirection
{
    Left = 1,
    Right = 2,
    Up = 4,
    Down = 8,
}

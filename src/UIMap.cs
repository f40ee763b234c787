using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clickable map surface: a click stores where it hit, in this object's local coordinates, in
/// lastClick and then runs onClick.
/// </summary>
public class UIMap : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public Vector2 lastClick;

    void OnClick()
    {
        Vector3 local = transform.InverseTransformPoint(UICamera.lastHit.point);
        lastClick = new Vector2(local.x, local.y);
        EventDelegate.Execute(onClick);
    }
}

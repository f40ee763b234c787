using UnityEngine;

/// <summary>
/// Fits this object's BoxCollider (the drag area of a scroll view) to the widgets under target,
/// or under this object when no target is set. Setting recalulate does it at the end of the
/// frame, once the labels have taken their new size; Recalculate does it at once.
/// </summary>
public class BoxColliderCal : MonoBehaviour
{
    public GameObject target;

    public bool recalulate;

    void LateUpdate()
    {
        if (recalulate)
        {
            recalulate = false;
            Recalculate();
        }
    }

    public void Recalculate()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null)
        {
            return;
        }

        Transform content = target != null ? target.transform : transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(content);
        Vector3 center = bounds.center;
        if (content != transform)
        {
            center = transform.InverseTransformPoint(content.TransformPoint(center));
        }

        box.center = center;
        box.size = new Vector3(bounds.size.x, bounds.size.y, box.size.z);
    }
}

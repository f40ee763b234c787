using UnityEngine;

/// <summary>
/// Drags a target with the pointer (the project's copy of NGUI's drag object). With
/// restrictWithinPanel the target is kept so that contentRect covers panelRegion, or stays
/// inside it when smaller.
/// </summary>
public class UIDragObjectMF : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring
    }

    public Transform target;

    public UIRect contentRect;

    public UIPanel panelRegion;

    public bool restrictWithinPanel;

    public Vector3 scale = new Vector3(1f, 1f, 0f);

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    void OnDrag(Vector2 delta)
    {
        if (!enabled || target == null)
        {
            return;
        }

        target.localPosition += new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);

        if (restrictWithinPanel)
        {
            Restrict();
        }
    }

    private void Restrict()
    {
        if (contentRect == null || panelRegion == null)
        {
            return;
        }

        // Corners: 0 bottom left, 2 top right.
        Vector3[] content = contentRect.worldCorners;
        Vector3[] panel = panelRegion.worldCorners;
        Vector3 offset = Vector3.zero;
        offset.x = Constrain(content[0].x, content[2].x, panel[0].x, panel[2].x);
        offset.y = Constrain(content[0].y, content[2].y, panel[0].y, panel[2].y);
        if (offset != Vector3.zero)
        {
            target.position += offset;
        }
    }

    private static float Constrain(float contentMin, float contentMax, float panelMin, float panelMax)
    {
        if (contentMax - contentMin >= panelMax - panelMin)
        {
            // Larger content must cover the panel.
            if (contentMin > panelMin) return panelMin - contentMin;
            if (contentMax < panelMax) return panelMax - contentMax;
        }
        else
        {
            // Smaller content must stay inside it.
            if (contentMin < panelMin) return panelMin - contentMin;
            if (contentMax > panelMax) return panelMax - contentMax;
        }

        return 0f;
    }
}

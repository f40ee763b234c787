/*
 * Keeps the UIRoot's manual height at the screen height divided by the largest whole-number
 * multiple of the desired pixel size that fits the screen. Work is redone only when the desired
 * size, the root's manual height or forceUpdate changes.
 */
using UnityEngine;

[ExecuteInEditMode][RequireComponent(typeof(UIRoot))]
public class UIResizer : MonoBehaviour
{
    public enum GizmoRegion
    {
        Border,
        Center,
        Edges,
        All,
    }
    public Camera uiCamera;
    public bool forceUpdate;
    public int desiredPixelWidth = 160;
    public int desiredPixelHeight = 120;
    public int pixelHeight;
    int lastPixelWidth;
    int lastPixelHeight;
    int lastManualHeight;
    float desiredScreenRatio;
    public GizmoRegion gizmoRegion;

    void OnEnable()
    {
        if (uiCamera == null)
        {
            uiCamera = GetComponentInChildren<Camera>();
        }
    }

    void Update()
    {
        // Clamping to at least 1 keeps the scale loop finite and avoids a zero divisor in the
        // ratio.
        if (desiredPixelWidth <= 0)
        {
            desiredPixelWidth = 1;
        }
        if (desiredPixelHeight <= 0)
        {
            desiredPixelHeight = 1;
        }
        UIRoot local_root = GetComponent<UIRoot>();
        if (desiredPixelWidth != lastPixelWidth || desiredPixelHeight != lastPixelHeight || lastManualHeight != local_root.manualHeight || forceUpdate)
        {
            forceUpdate = false;
            lastPixelWidth = desiredPixelWidth;
            lastPixelHeight = desiredPixelHeight;
            lastManualHeight = local_root.manualHeight;
            desiredScreenRatio = (float)desiredPixelWidth / (float)desiredPixelHeight;
            int local_scale = 1;
            // For 160x120 on a 1280x720 screen, the scale stops at 6 because 7*120 exceeds 720, so
            // manualHeight becomes 120.
            while (desiredPixelWidth * (local_scale + 1) <= Screen.width && desiredPixelHeight * (local_scale + 1) <= Screen.height)
            {
                local_scale += 1;
            }
            local_root.minimumHeight = 1;
            local_root.maximumHeight = 4096;
            local_root.manualHeight = Screen.height / local_scale;
            // Caching the height just written keeps the next frame from seeing it as an outside
            // change.
            lastManualHeight = local_root.manualHeight;
            local_root.SendMessage("Update");
            pixelHeight = local_scale;
        }
    }
}

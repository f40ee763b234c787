using UnityEngine;

/// <summary>
/// Keeps a UI element over a 3D object: each frame the target's position seen by the main
/// camera is placed at the same viewport point of the UI camera above this element. An element
/// whose target leaves the screen stays at the nearest screen edge and reports offScreenNow.
/// </summary>
public class UIFollowObject : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// True while the target is outside the main camera's view.
    /// </summary>
    public bool offScreenNow;

    private Camera uiCamera;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        Camera worldCamera = Camera.main;
        if (worldCamera == null)
        {
            return;
        }

        if (uiCamera == null)
        {
            Camera[] cameras = GetComponentsInParent<Camera>();
            if (cameras != null && cameras.Length > 0)
            {
                uiCamera = cameras[0];
            }
        }

        Vector3 viewport = worldCamera.WorldToViewportPoint(target.position);
        offScreenNow = viewport.z < 0f || viewport.x < 0f || viewport.x > 1f || viewport.y < 0f || viewport.y > 1f;

        if (uiCamera == null)
        {
            return;
        }

        if (viewport.z < 0f)
        {
            // Behind the camera the projection is mirrored.
            viewport.x = 1f - viewport.x;
            viewport.y = 1f - viewport.y;
        }

        viewport.x = Mathf.Clamp(viewport.x, 0f, 1f);
        viewport.y = Mathf.Clamp(viewport.y, 0f, 1f);
        viewport.z = 0f;

        Vector3 position = uiCamera.ViewportToWorldPoint(viewport);
        position.z = transform.position.z;
        transform.position = position;
    }
}

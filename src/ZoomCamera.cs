/*
 * Pinch-zooms every child camera by scaling a shared base field of view. Start collects the
 * cameras and stores the first camera's field of view as both the base and the original. Each
 * recognised pinch updates zoomFactor and sets every camera to base times factor.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{
    public Camera[] cameras;
    public float fieldOfView = 60.0f;
    public float zoomMax = 2.0f;
    public float zoomMin = 0.5f;
    public float zoomFactor = 1.0f;
    public float zoomFactorMouse = 0.1f;
    TKPinchRecognizer pinRecognizer = new TKPinchRecognizer();
    float fieldOfViewOri = 60.0f;

    void Start()
    {
        cameras = GetComponentsInChildren<Camera>();

        if (cameras.Length > 0)
        {
            fieldOfView = cameras[0].fieldOfView;
            fieldOfViewOri = fieldOfView;
        }

        pinRecognizer.gestureRecognizedEvent += (r) =>
        {
            // Example: factor 1 and deltaScale 0.2 give 0.8 within the 0.5–2 clamp, so a 60 base
            // becomes 48.
            zoomFactor = Mathf.Clamp(zoomFactor - pinRecognizer.deltaScale * zoomFactor, zoomMin, zoomMax);
            foreach (var c in cameras)
                c.fieldOfView = fieldOfView * zoomFactor;
        };
    }
    void OnEnable()
    {
        TouchKit.addGestureRecognizer(pinRecognizer);
    }
    public void SetFieldOfViewToInitial()
    {
        foreach (var c in cameras)
            c.fieldOfView = fieldOfViewOri;
    }
    /// <summary>
    /// Sets each camera to the base field of view, without applying the current zoomFactor.
    /// </summary>
    public void ResumeLastFieldOfView()
    {
        foreach (var c in cameras)
            c.fieldOfView = fieldOfView;
    }
    void OnDisable()
    {
        TouchKit.removeGestureRecognizer(pinRecognizer);
    }
}

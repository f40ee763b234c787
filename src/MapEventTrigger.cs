/*
 * Turns pan movement and UI taps into grid-cell events. Enabling subscribes to the static
 * Pan.onPositionChanged; each pan position is negated, mapped to a grid cell through dynamicMap,
 * and reported only when that cell differs from the last one. OnClick reports the cell under
 * UICamera.lastHit.
 */
using UnityEngine;
using Gamelogic.Grids2;

public class MapEventTrigger : MonoBehaviour {

    TKTapRecognizer recognizer;

    [SerializeField]
    Camera uiCamera;
    [SerializeField]
    DynamicMap dynamicMap;
    [SerializeField]
    GridEvent onTap;
    [SerializeField]
    GridEvent onGridCenterChanged;
    /// <summary>
    /// Starts at the origin, so pan positions that still round to (0, 0) raise no center-changed
    /// event.
    /// </summary>
    GridPoint2 lastPos = new GridPoint2(0, 0);

    void OnEnable()
    {
        Pan.onPositionChanged += OnPositionChanged;
        
        if(uiCamera == null) {
            uiCamera = GetComponentInParent<Camera>();
        }
    }

    void OnDisable()
    {
        // The event is static, so without this a disabled trigger would keep receiving pan
        // updates.
        Pan.onPositionChanged -= OnPositionChanged;
    }

    public GridEvent OnTap
    {
        get
        {
            // Created on first access so listeners can subscribe even when none was assigned in
            // the inspector.
            if (onTap == null) {
                onTap = new GridEvent();
            }
            return onTap;

        }
    }

    public GridEvent OnGridCenterChanged
    {
        get
        {
            if (onGridCenterChanged == null) {
                onGridCenterChanged = new GridEvent();
            }
            return onGridCenterChanged;

        }
    }

	// Use this for initialization
	void Start () {
        if(dynamicMap == null) {
            dynamicMap = GetComponent<DynamicMap>();
        }
    }

    public void OnPositionChanged(Vector3 pos)
    {
        GridPoint2 curPos = dynamicMap.Round(dynamicMap.gridMap.WorldToGrid(-pos));
        
        if (lastPos != curPos) {
            lastPos = curPos;
            onGridCenterChanged.Invoke(curPos);
        }
    }

    public GridPoint2 TapPosition
    {
        get
        {
            // The world-space hit point is moved into this object's local space before the grid
            // lookup.
            Vector3 pos = transform.InverseTransformPoint(UICamera.lastHit.point);
            return dynamicMap.WorldToGridToDiscrete(pos);
        }
    }

    public Vector2 TapPositionPhy
    {
        get
        {
            Vector3 pos = transform.InverseTransformPoint(UICamera.lastHit.point);
            return pos;
        }
    }

    public void OnClick()
    {
        onTap.Invoke(TapPosition);
    }
}

/*
 * Extends the NGUI drag-drop item so a fleet item follows the pointer across a tagged plane in
 * world space and can hand a running drag to a clone. With cloneOnDrag set, StartDragging parks
 * its touch and position in static fields and sends DragDropStart. The next instance whose Start
 * finds a parked touch adopts it in SetDragging and clears the static fields. Press and release
 * events go out as SendMessage calls to other components on the object.
 */
using UnityEngine;

public class UIDragDropItemFleet : UIDragDropItem
{
    private GameObject surface;

    private Camera uiCamera;
    [SerializeField]
    private string dragdropPlaneTag = "dragdrop_plane"; 
    private Transform dragdropPlane;

    /// <summary>
    /// This is the static hand-off slot. It is non-null only between a clone-mode StartDragging and
    /// the Start of the instance that takes over the drag.
    /// </summary>
    public static UICamera.MouseOrTouch lastDragDropTouch = null;
    public static Vector3 lastDragDropPosition = Vector3.zero;

	protected override void Start () {
		base.Start();

        if(lastDragDropTouch != null)
        {
            SetDragging();
            SendMessage("SetSortingOrderToIdle", SendMessageOptions.DontRequireReceiver);
        }

        //find input camera
        UICamera[] uicams = FindObjectsOfType<UICamera>();
        // Uses the first UICamera whose object shares this item's layer; if there is none,
        // uiCamera stays null.
        foreach (var _uicam in uicams)
        {
            if(_uicam.gameObject.layer == this.gameObject.layer)
            {
                uiCamera = _uicam.GetComponent<Camera>();
                break;
            }
        }

        // An object tagged dragdropPlaneTag must exist when Start runs.
        dragdropPlane = GameObject.FindWithTag(dragdropPlaneTag).transform;
    }

    /// <summary>
    /// Requires lastDragDropTouch to be non-null, because its fields are written below. cloneOnDrag
    /// is cleared so the adopted item drags itself instead of cloning again.
    /// </summary>
    public void SetDragging()
    {
        cloneOnDrag = false;

        mTouch = lastDragDropTouch;
        transform.position = lastDragDropPosition;
        // The item has already been picked up, so it's pressed
        mPressed = true;
        mDragging = true;

        // Set the touch as well
        mTouch.pressed = gameObject;
        mTouch.dragged = gameObject;
        mTouch.last = gameObject;

        // Set up the current touch to take this item directly
        if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;

        lastDragDropTouch = null;
        lastDragDropPosition = Vector3.zero;
        OnDragDropStart();
        transform.localRotation = Quaternion.identity;
    }
	public override void StartDragging () {
        if(!interactable)
        {
            return;
        }
        if (!mDragging)
        {
            if (cloneOnDrag)
            {
                mPressed = false;
                // In clone mode this item gives up its touch and does not drag itself.
                lastDragDropTouch = mTouch;
                lastDragDropPosition = transform.position;


                mTouch = null;
                SendMessage("DragDropStart", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                mDragging = true;
                OnDragDropStart();
                SendMessage("DragDropStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void SetRestrictionToNone()
    {
        restriction = Restriction.None;
    }
    protected override void OnDragDropRelease(GameObject surface)
	{ 
        if (surface != null)
        {
            this.surface = surface;
            SendMessage("DragDropRelease", surface, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("DragDropReleaseOnUnknownSurface", null, SendMessageOptions.DontRequireReceiver);
        }
        // A null surface keeps the last stored surface. The base class then gets the previous drop
        // target, or null if none was ever stored.
        base.OnDragDropRelease(this.surface);
    }

	protected override void OnPress(bool isPressed)
	{ 
        SendMessage("Pressed", isPressed, SendMessageOptions.DontRequireReceiver);
        base.OnPress(isPressed);
	}

	protected override void OnDragDropMove(Vector2 delta)
	{ 
        UICamera.MouseOrTouch touch = UICamera.currentTouch;

        Ray ray = uiCamera.ScreenPointToRay(touch.pos);
        Plane plane = new Plane(dragdropPlane.up, dragdropPlane.position);
        float distance = 0;
        // Raycast fails when the pointer ray runs parallel to the plane or the plane lies behind
        // the camera; the item then stays where it is.
        if (plane.Raycast(ray, out distance))
        {
            Vector3 hit = ray.GetPoint(distance);
            //*********translate the point to the drop panel cooridate
            mTrans.position = hit;
        }
    }

    /// <summary>
    /// Rotates counter-clockwise in 2D: (1, 0) rotated by 90 degrees gives about (0, 1).
    /// </summary>
    private Vector2 Rotate(Vector2 v, float degrees)
    {
        float sinAngle = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cosAngle = Mathf.Cos(degrees * Mathf.Deg2Rad);

        float tx = v.x;
        float ty = v.y;
        v.x = (cosAngle * tx) - (sinAngle * ty);
        v.y = (sinAngle * tx) + (cosAngle * ty);
        return v;
    }
}

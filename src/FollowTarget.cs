/*
 * Moves and aims a camera-like transform at a target from a fixed offset, with a pan that the
 * player drags with one finger. LateUpdate first turns the touch drag into the pan vector. Then,
 * if following is set, it calls FollowOnce, which places this transform at the look-at point plus
 * offset and turns it toward that point. In lerp mode, the look-at point, the pan and the offset
 * ease toward their goals each frame. A stored preference, reloaded through a settings event, sets
 * the drag direction.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public Transform target;

    public bool following = false;

    public bool dragEnabled = false;

    public bool yz;

    public bool lerp = false;

    /// <summary>
    /// Latches true once the look-at point lags more than lerpLookAtUpLimit behind its goal, and
    /// clears only when it is back within lerpLookAtLowLimit, so between the two limits the point
    /// keeps easing instead of snapping.
    /// </summary>
    private bool needToLerp = false;

    [SerializeField]
    private Vector3 _offset = new Vector3(0, 7.5f, 0);

    public Vector3 offset { get { return _offset; } set { _offset = value; } }

    public float mouseFactor = 6;

    public float touchFactor = 0.1f;

    public Vector2 boundX = new Vector2(-100, 100);
    public Vector2 boundY = new Vector2(-100, 100);

    /// <summary>
    /// Accumulated drag scaled by touchFactor and clamped per axis by boundX and boundY; LateUpdate
    /// maps it onto pan each frame.
    /// </summary>
    public Vector2 touchVector = new Vector2(0, 0);

    public Vector3 pan = Vector3.zero;

    public Vector3 extraPan = Vector3.zero;

    public float lerpMultiplier = 5;

    public bool followTargetOnStart = true;

    // Inverted Value (1: inverted, -1:Normal)
    public int invertedDrag = 1;

    //Minimun distance for break the lerping of current position
    public float lerpLookAtUpLimit = 20;
    //Distance below which lerping to target look at position stops
    public float lerpLookAtLowLimit = 1;

    public Vector3 currentLookAt = Vector3.zero;

    public Vector3 targetOffset = Vector3.zero;

    public Vector3 initialLookAtOffset = Vector3.one;

    public void Start()
    {
        if (target != null && followTargetOnStart)
        {
            currentLookAt = target.position + pan;
        }
        // Starts targetOffset equal to offset so the lerp branch leaves offset unchanged until
        // SetOffsetLerpTo or SetOffsetImmediate gives it a new goal.
        targetOffset = offset;
        ViewModel.PanelBattleSettingVM.invertedDragToScrollHandler += OnInvertedDragChanged;
        // Loads the stored preference once at start; the handler ignores its bool argument and
        // always rereads the preference.
        OnInvertedDragChanged(true);
    }

    private void OnInvertedDragChanged(bool status)
    {
        // A stored 1 keeps the sign positive, so LateUpdate subtracts the finger delta and the
        // view moves against the drag; any other value, including a missing key, flips it.
        if (PlayerPrefs.GetInt("inverted drag to scroll", 0) == 1)
        {
            invertedDrag = 1;
        }
        else
        {
            invertedDrag = -1;
        }
    }

    private void OnDestroy()
    {
        // Detaches the handler so the settings event stops calling this component after it is
        // destroyed.
        ViewModel.PanelBattleSettingVM.invertedDragToScrollHandler -= OnInvertedDragChanged;
    }

    public void FollowOnce()
    {
        if (target != null)
        {
            if (lerp)
            {
                // Save the inicial lookat view offset
                initialLookAtOffset = Vector3.Lerp(initialLookAtOffset, pan, Time.smoothDeltaTime * lerpMultiplier);
                // Break the lerping if the distance is too long (teleport case)

                needToLerp = needToLerp || Vector3.Distance(currentLookAt, target.position + initialLookAtOffset) > lerpLookAtUpLimit;
                if (needToLerp)
                {
                    currentLookAt = Vector3.Lerp(currentLookAt, target.position + initialLookAtOffset, Time.smoothDeltaTime * lerpMultiplier);

                    if (Vector3.Distance(currentLookAt, target.position + initialLookAtOffset) < lerpLookAtLowLimit)
                    {
                        needToLerp = false;
                    }
                }
                else
                {
                    currentLookAt = target.position + initialLookAtOffset;
                }

                // Eases offset toward targetOffset; with smoothDeltaTime 0.02 and lerpMultiplier
                // 5, each frame closes 10% of the remaining gap.
                offset = Vector3.Lerp(offset, targetOffset, Time.smoothDeltaTime * lerpMultiplier);

                transform.position = currentLookAt + offset;
                transform.LookAt(currentLookAt);
                // Added after LookAt, so extraPan shifts the position without changing the view
                // direction.
                transform.position += extraPan;

            }
            else
            {
                // Snaps straight to the target; targetOffset is not read here, so SetOffsetLerpTo
                // has an effect only while lerp is on.
                transform.position = target.position + offset + pan;
                transform.LookAt(target.position + pan);
                transform.position += extraPan;
            }
        }
    }

    public void SetOffsetImmediate(Vector3 _offset)
    {
        targetOffset = _offset;
        offset = _offset;
    }
    public void SetOffsetLerpTo(Vector3 _offset)
    {
        targetOffset = _offset;
    }

    void LateUpdate()
    {
        if (dragEnabled)
        {
            if (Input.touchCount == 1)
            {
                var t = Input.GetTouch(0);

                touchVector -= t.deltaPosition * touchFactor * invertedDrag;
            }

            // Clamps every frame while dragging is enabled, even with no touch, so bounds changed
            // in the inspector apply at once.
            touchVector = new Vector2(Mathf.Clamp(touchVector.x, boundX.x, boundX.y), Mathf.Clamp(touchVector.y, boundY.x, boundY.y));
        }


        if (yz)
        {
            // With yz, horizontal drag moves along z and vertical drag along y; otherwise the drag
            // pans on the x/z plane.
            pan = new Vector3(0, touchVector.y, touchVector.x);
        }
        else
        {
            pan = new Vector3(touchVector.x, 0, touchVector.y);
        }

        if (following)
        {

            // Runs after pan is rebuilt, so the current frame's drag shows up the same frame.
            FollowOnce();
        }

    }
}

/*
 * Turns pan gestures from a TouchKit recognizer into a target position for swipeRoot, clamped to
 * boundary on x and y, and eases swipeRoot toward that target every frame. A target comes from a
 * drag, from SetDesiredPosition, or from a focus transform that Update keeps re-reading; a drag or
 * SetDesiredPosition clears the focus. Each new target is reported through onPositionChanged, but
 * while a focus is followed Update reports only after the target drifts far enough from the last
 * reported point. Enabling and disabling the component registers and unregisters the recognizer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Pan : MonoBehaviour
{
	[SerializeField] Transform swipeRoot;

	[SerializeField] Rect boundary;

    /// <summary>
    /// Static, so subscribers hear from every Pan instance and must unsubscribe themselves; it
    /// carries the new clamped target.
    /// </summary>
    public static event Action<Vector3> onPositionChanged;

    TKPanRecognizer recognizer;

	[SerializeField]
	Transform desiredFocus;

	/// <summary>
	/// Tracks whether the recognizer is registered with TouchKit, so SetActive adds or removes it
	/// only when the state changes.
	/// </summary>
	bool panEnabled = false;

	[SerializeField]
    float pinScale = 1.0f;

	[SerializeField]
    float lerpFactor = 5.0f;

    [SerializeField]
    Vector3 desiredPosition = Vector3.zero;

    [SerializeField]
    float lengthToTriggerPositionChangedEvent = 200;

    /// <summary>
    /// Last target reported while following a focus; only SetDesiredPosition and Update write it,
    /// drags do not.
    /// </summary>
    Vector3 lastUpdatePos = Vector3.zero;

	void Awake() {

		recognizer = new TKPanRecognizer(0.5f);
		recognizer.gestureRecognizedEvent += r => {

			// The delta is added to the current target, not the live position, so fast drags
			// accumulate while swipeRoot is still easing. With pinScale 2, delta (10, 0), target x
			// 95 and xMax 100, x becomes min(115, 100) = 100.
			Vector2 delta = recognizer.deltaTranslation * pinScale;

			// Dragging cancels any focus, otherwise Update would overwrite the dragged target on
			// the next frame.
			desiredFocus = null;

			desiredPosition = new Vector3(
				Mathf.Clamp(delta.x + desiredPosition.x, boundary.xMin, boundary.xMax),
				Mathf.Clamp(delta.y + desiredPosition.y, boundary.yMin, boundary.yMax),
				desiredPosition.z);

            if (onPositionChanged != null) {
                onPositionChanged(desiredPosition);
            }

		};

		// Snaps swipeRoot to the serialized starting target so it does not ease in from wherever
		// it sits in the scene.
		swipeRoot.localPosition = desiredPosition;
	}
	void OnEnable() {
		SetActive(true);
	}
	void OnDisable() {
		SetActive(false);
	}

	/// <summary>
	/// Calling with the state already held does nothing, so the recognizer is never added twice.
	/// </summary>
	public void SetActive(bool status) {
        if (!panEnabled && status) {
			panEnabled = status;
			TouchKit.addGestureRecognizer(recognizer);
        } else if(panEnabled && !status)
        {
			panEnabled = status;
			TouchKit.removeGestureRecognizer(recognizer);
		}
	}	

	public void SetDesiredPosition(Vector3 pos) {
		desiredFocus = null;

		// Unlike a drag, the input is scaled as an absolute position rather than added to the
		// current target; z is taken from pos unclamped.
		float xPosition = Mathf.Clamp(pos.x * pinScale, boundary.xMin, boundary.xMax);
		float yPosition = Mathf.Clamp(pos.y * pinScale, boundary.yMin, boundary.yMax);

		desiredPosition = new Vector3(
			xPosition,
			yPosition,
			pos.z);

        lastUpdatePos = desiredPosition;

        if (onPositionChanged != null) {
            onPositionChanged(desiredPosition);
        }
	}
	public void SetDesiredFocus(Transform focus) {
		desiredFocus = focus;
		if (desiredFocus != null) {
			// The focus position is negated and scaled, and z is forced to 0; passing null only
			// clears the focus.
			float xPosition = Mathf.Clamp(-desiredFocus.localPosition.x * pinScale, boundary.xMin, boundary.xMax);
			float yPosition = Mathf.Clamp(-desiredFocus.localPosition.y * pinScale, boundary.yMin, boundary.yMax);

			desiredPosition = new Vector3(
				xPosition,
				yPosition,
				0);

            if (onPositionChanged != null) {
                onPositionChanged(desiredPosition);
            }
		}
	}

    void Update() {

		if (desiredFocus != null) {

			float xPosition = Mathf.Clamp(-desiredFocus.localPosition.x * pinScale, boundary.xMin, boundary.xMax);
			float yPosition = Mathf.Clamp(-desiredFocus.localPosition.y * pinScale, boundary.yMin, boundary.yMax);

			desiredPosition = new Vector3(
				xPosition,
				yPosition,
				0);

            // With the default 200, the target must drift more than 200 units from the last
            // reported one before listeners hear of it.
            if (Vector3.Distance(lastUpdatePos, desiredPosition) > lengthToTriggerPositionChangedEvent) {
                lastUpdatePos = desiredPosition;

				if (onPositionChanged != null) {
					onPositionChanged(desiredPosition);
				}

            }
		}
        
		// Each frame closes the fraction deltaTime * lerpFactor of the gap, about 8% per frame at
		// 60 fps with lerpFactor 5; Lerp clamps the fraction to 1, so a long frame snaps onto the
		// target.
		swipeRoot.localPosition =

			Vector3.Lerp(swipeRoot.localPosition, desiredPosition, Time.deltaTime * lerpFactor);

	}

    public void SetBoundary(Rect newBoundary)
    {
        // Only later clamps use the new bounds; the current target is not re-clamped.
        boundary = newBoundary;
    }

}

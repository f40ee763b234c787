using UnityEngine;

namespace UnityStandardAssets.Utility {
public class SmoothFollow : MonoBehaviour {

	[SerializeField]
    private Transform target;
	// The speed when interpolating the camera rotation
	[SerializeField]
    float rotationDamping;
	// The speed when intepolating the camera position
	[SerializeField]
    float heightDamping;
	// The distance in the x-z plane to the _target
	[SerializeField]
    float distance = 10.0f;
	// The height we want the camera to be above the _target
	[SerializeField]
    float height = 5.0f;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Keeps the camera height above and distance behind the target, easing only yaw and height.
	/// </summary>
	void LateUpdate () {
		// Early out if we don't have a _target

		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// _distance meters behind the _target
		transform.position = target.position;
		// Because the offset comes from the damped yaw, the camera drifts behind the target
		// instead of snapping.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the _target
		transform.LookAt (target);
	}
}
}

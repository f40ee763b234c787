/*
 * Each Update turns toward target and moves forward, speeding up toward maxSpeed while engineOn
 * and slowing to a stop otherwise; with no target it only accelerates straight ahead. Rotation and
 * direction are read from self, but the result is written to this object's transform.
 */
using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

	public Transform target;
	public float dist;
	public Transform self;
	public float minDistance = 200;
	public float angularSpeed = 100;
	public float acceleration = 10;
	public float deceleration = 100;
	public float maxSpeed = 100;
	public float speed = 1;
	public float rotationSpeed = 1;
	public bool engineOn = true;

	public void Follow()
	{
		if (target != null) {
			Quaternion quat = Quaternion.LookRotation ((target.position - self.position).normalized);
			float angle = Quaternion.Angle (self.rotation, quat);

			// Dividing by the remaining angle, at least 1 degree, makes the turn about
			// rotationSpeed degrees per second whatever the gap.
			transform.rotation = Quaternion.Slerp (self.rotation, quat, Time.deltaTime * rotationSpeed / Mathf.Max(angle, 1));

            if(engineOn)
            {
				// accelerate
				speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime * acceleration);
				transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }
            else // engine off
            {
                // decelerate
                speed = Mathf.Lerp(speed, 0f, Time.deltaTime * deceleration);
                // Below 0.01 the object stops translating, though speed keeps shrinking toward 0.
                if(speed > 0.01f)
                {
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }
            }

		} else {
			// accelerate
			speed = Mathf.Lerp(speed, maxSpeed, Time.deltaTime * acceleration);
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}
	}

	// Update is called once per frame
	void Update () {
		Follow ();
	}
}

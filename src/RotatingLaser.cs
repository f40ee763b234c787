/*
 * A laser whose beam sweeps around the world up axis, one turn per timeForOneRound seconds, from a
 * base direction taken from the transform's forward while it has a parent. Update advances the
 * angle before handing over to the base Laser update. Raycast casts along the swept direction,
 * first against toCollider and then the physics scene, and places the line, impact and muzzle from
 * the hit point or from the full beam length.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class RotatingLaser : Laser {

	/// <summary>
	/// Total seconds accumulated across Updates; the angle is derived from it each frame.
	/// </summary>
	float deltaTime;
	float angleInDegree;	
	[SerializeField]
	float timeForOneRound = 2.5f;

    /// <summary>
    /// Base direction that the angle rotates about world up; stays Vector3.forward while the
    /// transform has no parent.
    /// </summary>
    Vector3 forwardOri = Vector3.forward;

	protected override void Raycast ()
	{
		hitPoint = new RaycastHit();

        Vector3 direction = Quaternion.AngleAxis(angleInDegree, Vector3.up) * forwardOri;

        Ray ray = new Ray(fromPos != null ? fromPos.position : transform.position, direction);

        // With the source collider disabled the beam is ended by message and nothing is drawn this
        // frame.
        if (fromCollider != null && !fromCollider.enabled)
        {
            SendMessage("EndNow", SendMessageOptions.DontRequireReceiver);
            return;
        }

        bool hit = false;

        // toCollider is tried first; only if it misses does the cast fall through to the physics
        // scene filtered by layerMask.
        if (toCollider!=null && toCollider.Raycast (ray, out hitPoint, MaxBeamLength)
            || Physics.Raycast(ray, out hitPoint, MaxBeamLength, layerMask))
        {
			// A hit on the emitter's own collider or any of its children does not count, so the
			// beam falls into the miss branch.
			if (hitPoint.collider != fromCollider && (fromCollider == null || !hitPoint.transform.IsChildOf(fromCollider.transform))) {

                // Length is measured from the ray's origin, where the line starts.
                beamLength = Vector3.Distance(ray.origin, hitPoint.point);
                lineRenderer.SetPosition(0, fromPos != null ? fromPos.position : transform.position);
				lineRenderer.SetPosition(1, hitPoint.point);

                if (applyForce > 0)
                {
					ApplyForce(applyForce);
                }

				if (rayImpact) {
					// Pulled back half a unit along transform.forward, not along the swept
					// direction.
					rayImpact.position = hitPoint.point - transform.forward * 0.5f;
				}

                hit = true;
            }
	}

        if (!hit)
        {
            // On a miss the beam runs the full MaxBeamLength along the swept direction.
            if (fromPos != null)
            {
                beamLength = MaxBeamLength;
				lineRenderer.SetPosition(0, fromPos.position);
				lineRenderer.SetPosition(1, fromPos.position + direction * beamLength);

                if (rayImpact)
                {
                    rayImpact.position = fromPos.position + direction * beamLength;
                }
            }
            else {
				beamLength = MaxBeamLength;
                // Only the second point is written, at (0, 0, beamLength), and the first is left
                // as it was.
                lineRenderer.SetPosition(1, new Vector3(0, 0, beamLength));

                if (rayImpact)
                {
                    rayImpact.position = transform.position + transform.forward * beamLength;
                }
            }
        }

        if (particleFollowLength) {
			var shape = particleFollowLength.shape;
			shape.length = beamLength;
        }

		if (rayMuzzle) {
			// Without fromPos the muzzle sits 0.1 ahead along transform.forward; in both cases it
			// faces the swept direction.
			rayMuzzle.position = fromPos!=null ? fromPos.position : transform.position + transform.forward*0.1f;
            rayMuzzle.forward = direction;
        }
	}

    protected override void OnEnable()
    {
        base.OnEnable();
		angleInDegree = 0;
    }

    protected override void Update()
    {
        if (transform.parent != null)
        {
            forwardOri = transform.forward;
        }

        deltaTime += Time.deltaTime;

        // After 3 s with timeForOneRound 2.5 the angle is 432, and the check below brings it to
        // 72.
        angleInDegree = deltaTime / timeForOneRound * 360;

        if (angleInDegree > 360)
        {
            angleInDegree -= 360;
        }

        base.Update();
    }

}

/*
 * Flies a ship either in lockstep with a leader or in loops around an enemy. Start creates an
 * empty dummy object, aims it at the enemy, and takes its up vector as the axis the ship turns
 * about while orbiting; SetEnemy re-aims it. Each Update copies the leader's rotation and
 * displacement, or circles the enemy while switching the orbit radius between closestDistance and
 * farDistance, or flies straight ahead when there is no enemy.
 */
using UnityEngine;

public class ShipMove : MonoBehaviour {

	[SerializeField]
	Transform _enemy = null;

    public Transform leader = null;

	/// <summary>
	/// Snapshots from the previous frame; MoveWithLeader uses the position to measure how far the
	/// leader moved.
	/// </summary>
	public Vector3 leaderForward;
	public Vector3 leaderPosition;

    public bool moveWithLeader = false;

	private Vector3 _up;
	private GameObject _dummy;

	// control
	public float _movingSpeed = 2;
	public float _accelerationSpeed = 10;
	public float _turningAcceleration = 30;
	public float battleDistance = 100;
	/// <summary>
	/// Orbit radius wanted around the enemy; Start sets it to closestDistance and Update flips it
	/// between the two limits.
	/// </summary>
	private float targetDistance = 80;
	public float closestDistance = 5;
	public float farDistance = 100;

	public float speedChangeFactor = 5;

	// calculate
	public float _currentSpeed = 2;
	
	void Start ()
	{

		_dummy = new GameObject();

		Helpers.SetParent(_dummy.transform, this.transform, true, true, true, false);

		// Without an enemy the dummy is not aimed and _up is read from it as it stands.
		if (_enemy != null) {
			_dummy.transform.LookAt(_enemy.position, Vector3.up);
		}

		_up = _dummy.transform.up;
		targetDistance = closestDistance;

		// Seeds the snapshots so the first MoveWithLeader step is not measured from the origin.
		if (leader != null) {
			leaderForward = leader.forward;
			leaderPosition = leader.position;
		}
	}

    public void SetEnemy(Transform e)
    {
        _enemy = e;
        if (_enemy != null && _dummy != null)
        {
            _dummy.transform.LookAt(_enemy.position, Vector3.up);
        }

        if (_dummy != null)
        {
            _up = _dummy.transform.up;
        }
    }

    void Update()
    {
        if (moveWithLeader)
        {
            MoveWithLeader();
        }
        else
        {
            if (_enemy != null)
            {
                float distance = Vector3.Distance(transform.position, _enemy.position);

                MoveAround(_enemy.position);

                // With the defaults 5 and 100, closer than 10 sets the radius to 100, farther than
                // 50 sets it back to 5, and in between the current radius is kept.
                if (distance < closestDistance * 2)
                {
                    targetDistance = farDistance;
                }
                else if (distance > farDistance / 2)
                {
                    targetDistance = closestDistance;
                }
            }
            else
            {
                transform.Translate(Vector3.forward * Time.smoothDeltaTime * _movingSpeed);
            }

        }
    }

    void MoveWithLeader()
    {
        // Only the distance the leader moved is used, applied along its new forward, so sideways
        // or backward leader motion still moves this ship forward; leader must be set whenever
        // moveWithLeader is true.
        float moveDistance = Vector3.Distance(leaderPosition, leader.position);
        transform.rotation = leader.rotation;
        leaderForward = leader.forward;
        transform.Translate(leaderForward * moveDistance, Space.World);
        leaderPosition = leader.position;
    }

	void MoveAround(Vector3 _position)
	{
		float distance = Vector3.Distance(transform.position, _position);
		
		// Eases toward _accelerationSpeed while farther than battleDistance and toward
		// _movingSpeed inside it, at a rate set by speedChangeFactor.
		_currentSpeed = Mathf.Lerp(_currentSpeed, (distance > battleDistance)?_accelerationSpeed : _movingSpeed, Time.smoothDeltaTime * speedChangeFactor);

		Vector3 newDir;
		float turnAngle;
		// The heading is turned off the line to the target by asin(r/d); e.g. r 80, d 160 gives
		// 30°. If r is more than d, the ratio is clamped to 1, giving 90°.
		turnAngle = Mathf.Asin(Mathf.Clamp(targetDistance/distance, -1f, 1f)) * Mathf.Rad2Deg;
		Vector3 forward_AA = _position - transform.position;
		// Rotating the line to the target by that angle about _up aims the ship along a tangent to
		// a circle of radius targetDistance around it.
		newDir = (Quaternion.AngleAxis(turnAngle, _up) * forward_AA).normalized;
		
		
		turnAngle = Vector3.Angle(transform.forward, newDir);
		if (turnAngle > 0) {
			// Limits turning to about _turningAcceleration degrees per second: 30 at 0.02 s
			// against a 60 degree gap gives a lerp fraction of 0.01.
			newDir = Vector3.Lerp(transform.forward, newDir, Mathf.Clamp(_turningAcceleration * Time.smoothDeltaTime / turnAngle, 0, 1)).normalized;
		}

		transform.LookAt(transform.position + newDir);

		// Moves in world space along newDir, the same direction the ship was just turned to face.
		transform.Translate(newDir * Time.smoothDeltaTime * _currentSpeed, Space.World);
	}

}

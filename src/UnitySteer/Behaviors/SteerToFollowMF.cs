using UnityEngine;

namespace UnitySteer.Behaviors
{
 /// <summary>
 /// This mf custom behavior predicts the distances and velocity
 /// When the distance is big and the velocity difference is big then it automatically speed up.(not now)
 /// It should consider that when the vehicle is following, it may need to turn. (not now)
 /// 
 /// </summary>
 [AddComponentMenu("UnitySteer/Steer/... to Follow CALRIRO")]
 public class SteerToFollowMF : Steering
 {
  [SerializeField]
  Transform _target;
  [SerializeField]
  Vector3 _distance;
  [SerializeField]
  bool _considerVelocity = true;
  [SerializeField]
  float _rotationSpeed = 0.5f;
  [SerializeField]
  float _maxSpeed = 1f;
  public Vector3 calculatedForce = Vector3.zero;

  public float MaxSpeed
  {
   get { return _maxSpeed; }
   set { _maxSpeed = value; }
  }
  /// <summary>
  /// The Target to follow. (An existing Transform, no object is created in the scene t.)
  /// And the point to follow can be different from the targeting transform.
  /// Implemented as part of CALRIRO.
  /// </summary>

  public Transform Target
  {
   get { return _target; }
   // Unlike Quarry in the pursuit behaviour, this resets ReportedArrival even when the same target
   // is assigned.
   set { _target = value; ReportedArrival = false; }
  }
  public bool ConsiderVelocity
  {
   get { return _considerVelocity; }
   set { _considerVelocity = value; }
  }
  protected override Vector3 CalculateForce()
  {
   // _distance is an offset in the target's local space, so it turns and scales with the target.
   // _considerVelocity is passed as GetSeekVector's slow-down flag.
   calculatedForce = Target == null ? Vector3.zero : Vehicle.GetSeekVector(Target.TransformPoint(_distance), _considerVelocity);
   return calculatedForce;
  }

  public void SetDistance(Vector3 _dist)
  {
   _distance = _dist;
  }

  protected override void Start()
  {
   base.Start();
  }
  private void FixedUpdate()
  {
   // The transform is moved directly only while the seek force is zero.
   if (calculatedForce == Vector3.zero)
   {
    if (Target != null)
    {
     float disAngle = Quaternion.Angle(transform.rotation, Target.rotation);
     if (disAngle > 1)
     {
      // Dividing by the angle gives a steady turn of about _rotationSpeed degrees per second
      // instead of a fixed fraction. Slerp clamps t to 1 near the end.
      transform.rotation = Quaternion.Slerp(transform.rotation, Target.rotation, Time.deltaTime * _rotationSpeed / disAngle);
     }
     float distance = Vector3.Distance(transform.position, Target.TransformPoint(_distance));
     if (distance > 0.1f)
     {
      // Same idea for position: about _maxSpeed units per second. It stops within 0.1 of the
      // offset point.
      transform.position = Vector3.Lerp(transform.position, Target.TransformPoint(_distance), Time.deltaTime * _maxSpeed / distance);
     }

    }
   }
  }
 }
}

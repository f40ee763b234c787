using UnityEngine;

namespace UnitySteer.Behaviors
{
	[AddComponentMenu("UnitySteer/Steer/... for PursuitMF")]
	public class SteerForPursuitMF : Steering
	{
		/// <summary>
		/// This mf custom behavior predicts the future position of the pursued object
		/// and steer towards it considering 
		/// 1. The angle to that position. The closer the angle, the faster the pursuer. (calculating quarryCosForwardness)
		/// 2. The angle betweenes the velocity of the pursuer and the vector towards the future position of the quarry. (calculatedVelCosForwardness)
		/// </summary>
	 [SerializeField]
	 private float _acceptableDistance = 0;
	 [SerializeField]
	 private float _rotationSpeed = 0.5f;
	 [SerializeField]
	 Vector3 calculatedForce;
	 [SerializeField]
	 float _maxPredictionTime = 5;
	 [SerializeField]
	 bool _slowDownOnApproach;
	 [SerializeField]
	 DetectableObject _quarry;
	 public float maxSpeed;
	 public float maxForce;
	 [SerializeField]
	 float _forwardnessToFullSpeed = 0.9f;
	 Vector3 _targetNearestPos;
	 [SerializeField]
	 Collider _quarryCollider;

	 public float rotationSpeed
	 {
	  set { _rotationSpeed = value; }
	 }
	 public Vector3 targetNearestPos
	 {
	  get { return _targetNearestPos; }
	 }

	 public float AcceptableDistance
	 {
	  get { return _acceptableDistance; }
	  set { _acceptableDistance = value; }
	 }
	 public float MaxPredictionTime
	 {
	  get { return _maxPredictionTime; }
	  set { _maxPredictionTime = value; }
	 }
	 /// <summary>
	 /// Gets or sets the quarry to be pursued.
	 /// Setting this member will reset the <see cref="Steering.ReportedArrival"/> flag,
	 /// so this will always be false when an arrival has been reported.
	 /// </summary>
	 public DetectableObject Quarry
	 {
	  get { return _quarry; }
	  set
	  {
	   // Assigning the same quarry again leaves ReportedArrival as it is.
	   if (_quarry != value)
	   {
		ReportedArrival = false;
		_quarry = value;
	   }
	  }
	 }

	 public Collider QuarryCollider
	 {
	  get { return _quarryCollider; }
	  set
	  {
	   if (_quarryCollider != value)
	   {
		_quarryCollider = value;
	   }
	  }
	 }
	 protected override void Start()
	 {
	  base.Start();
	 }
	 protected override Vector3 CalculateForce()
	 {
	  //No Quarry, no force.
	  if (_quarry == null)
	  {
	   calculatedForce = Vector3.zero;
	   return calculatedForce;
	  }

	  // Requires _quarryCollider to be set whenever _quarry is. The ray runs from the vehicle
	  // toward the collider's pivot. A hit stores the surface point facing the vehicle; a miss
	  // keeps the previous _targetNearestPos.
	  Ray nearestPos2TargetNearestPos = new Ray(Vehicle.Position, (_quarryCollider.transform.position - Vehicle.Position).normalized);
	  RaycastHit nearestPointInfo;
	  if (_quarryCollider.Raycast(nearestPos2TargetNearestPos, out nearestPointInfo, 50000))
	  {
	   _targetNearestPos = nearestPointInfo.point;
	  }
	  calculatedForce = Vector3.zero;
	  var velocityToTargetNearestPos = _targetNearestPos - Vehicle.Position;
	  float distance = velocityToTargetNearestPos.magnitude;
	  // Inside _acceptableDistance a zero force is returned, which also lets FixedUpdate turn the
	  // pursuer toward the quarry.
	  if (distance < _acceptableDistance)
	  {
	   return calculatedForce;
	  }
	  Vector3 forwardDirection = velocityToTargetNearestPos / distance;
	  // This compares the two headings, pursuer forward against quarry forward, not the direction
	  // to the quarry.
	  float quarryCosForwardness = Vector3.Dot(transform.forward, _quarry.transform.forward);
	  float calculatedVelCosForwardness = Vector3.Dot(transform.forward, forwardDirection);
	  // This is the time to close the gap at the current speed. With a positive distance, a zero
	  // Speed makes it infinite, and the cap below reduces that to _maxPredictionTime.
	  float lookAheadTimeDelt = distance / Vehicle.Speed;
	  // Each cosine is bucketed as -1 below -0.95, 1 above 0.95 and 0 in between.
	  int calculatedVelCosRelationship = OpenSteerUtility.IntervalComparison(calculatedVelCosForwardness, -0.95f, 0.95f);
	  int quarryCosRelationship = OpenSteerUtility.IntervalComparison(quarryCosForwardness, -0.95f, 0.95f);
	  float lookAheadTimeScale = 0;
	  // The outer key is how squarely the pursuer faces the target point; the inner key is whether
	  // pursuer and quarry head the same way. Facing it with both aligned predicts furthest ahead,
	  // at four times.
	  switch (calculatedVelCosRelationship)
	  {//The closer it is, the faster it goes towards the future position
	   case 1:
		switch (quarryCosRelationship)
		{
		 case 1:
		  lookAheadTimeScale = 4;//literal
		  break;
		 case 0:
		  lookAheadTimeScale = 1.8f;//literal
		  break;
		 case -1:
		  lookAheadTimeScale = 0.85f;//literal
		  break;
		}
		break;
	   case 0:
		switch (quarryCosRelationship)
		{
		 case 1:
		  lookAheadTimeScale = 1;//literal
		  break;
		 case 0:
		  lookAheadTimeScale = 0.8f;//literal
		  break;
		 case -1:
		  lookAheadTimeScale = 4;//literal
		  break;
		}
		break;
	   case -1:
		switch (quarryCosRelationship)
		{
		 case 1:
		  lookAheadTimeScale = 0.5f;//literal
		  break;
		 case 0:
		  lookAheadTimeScale = 2;//literal
		  break;
		 case -1:
		  lookAheadTimeScale = 2;//literal
		  break;
		}
		break;
	  }
	  // For example, distance 10 at speed 5 gives 2 s; scaled by 4 that is 8 s, capped to the
	  // default 5 s.
	  float lookAheadTime = lookAheadTimeDelt * lookAheadTimeScale;
	  float lookAheadTimeCapped = lookAheadTime > _maxPredictionTime ? _maxPredictionTime : lookAheadTime;
	  var futurePosition = _quarry.PredictFuturePosition(lookAheadTimeCapped);
	  calculatedForce = Vehicle.GetSeekVector(futurePosition, _slowDownOnApproach);

	  ///调整速度
	  //currently only reduce the forward MaxForce do not yet considers the consideration of the maxTurningAmountPerSecond
	  //the larger the cosine, the smaller the angle, the faster the pursuer should go.
	  if (calculatedVelCosForwardness <= _forwardnessToFullSpeed)
	  {
	   // At or below a cosine of 0.9 (about 26 degrees off), speed and force drop to 10% of
	   // maxSpeed and maxForce. Vehicle.MaxSpeed and MaxForce are overwritten on every call.
	   this.Vehicle.MaxSpeed = maxSpeed * 0.1f;
	   this.Vehicle.MaxForce = maxForce * 0.1f;
	  }
	  else
	  {
	   this.Vehicle.MaxSpeed = maxSpeed;
	   this.Vehicle.MaxForce = maxForce;
	  }

	  Debug.DrawRay(Vehicle.Position, calculatedForce, Color.blue);
	  Debug.DrawLine(Quarry.Position, futurePosition, Color.cyan);
	  Debug.DrawRay(futurePosition, Vector3.up * 4, Color.cyan);
	  return calculatedForce;
	 }

	 private void FixedUpdate()
	 {
	  // A zero force means no quarry or within _acceptableDistance. Each step turns a fraction
	  // fixedDeltaTime * _rotationSpeed of the remaining angle, e.g. 0.02 * 0.5 = 1%.
	  if (calculatedForce == Vector3.zero)
	   if (_quarry != null)
		transform.forward = Vector3.Slerp(transform.forward, (_quarry.transform.position - transform.position).normalized, Time.fixedDeltaTime * _rotationSpeed);
	 }
	}
}

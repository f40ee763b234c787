using UnityEngine;

///<summary>
/// Steers the vehicle toward its forward position
///</summary>	
namespace UnitySteer.Behaviors
{
	/// <summary>
	/// Pushes the vehicle at a constant speed along its own forward or along an override direction.
	/// </summary>
	[AddComponentMenu("UnitySteer/Steer/... for Forward MF")]
	public class SteerForForwardMF: Steering
	{
		bool _overrideForward;
		Vector3 _desiredForward=Vector3.zero;
		
		public float speed = 10;
		
		///<summary>
		/// If set, DesiredForward overrides the vehicle's forward as the desired forward
		///</summary>	
		public Vector3 DesiredForward
		{
			get { return _overrideForward ? _desiredForward : this.Vehicle.Transform.forward; }
			set
			{ 
				_desiredForward = value;
				// Assigning Vector3.zero turns the override off, so zero can never be used as a
				// desired direction.
				_overrideForward=(value!=Vector3.zero);
			}
		}

		protected override Vector3 CalculateForce()
		{
			return (_overrideForward?DesiredForward:this.Vehicle.Transform.forward) * speed;
		}
	}
}

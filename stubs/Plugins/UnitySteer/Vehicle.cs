// Stands in for UnitySteer's core (DetectableObject, Vehicle, Steering, OpenSteerUtility): a vehicle moved each frame by the summed, weighted forces of its steering behaviours.
using UnityEngine;

namespace UnitySteer
{
    /// <summary>An object other vehicles can detect: where it is and where it will be.</summary>
    public class DetectableObject : MonoBehaviour
    {
        public Vector3 Position { get { return transform.position; } }

        public Transform Transform { get { return transform; } }

        /// <summary>Where the object will be after time seconds; a still object stays put.</summary>
        public virtual Vector3 PredictFuturePosition(float time)
        {
            return Position;
        }
    }

    /// <summary>
    /// Moves its object each frame: the forces of its enabled Steering behaviours, each times its
    /// weight, are summed and clamped to MaxForce, give an acceleration (divided by mass), and the
    /// velocity so changed is clamped to MaxSpeed; the object moves by it and faces along it.
    /// </summary>
    public class Vehicle : DetectableObject
    {
        [SerializeField] float maxSpeed = 10f;
        [SerializeField] float maxForce = 10f;
        [SerializeField] float mass = 1f;
        [SerializeField] float arrivalRadius = 0.25f;

        Vector3 velocity = Vector3.zero;

        public float MaxSpeed
        {
            get { return maxSpeed; }
            set { maxSpeed = Mathf.Max(0f, value); }
        }

        public float MaxForce
        {
            get { return maxForce; }
            set { maxForce = Mathf.Max(0f, value); }
        }

        public float Speed { get { return velocity.magnitude; } }

        public override Vector3 PredictFuturePosition(float time)
        {
            return Position + velocity * time;
        }

        /// <summary>
        /// The force that turns this vehicle toward target at full speed: the desired velocity
        /// (toward target, MaxSpeed long; zero once within the arrival radius), less the current
        /// velocity when considerVelocity is set.
        /// </summary>
        public Vector3 GetSeekVector(Vector3 target, bool considerVelocity = false)
        {
            Vector3 offset = target - Position;
            float distance = offset.magnitude;
            if (distance <= arrivalRadius)
            {
                return Vector3.zero;
            }
            Vector3 desired = offset / distance * maxSpeed;
            return considerVelocity ? desired - velocity : desired;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            if (dt <= 0f)
            {
                return;
            }
            Vector3 force = Vector3.zero;
            foreach (var steering in GetComponents<Steering>())
            {
                if (steering.enabled)
                {
                    force += steering.WeighedForce();
                }
            }
            force = Vector3.ClampMagnitude(force, maxForce);
            velocity = Vector3.ClampMagnitude(velocity + force / Mathf.Max(mass, 0.0001f) * dt, maxSpeed);
            if (velocity.sqrMagnitude > 0f)
            {
                transform.position += velocity * dt;
                transform.forward = velocity.normalized;
            }
        }
    }

    /// <summary>A steering behaviour: the force it asks of its vehicle, times its weight.</summary>
    public abstract class Steering : MonoBehaviour
    {
        [SerializeField] float weight = 1f;

        Vehicle vehicle;

        public Vehicle Vehicle
        {
            get
            {
                if (vehicle == null)
                {
                    vehicle = GetComponent<Vehicle>();
                }
                return vehicle;
            }
        }

        /// <summary>Whether arrival at the current target has been reported.</summary>
        public bool ReportedArrival { get; set; }

        protected virtual void Start()
        {
            vehicle = GetComponent<Vehicle>();
        }

        protected abstract Vector3 CalculateForce();

        public Vector3 WeighedForce()
        {
            return CalculateForce() * weight;
        }
    }

    public static class OpenSteerUtility
    {
        /// <summary>-1 when x is below lower, 1 when above upper, else 0.</summary>
        public static int IntervalComparison(float x, float lowerBound, float upperBound)
        {
            if (x < lowerBound) return -1;
            if (x > upperBound) return 1;
            return 0;
        }
    }
}

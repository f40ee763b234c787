// Stands in for UnitySteer's Radar, SteerForNeighborGroup and SteerForSeparation: detection of nearby objects and the separating force from them.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySteer.Behaviors
{
    /// <summary>Each frame lists the detectable objects (other than its own) within DetectionRadius.</summary>
    public class Radar : MonoBehaviour
    {
        [SerializeField] float detectionRadius = 5f;

        readonly List<DetectableObject> detected = new List<DetectableObject>();

        public float DetectionRadius
        {
            get { return detectionRadius; }
            set { detectionRadius = value; }
        }

        public List<DetectableObject> Detected { get { return detected; } }

        void Update()
        {
            detected.Clear();
            var self = GetComponent<DetectableObject>();
            foreach (var other in FindObjectsOfType<DetectableObject>())
            {
                if (other != self && (other.Position - transform.position).magnitude <= detectionRadius)
                {
                    detected.Add(other);
                }
            }
        }
    }

    /// <summary>A behaviour that answers for each neighbour with a force.</summary>
    public abstract class SteerForNeighbors : MonoBehaviour
    {
        public float weight = 1f;

        public abstract Vector3 CalculateNeighborContribution(Vector3 position, DetectableObject other);
    }

    /// <summary>
    /// Pushes away from each neighbour closer than MaxDistance, the push growing as the neighbour
    /// comes closer and doubled inside ComfortDistance.
    /// </summary>
    public class SteerForSeparation : SteerForNeighbors
    {
        [SerializeField] float maxDistance = 10f;
        [SerializeField] float comfortDistance = 1f;

        public float MaxDistance
        {
            get { return maxDistance; }
            set { maxDistance = value; }
        }

        public float ComfortDistance
        {
            get { return comfortDistance; }
            set { comfortDistance = value; }
        }

        public override Vector3 CalculateNeighborContribution(Vector3 position, DetectableObject other)
        {
            Vector3 away = position - other.Position;
            float distance = away.magnitude;
            if (distance >= maxDistance || distance <= 0f)
            {
                return Vector3.zero;
            }
            float strength = (maxDistance - distance) / maxDistance;
            if (distance < comfortDistance)
            {
                strength *= 2f;
            }
            return away / distance * strength;
        }
    }

    /// <summary>
    /// Sums, over the radar's neighbours within MaxRadius, the contributions of the
    /// SteerForNeighbors behaviours on its object, each times its weight.
    /// </summary>
    public class SteerForNeighborGroup : Steering
    {
        [SerializeField] float maxRadius = 10f;

        public float MaxRadius
        {
            get { return maxRadius; }
            set { maxRadius = value; }
        }

        protected override Vector3 CalculateForce()
        {
            var radar = GetComponent<Radar>();
            if (radar == null)
            {
                return Vector3.zero;
            }
            var behaviours = GetComponents<SteerForNeighbors>();
            Vector3 force = Vector3.zero;
            foreach (var other in radar.Detected)
            {
                if (other == null || (other.Position - transform.position).magnitude > maxRadius)
                {
                    continue;
                }
                foreach (var behaviour in behaviours)
                {
                    if (behaviour.enabled)
                    {
                        force += behaviour.CalculateNeighborContribution(transform.position, other) * behaviour.weight;
                    }
                }
            }
            return Vehicle != null ? force * Vehicle.MaxForce : force;
        }
    }
}

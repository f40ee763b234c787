// Stand-in for UnityEngine.Collider, BoxCollider and Rigidbody: settings are kept; a collider
// answers a ray test against its own shape, and there is no physics simulation.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // The ray is tested against this collider's shape only (an enabled collider on an active object).
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Vector3 point, normal;
            float distance;
            if (!LocalRaycast(ray, maxDistance, out point, out normal, out distance)) return false;
            hitInfo = new RaycastHit(point, normal, distance, this);
            return true;
        }

        internal virtual bool LocalRaycast(Ray ray, float maxDistance, out Vector3 point, out Vector3 normal, out float distance)
        {
            point = Vector3.zero;
            normal = Vector3.zero;
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return MeshRenderer.TransformBounds(new Bounds(center, size), transform.localToWorldMatrix); }
        }

        internal override bool LocalRaycast(Ray ray, float maxDistance, out Vector3 point, out Vector3 normal, out float distance)
        {
            point = Vector3.zero;
            normal = Vector3.zero;
            distance = 0f;
            // The world ray is taken into the collider's local space; a point at parameter t along the
            // ray maps to the point at the same t there, so the hit distance stays the world distance.
            Matrix4x4 toLocal = transform.localToWorldMatrix.inverse;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            float tMin = 0f, tMax = maxDistance;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                float enterSign = -1f;
                if (t1 > t2)
                {
                    float t = t1; t1 = t2; t2 = t;
                    enterSign = 1f;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                    sign = enterSign;
                }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axis < 0) return false; // the ray starts inside the box: Unity reports no hit
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = sign;
            distance = tMin;
            point = ray.GetPoint(tMin);
            normal = transform.localToWorldMatrix.inverse.transpose.MultiplyVector(localNormal).normalized;
            return true;
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }

        // With no simulation, only the modes that change velocity at once have an effect.
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Impulse) velocity += mass > 0f ? force / mass : Vector3.zero;
        }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
    }
}

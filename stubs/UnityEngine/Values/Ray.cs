// Stand-in for UnityEngine.Ray, Plane and RaycastHit.
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        /// <summary>
        /// Unity lets both be set, normalising direction on set; here they are fixed at
        /// construction.
        /// </summary>
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Plane
    {
        private readonly Vector3 normal;
        private readonly Vector3 point;

        public Plane(Vector3 normal, Vector3 point)
        {
            this.normal = normal;
            this.point = point;
        }

        // True when the ray meets the plane ahead of its origin; distance is how far along the ray (0 when the ray
        // runs parallel to the plane).
        public bool Raycast(Ray ray, out float distance)
        {
            float towards = Vector3.Dot(ray.direction, normal);
            distance = towards != 0f ? Vector3.Dot(point - ray.origin, normal) / towards : 0f;
            return distance > 0f;
        }
    }

    public struct RaycastHit
    {
        private Vector3 m_Point;
        /// <summary>
        /// Unity exposes normal and distance on a hit; this stub stores them with no getter.
        /// </summary>
        private Vector3 m_Normal;
        private float m_Distance;
        private Collider m_Collider;

        internal RaycastHit(Vector3 point, Vector3 normal, float distance, Collider collider)
        {
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
            m_Collider = collider;
        }

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                if (body != null) return body.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
    }
}

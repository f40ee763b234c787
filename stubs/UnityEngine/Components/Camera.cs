// Stand-in for UnityEngine.Camera: kept settings and a plain orthographic mapping between world, viewport
// and screen space (the same both ways, also for a perspective camera); nothing is rendered.

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
            }
            set
            {
                float w = Screen.width, h = Screen.height;
                rect = new Rect(w > 0 ? value.x / w : 0f, h > 0 ? value.y / h : 0f, w > 0 ? value.width / w : 0f, h > 0 ? value.height / h : 0f);
            }
        }

        private float m_Aspect = -1f;
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { m_Aspect = value; }
        }

        // The enabled camera tagged "MainCamera" on an active object (the first one found).
        public static Camera main
        {
            get
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                if (tagged == null) return null;
                foreach (GameObject go in tagged)
                {
                    if (go == null) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // View space: the camera's position and rotation (not its scale), x right, y up, z forward.
        private Vector3 ToView(Vector3 world)
        {
            Transform t = transform;
            return Quaternion.Inverse(t.rotation) * (world - t.position);
        }

        private Vector3 FromView(Vector3 view)
        {
            Transform t = transform;
            return t.position + t.rotation * view;
        }

        // The mapping is orthographic for every camera (no perspective divide), so world, viewport and screen points
        // convert the same both ways: the view is two world units high (y from -1 to 1) and aspect times that wide.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = ToView(position);
            return new Vector3(v.x / (2f * aspect) + 0.5f, v.y / 2f + 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return FromView(new Vector3((position.x - 0.5f) * 2f * aspect, (position.y - 0.5f) * 2f, position.z));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        // A ray from the camera's plane through the point, along the camera's forward.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}

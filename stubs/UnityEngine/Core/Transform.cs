// Stand-in for UnityEngine.Transform: parent/children hierarchy and position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        protected Transform() { }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                var t = this;
                while ((object)t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            for (var t = p; (object)t != null; t = t.m_Parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't set the parent of '" + name + "': it would be its own ancestor.");
                    return;
                }
            var go = gameObject;
            bool before = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            AttachTo(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if ((object)p == null) m_LocalScale = ws;
                else
                {
                    var ps = p.lossyScale;
                    // Because lossyScale ignores rotation in this stub, the kept world scale can
                    // differ from Unity's when p or its ancestors are rotated and scaled
                    // non-uniformly.
                    m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                }
            }
            Engine.HierarchyActiveChanged(go, before);
        }

        // Moves this transform under p (or to the scene root) without any messages.
        internal void AttachTo(Transform p)
        {
            var oldRoot = root.gameObject;
            if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if ((object)p != null) p.m_Children.Add(this);
            else gameObject.m_DontDestroyOnLoad = oldRoot.m_DontDestroyOnLoad;
        }

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (var c in t.m_Children)
                    if (c.name == part) { found = c; break; }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; (object)t != null; t = t.m_Parent)
                if (ReferenceEquals(t, p)) return true;
            return false;
        }

        // Walks the children by index, so moving a child while walking skips a sibling, as in Unity.
        public IEnumerator GetEnumerator() { return new ChildEnumerator(this); }

        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform m_Outer;
            int m_Index = -1;
            public ChildEnumerator(Transform outer) { m_Outer = outer; }
            public object Current { get { return m_Outer.GetChild(m_Index); } }
            public bool MoveNext() { return ++m_Index < m_Outer.childCount; }
            public void Reset() { m_Index = -1; }
        }

        // This transform and all below it, depth first, parents before children.
        internal List<Transform> Subtree()
        {
            var list = new List<Transform>();
            AddSubtree(list);
            return list;
        }

        void AddSubtree(List<Transform> list)
        {
            list.Add(this);
            foreach (var c in m_Children) c.AddSubtree(list);
        }

        internal Component FindInChildren(Type type, bool includeInactive)
        {
            var go = gameObject;
            if (!includeInactive && !go.m_ActiveSelf) return null;
            if (includeInactive || go.ActiveInHierarchyIgnoringScene)
            {
                var c = go.GetComponent(type);
                if ((object)c != null) return c;
            }
            foreach (var child in m_Children.ToArray())
            {
                var c = child.FindInChildren(type, includeInactive);
                if ((object)c != null) return c;
            }
            return null;
        }

        internal void CollectInChildren<T>(Type type, bool includeInactive, List<T> list)
        {
            var go = gameObject;
            if (!includeInactive && !go.ActiveInHierarchyIgnoringScene) return;
            go.CollectComponents(type, list);
            foreach (var child in m_Children.ToArray()) child.CollectInChildren(type, includeInactive, list);
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = TMath.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return TMath.ToEuler(m_LocalRotation); }
            set { m_LocalRotation = TMath.Euler(value.x, value.y, value.z); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : TMath.Mul(m_Parent.rotation, m_LocalRotation); }
            set
            {
                var q = TMath.Normalize(value);
                m_LocalRotation = (object)m_Parent == null ? q : TMath.Normalize(TMath.Mul(TMath.Inverse(m_Parent.rotation), q));
            }
        }

        public Vector3 eulerAngles
        {
            get { return TMath.ToEuler(rotation); }
            set { rotation = TMath.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get
            {
                // In this stub the scale is a per-axis product of local scales that ignores
                // rotation, whereas Unity derives lossyScale from the world matrix, so under a
                // rotated parent with non-uniform scale the axes can differ from Unity's.
                var s = m_LocalScale;
                for (var t = m_Parent; (object)t != null; t = t.m_Parent)
                    s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                return s;
            }
        }

        public Vector3 forward
        {
            get { return TMath.Rotate(rotation, new Vector3(0f, 0f, 1f)); }
            set { rotation = TMath.LookRotation(value, new Vector3(0f, 1f, 0f)); }
        }

        public Vector3 right
        {
            get { return TMath.Rotate(rotation, new Vector3(1f, 0f, 0f)); }
        }

        public Vector3 up
        {
            get { return TMath.Rotate(rotation, new Vector3(0f, 1f, 0f)); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return (object)m_Parent == null ? m : m_Parent.localToWorldMatrix * m;
            }
        }

        // ---- conversions ----

        public Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; (object)t != null; t = t.m_Parent)
            {
                var s = new Vector3(p.x * t.m_LocalScale.x, p.y * t.m_LocalScale.y, p.z * t.m_LocalScale.z);
                var r = TMath.Rotate(t.m_LocalRotation, s);
                p = new Vector3(r.x + t.m_LocalPosition.x, r.y + t.m_LocalPosition.y, r.z + t.m_LocalPosition.z);
            }
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            var d = new Vector3(p.x - m_LocalPosition.x, p.y - m_LocalPosition.y, p.z - m_LocalPosition.z);
            var r = TMath.Rotate(TMath.Inverse(m_LocalRotation), d);
            return new Vector3(Div(r.x, m_LocalScale.x), Div(r.y, m_LocalScale.y), Div(r.z, m_LocalScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // ---- movement ----

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            var d = relativeTo == Space.World ? translation : TMath.Rotate(rotation, translation);
            var p = position;
            position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z);
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = TMath.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) localRotation = TMath.Mul(m_LocalRotation, q);
            else rotation = TMath.Mul(q, rotation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = TMath.AngleAxis(angle, axis);
            var p = position;
            var d = TMath.Rotate(q, new Vector3(p.x - point.x, p.y - point.y, p.z - point.z));
            position = new Vector3(point.x + d.x, point.y + d.y, point.z + d.z);
            rotation = TMath.Mul(q, rotation);
        }

        public void LookAt(Transform target) { if ((object)target != null) LookAt(target.position, new Vector3(0f, 1f, 0f)); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0f, 1f, 0f)); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var p = position;
            var f = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
            if (f.x == 0f && f.y == 0f && f.z == 0f) return;
            rotation = TMath.LookRotation(f, worldUp);
        }
    }

    // Rotation arithmetic for Transform, done on the fields (Unity's Z, then X, then Y Euler order).
    internal static class TMath
    {
        const float Deg = (float)(180.0 / Math.PI);
        const float Rad = (float)(Math.PI / 180.0);

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Quaternion Normalize(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-8f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // t = 2 * cross(q.xyz, v); v' = v + w * t + cross(q.xyz, t)
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float n = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (n < 1e-8f) return new Quaternion(0f, 0f, 0f, 1f);
            float h = angle * Rad * 0.5f, s = (float)Math.Sin(h) / n;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        internal static Quaternion Euler(float x, float y, float z)
        {
            var qx = AngleAxis(x, new Vector3(1f, 0f, 0f));
            var qy = AngleAxis(y, new Vector3(0f, 1f, 0f));
            var qz = AngleAxis(z, new Vector3(0f, 0f, 1f));
            return Mul(Mul(qy, qx), qz);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            float sinx = 2f * (q.w * q.x - q.y * q.z);
            float x, y, z;
            if (Math.Abs(sinx) >= 0.99999f)
            {
                x = (float)(Math.Sign(sinx) * Math.PI / 2);
                y = (float)Math.Atan2(2f * (q.w * q.y - q.x * q.z), 1f - 2f * (q.y * q.y + q.z * q.z));
                z = 0f;
            }
            else
            {
                x = (float)Math.Asin(sinx);
                y = (float)Math.Atan2(2f * (q.w * q.y + q.x * q.z), 1f - 2f * (q.x * q.x + q.y * q.y));
                z = (float)Math.Atan2(2f * (q.w * q.z + q.x * q.y), 1f - 2f * (q.x * q.x + q.z * q.z));
            }
            return new Vector3(Wrap(x * Deg), Wrap(y * Deg), Wrap(z * Deg));
        }

        static float Wrap(float a)
        {
            a %= 360f;
            if (a < 0f) a += 360f;
            if (a >= 359.9999f) a = 0f;
            return a;
        }

        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = Norm(forward);
            var r = Norm(Cross(up, f));
            if (r.x == 0f && r.y == 0f && r.z == 0f) r = Norm(Cross(new Vector3(1f, 0f, 0f), f));
            if (r.x == 0f && r.y == 0f && r.z == 0f) r = new Vector3(1f, 0f, 0f);
            var u = Cross(f, r);
            // Rotation matrix with columns r, u, f to a quaternion.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            float qx, qy, qz, qw;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                qw = 0.25f * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                qw = (m21 - m12) / s; qx = 0.25f * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25f * s; qz = (m12 + m21) / s;
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25f * s;
            }
            return Normalize(new Quaternion(qx, qy, qz, qw));
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        static Vector3 Norm(Vector3 v)
        {
            float n = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return n < 1e-8f ? new Vector3(0f, 0f, 0f) : new Vector3(v.x / n, v.y / n, v.z / n);
        }
    }
}

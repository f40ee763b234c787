// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SpriteRenderer, LineRenderer, TrailRenderer,
// ParticleSystemRenderer): they keep what the code sets and give it back; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private int m_InstanceOwnerId; // id of the renderer whose own copies m_Materials holds (a copy of a renderer is not it)

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>
        /// Unity works out each renderer's own world bounds, and a line renderer's bounds cover its
        /// points; here the base gives an empty box at the object's position, which LineRenderer,
        /// TrailRenderer and ParticleSystemRenderer keep.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                m_Materials = WithFirst(value);
                m_InstanceOwnerId = 0;
            }
        }

        // The first use of material/materials gives this renderer its own copies of its shared materials.
        public Material material
        {
            get
            {
                MakeInstances();
                return m_Materials[0];
            }
            set
            {
                m_Materials = WithFirst(value);
                m_InstanceOwnerId = GetInstanceID();
            }
        }

        public Material[] materials
        {
            get
            {
                MakeInstances();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
                m_InstanceOwnerId = GetInstanceID();
            }
        }

        private void MakeInstances()
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                m_InstanceOwnerId = GetInstanceID();
                return;
            }
            if (m_InstanceOwnerId == GetInstanceID()) return;
            Material[] copies = new Material[m_Materials.Length];
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material shared = m_Materials[i];
                if (shared == null) continue;
                copies[i] = new Material(shared);
                copies[i].name = shared.name + " (Instance)";
            }
            m_Materials = copies;
            m_InstanceOwnerId = GetInstanceID();
        }

        // The material array is never changed in place (a copied renderer may still share it).
        private Material[] WithFirst(Material value)
        {
            Material[] result = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone();
            result[0] = value;
            return result;
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                if (mesh == null) return base.bounds;
                return TransformBounds(mesh.bounds, transform.localToWorldMatrix);
            }
        }

        internal static Bounds TransformBounds(Bounds local, Matrix4x4 m)
        {
            Vector3 lo = local.min, hi = local.max;
            Bounds result = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z);
                result.Encapsulate(m.MultiplyPoint3x4(corner));
            }
            return result;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                return MeshRenderer.TransformBounds(sprite.bounds, transform.localToWorldMatrix);
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        // A new line has two points, as Unity's default line. The array is replaced, never changed in
        // place, so a copied renderer keeps its own points.
        private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        /// <summary>
        /// Unity logs an error and changes nothing for an index outside positionCount; this stub
        /// ignores a negative index without a message and grows the point array to reach a high
        /// index, keeping the old points.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0) return;
            Vector3[] p = new Vector3[Math.Max(index + 1, m_Positions.Length)];
            Array.Copy(m_Positions, p, m_Positions.Length);
            p[index] = position;
            m_Positions = p;
        }

        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            Vector3[] p = (Vector3[])m_Positions.Clone();
            Array.Copy(positions, p, Math.Min(positions.Length, p.Length));
            m_Positions = p;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        /// <summary>
        /// Unity's Clear removes the trail's points; this stub keeps no points, so the call does
        /// nothing.
        /// </summary>
        public void Clear() { }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }
}

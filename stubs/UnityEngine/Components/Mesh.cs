// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance: vertex data kept in memory; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_UV = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private int[] m_Triangles = new int[0];

        public Mesh() { name = ""; }

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
            bounds = b;
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }

        /// <summary>
        /// mergeSubMeshes is ignored, so all triangles always go into one list, while Unity keeps
        /// one submesh per instance when it is false.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Color> cols = new List<Color>();
            List<int> tris = new List<int>();
            bool allNormals = true, allUV = true, allColors = true;
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                allNormals &= ci.mesh.m_Normals.Length == ci.mesh.m_Vertices.Length;
                allUV &= ci.mesh.m_UV.Length == ci.mesh.m_Vertices.Length;
                allColors &= ci.mesh.m_Colors.Length == ci.mesh.m_Vertices.Length;
            }
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int offset = verts.Count;
                Matrix4x4 matrix = useMatrices ? ci.transform : Matrix4x4.identity;
                foreach (Vector3 v in m.m_Vertices) verts.Add(matrix.MultiplyPoint3x4(v));
                if (allNormals) foreach (Vector3 nv in m.m_Normals) norms.Add(matrix.MultiplyVector(nv).normalized);
                if (allUV) uvs.AddRange(m.m_UV);
                if (allColors) cols.AddRange(m.m_Colors);
                foreach (int i in m.m_Triangles) tris.Add(i + offset);
            }
            m_Vertices = verts.ToArray();
            m_Normals = allNormals ? norms.ToArray() : new Vector3[0];
            m_UV = allUV ? uvs.ToArray() : new Vector2[0];
            m_Colors = allColors ? cols.ToArray() : new Color[0];
            m_Triangles = tris.ToArray();
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private int m_InstanceOwnerId; // id of the filter whose own copy m_Mesh is (a copy of a filter is not it)

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                m_InstanceOwnerId = 0;
            }
        }

        // The first read of mesh gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_InstanceOwnerId = GetInstanceID();
                }
                else if (m_InstanceOwnerId != GetInstanceID())
                {
                    Mesh copy = new Mesh();
                    copy.name = m_Mesh.name + " Instance";
                    copy.CombineMeshes(new[] { new CombineInstance { mesh = m_Mesh, transform = Matrix4x4.identity } }, true, false);
                    m_Mesh = copy;
                    m_InstanceOwnerId = GetInstanceID();
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                m_InstanceOwnerId = GetInstanceID();
            }
        }
    }
}

// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance: vertex data kept in memory; nothing is drawn.
using System;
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

        public int vertexCount { get { return m_Vertices.Length; } }
        public Bounds bounds { get; set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
                RecalculateBounds();
            }
        }
        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }
        public Vector2[] uv
        {
            get { return (Vector2[])m_UV.Clone(); }
            set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }
        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; }
        }
        public Color32[] colors32
        {
            get
            {
                Color32[] c = new Color32[m_Colors.Length];
                for (int i = 0; i < c.Length; i++) c[i] = m_Colors[i];
                return c;
            }
            set
            {
                m_Colors = new Color[value != null ? value.Length : 0];
                for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i];
            }
        }
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; }
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_UV = new Vector2[0];
            m_Colors = new Color[0];
            m_Triangles = new int[0];
            bounds = new Bounds();
        }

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

        // Each vertex normal is the normalized sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
            {
                int a = m_Triangles[t], b = m_Triangles[t + 1], c = m_Triangles[t + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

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
        public int subMeshIndex { get; set; }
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

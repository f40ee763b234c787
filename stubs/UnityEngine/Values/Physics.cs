// Stand-in for UnityEngine.Physics and LayerMask: there is no physics world here, so world casts hit nothing.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    [Serializable]
    public struct LayerMask
    {
        // Layer names of the project: Unity's built-in ones and the user layer the code asks for by name.
        private static readonly string[] LayerNames = BuildNames();

        private static string[] BuildNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "NGUI";
            for (int i = 0; i < names.Length; i++) if (names[i] == null) names[i] = "";
            return names;
        }

        private int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= LayerNames.Length) return "";
            return LayerNames[layer];
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(LayerNames, layerName);
        }
    }
}

/*
 * A 2D counterpart of the path-relative position, with its Tangent stored as a Vector2.
 */
using UnityEngine;


namespace UnitySteer2D
{
    public struct PathRelativePosition
    {
        public float Outside;
        public Vector2 Tangent;
        public int SegmentIndex;
    }
}

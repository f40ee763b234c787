/*
 * Groups Outside, a 3D Tangent vector and a segment index for a position relative to a path.
 */
using UnityEngine;


namespace UnitySteer
{
	public struct PathRelativePosition {
		public float Outside;
		public Vector3 Tangent;
		public int SegmentIndex;
	}
}

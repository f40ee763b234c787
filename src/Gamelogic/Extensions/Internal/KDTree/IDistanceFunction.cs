/*
 * Contract for 2D distance between two points, and from a point to a rectangle given by min and
 * max corners.
 */
using Gamelogic.Extensions.Internal;
using UnityEngine;

namespace Gamelogic.Extensions.Internal.KDTree
{
    public interface IDistanceFunction
    {
        float Distance(Vector2 p1, Vector2 p2);

	    float DistanceToRectangle(Vector2 point, Vector2 min, Vector2 max);
    }
}

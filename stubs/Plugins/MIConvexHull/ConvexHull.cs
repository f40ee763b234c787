// Stands in for MIConvexHull in two dimensions (IVertex, ConvexHull.Create, the hull's Points) and for the 2-D Vertex class the game uses with it, plus the point-in-hull test IsInConvexPolygon.
using System;
using System.Collections.Generic;

namespace MIConvexHull
{
    /// <summary>A point given by its coordinates.</summary>
    public interface IVertex
    {
        double[] Position { get; }
    }

    /// <summary>The hull of a point set: its corner points, counter-clockwise.</summary>
    public class ConvexHull<TVertex> where TVertex : IVertex
    {
        internal ConvexHull(List<TVertex> points)
        {
            Points = points;
        }

        public IEnumerable<TVertex> Points { get; private set; }
    }

    public static class ConvexHull
    {
        /// <summary>
        /// The convex hull of 2-D points (monotone chain): corners counter-clockwise starting from
        /// the lowest x (then lowest y); points on an edge within tolerance are left out.
        /// </summary>
        public static ConvexHull<TVertex> Create<TVertex>(IList<TVertex> data, double tolerance = 1e-10) where TVertex : IVertex
        {
            var sorted = new List<TVertex>(data);
            sorted.Sort((a, b) =>
            {
                int c = a.Position[0].CompareTo(b.Position[0]);
                return c != 0 ? c : a.Position[1].CompareTo(b.Position[1]);
            });
            if (sorted.Count < 3)
            {
                return new ConvexHull<TVertex>(sorted);
            }
            var hull = new List<TVertex>();
            // Lower chain, left to right.
            foreach (var p in sorted)
            {
                while (hull.Count >= 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= tolerance)
                {
                    hull.RemoveAt(hull.Count - 1);
                }
                hull.Add(p);
            }
            // Upper chain, right to left.
            int lowerCount = hull.Count + 1;
            for (int i = sorted.Count - 2; i >= 0; i--)
            {
                var p = sorted[i];
                while (hull.Count >= lowerCount && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= tolerance)
                {
                    hull.RemoveAt(hull.Count - 1);
                }
                hull.Add(p);
            }
            hull.RemoveAt(hull.Count - 1);
            return new ConvexHull<TVertex>(hull);
        }

        /// <summary>
        /// Whether a 2-D point lies inside or on a convex polygon whose corners are given in order
        /// (either turning direction): the point is on the same side of every edge.
        /// </summary>
        public static bool IsInConvexPolygon<TVertex>(TVertex point, IList<TVertex> polygon) where TVertex : IVertex
        {
            if (polygon == null || polygon.Count < 3)
            {
                return false;
            }
            int sign = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                double cross = Cross(polygon[i], polygon[(i + 1) % polygon.Count], point);
                if (cross == 0)
                {
                    continue;
                }
                int s = cross > 0 ? 1 : -1;
                if (sign == 0)
                {
                    sign = s;
                }
                else if (s != sign)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Twice the signed area of o, a, b: positive when o-a-b turns counter-clockwise.</summary>
        static double Cross(IVertex o, IVertex a, IVertex b)
        {
            return (a.Position[0] - o.Position[0]) * (b.Position[1] - o.Position[1])
                 - (a.Position[1] - o.Position[1]) * (b.Position[0] - o.Position[0]);
        }
    }
}

/// <summary>A 2-D point for MIConvexHull.</summary>
public class Vertex : MIConvexHull.IVertex
{
    public Vertex(double x, double y)
    {
        Position = new[] { x, y };
    }

    public double[] Position { get; set; }
}

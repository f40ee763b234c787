// Stands in for Gamelogic Grids2 points: GridPoint2 (integer grid point) and PointyHexPoint (pointy-top hex directions and neighbours in axial coordinates).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids2
{
    /// <summary>An integer point of a 2D grid; on a hex grid, axial coordinates.</summary>
    [Serializable]
    public struct GridPoint2 : IEquatable<GridPoint2>
    {
        readonly int x;
        readonly int y;

        public GridPoint2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int X { get { return x; } }

        public int Y { get { return y; } }

        public GridPoint2 Add(GridPoint2 other)
        {
            return new GridPoint2(x + other.x, y + other.y);
        }

        public GridPoint2 Subtract(GridPoint2 other)
        {
            return new GridPoint2(x - other.x, y - other.y);
        }

        public Vector2 ToVector2()
        {
            return new Vector2(x, y);
        }

        public static GridPoint2 operator +(GridPoint2 a, GridPoint2 b)
        {
            return a.Add(b);
        }

        public static GridPoint2 operator -(GridPoint2 a, GridPoint2 b)
        {
            return a.Subtract(b);
        }

        public static GridPoint2 operator *(GridPoint2 a, int n)
        {
            return new GridPoint2(a.x * n, a.y * n);
        }

        public static bool operator ==(GridPoint2 a, GridPoint2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(GridPoint2 a, GridPoint2 b)
        {
            return !(a == b);
        }

        public bool Equals(GridPoint2 other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is GridPoint2 && this == (GridPoint2)obj;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (x * 397) ^ y;
            }
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    /// <summary>
    /// Directions of a pointy-top hex grid in axial coordinates: East is (1, 0) and NorthEast is
    /// (0, 1); the six neighbours of a point are one step away in each direction.
    /// </summary>
    public static class PointyHexPoint
    {
        public static readonly GridPoint2 East = new GridPoint2(1, 0);
        public static readonly GridPoint2 NorthEast = new GridPoint2(0, 1);
        public static readonly GridPoint2 NorthWest = new GridPoint2(-1, 1);
        public static readonly GridPoint2 West = new GridPoint2(-1, 0);
        public static readonly GridPoint2 SouthWest = new GridPoint2(0, -1);
        public static readonly GridPoint2 SouthEast = new GridPoint2(1, -1);

        static readonly GridPoint2[] OrthogonalDirections = { East, NorthEast, NorthWest, West, SouthWest, SouthEast };

        /// <summary>The six neighbours: East, NorthEast, NorthWest, West, SouthWest, SouthEast, in that order.</summary>
        public static IEnumerable<GridPoint2> GetOrthogonalNeighbors(GridPoint2 point)
        {
            foreach (var direction in OrthogonalDirections)
            {
                yield return point + direction;
            }
        }
    }
}

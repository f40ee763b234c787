// Stands in for Gamelogic Grids2 grids, shapes and maps: IGrid, IExplicitShape, IMap, Map (round maps), GridMap, RoundType, Algorithms, GridEvent, with real coordinate math.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids2
{
    /// <summary>Cells of type TCell at the points of a shape.</summary>
    public interface IGrid<TPoint, TCell>
    {
        TCell this[TPoint point] { get; set; }

        IEnumerable<TPoint> Points { get; }

        bool Contains(TPoint point);

        /// <summary>A new grid on the same points, its cells at their default value.</summary>
        IGrid<TPoint, TNewCell> CloneStructure<TNewCell>();
    }

    /// <summary>A finite set of points, listed in a fixed order.</summary>
    public interface IExplicitShape<TPoint>
    {
        IEnumerable<TPoint> Points { get; }

        bool Contains(TPoint point);

        /// <summary>A grid on the points of this shape.</summary>
        IGrid<TPoint, TCell> ToGrid<TCell>();
    }

    /// <summary>A two-way map: Forward from input to output space, Reverse back.</summary>
    public interface IMap<TInput, TOutput>
    {
        TOutput Forward(TInput input);

        TInput Reverse(TOutput output);
    }

    public enum RoundType
    {
        Point,
        Rect,
        Hex,
        Block,
        HexBlock,
    }

    public class ExplicitShape<TPoint> : IExplicitShape<TPoint>
    {
        readonly List<TPoint> points = new List<TPoint>();
        readonly HashSet<TPoint> set = new HashSet<TPoint>();

        public ExplicitShape(IEnumerable<TPoint> points)
        {
            foreach (var point in points)
            {
                if (set.Add(point))
                {
                    this.points.Add(point);
                }
            }
        }

        public IEnumerable<TPoint> Points { get { return points; } }

        public bool Contains(TPoint point)
        {
            return set.Contains(point);
        }

        public IGrid<TPoint, TCell> ToGrid<TCell>()
        {
            return new Grid<TPoint, TCell>(this);
        }
    }

    public class Grid<TPoint, TCell> : IGrid<TPoint, TCell>
    {
        readonly IExplicitShape<TPoint> shape;
        readonly Dictionary<TPoint, TCell> cells = new Dictionary<TPoint, TCell>();

        public Grid(IExplicitShape<TPoint> shape)
        {
            this.shape = shape;
        }

        /// <summary>The cell at a point; a point outside the shape throws.</summary>
        public TCell this[TPoint point]
        {
            get
            {
                CheckContains(point);
                TCell cell;
                cells.TryGetValue(point, out cell);
                return cell;
            }
            set
            {
                CheckContains(point);
                cells[point] = value;
            }
        }

        public IEnumerable<TPoint> Points { get { return shape.Points; } }

        public bool Contains(TPoint point)
        {
            return shape.Contains(point);
        }

        public IGrid<TPoint, TNewCell> CloneStructure<TNewCell>()
        {
            return new Grid<TPoint, TNewCell>(shape);
        }

        void CheckContains(TPoint point)
        {
            if (!shape.Contains(point))
            {
                throw new IndexOutOfRangeException("Point " + point + " is not in the grid.");
            }
        }
    }

    /// <summary>The round maps between continuous grid space and grid points.</summary>
    public static class Map
    {
        /// <summary>Each coordinate to the nearest integer.</summary>
        public static IMap<Vector3, GridPoint2> PointRound()
        {
            return new RoundMap(v => new GridPoint2(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y)));
        }

        /// <summary>Each coordinate down to an integer: unit square cells with their corner at the point.</summary>
        public static IMap<Vector3, GridPoint2> RectRound()
        {
            return new RoundMap(v => new GridPoint2(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y)));
        }

        /// <summary>Axial hex coordinates to the hex that holds them.</summary>
        public static IMap<Vector3, GridPoint2> HexRound()
        {
            return new RoundMap(v => RoundHex(v.x, v.y));
        }

        /// <summary>Block cells seen from above: x and y down to integers, the layer (z) left out.</summary>
        public static IMap<Vector3, GridPoint2> BlockRound()
        {
            return new RoundMap(v => new GridPoint2(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y)));
        }

        /// <summary>Hex block cells seen from above: x and y to their hex, the layer (z) left out.</summary>
        public static IMap<Vector3, GridPoint2> HexBlockRound()
        {
            return new RoundMap(v => RoundHex(v.x, v.y));
        }

        /// <summary>
        /// Rounds axial (x, y) as cube coordinates (x, y, -x-y): each is rounded and the one that
        /// moved most is set from the other two, so the three still sum to zero.
        /// </summary>
        static GridPoint2 RoundHex(float x, float y)
        {
            float z = -x - y;
            int rx = Mathf.RoundToInt(x);
            int ry = Mathf.RoundToInt(y);
            int rz = Mathf.RoundToInt(z);
            float dx = Mathf.Abs(rx - x);
            float dy = Mathf.Abs(ry - y);
            float dz = Mathf.Abs(rz - z);
            if (dx > dy && dx > dz)
            {
                rx = -ry - rz;
            }
            else if (dy > dz)
            {
                ry = -rx - rz;
            }
            return new GridPoint2(rx, ry);
        }

        class RoundMap : IMap<Vector3, GridPoint2>
        {
            readonly Func<Vector3, GridPoint2> round;

            public RoundMap(Func<Vector3, GridPoint2> round)
            {
                this.round = round;
            }

            public GridPoint2 Forward(Vector3 input)
            {
                return round(input);
            }

            public Vector3 Reverse(GridPoint2 output)
            {
                return new Vector3(output.X, output.Y, 0);
            }
        }
    }

    /// <summary>
    /// A linear map from grid space to world space: a grid point (x, y, z) goes to
    /// origin + x * xAxis + y * yAxis, z kept; Reverse solves the 2x2 system.
    /// </summary>
    public class LinearSpaceMap : IMap<Vector3, Vector3>
    {
        readonly Vector2 xAxis;
        readonly Vector2 yAxis;
        readonly Vector2 origin;

        public LinearSpaceMap(Vector2 xAxis, Vector2 yAxis, Vector2 origin)
        {
            this.xAxis = xAxis;
            this.yAxis = yAxis;
            this.origin = origin;
        }

        public Vector3 Forward(Vector3 input)
        {
            return new Vector3(
                origin.x + input.x * xAxis.x + input.y * yAxis.x,
                origin.y + input.x * xAxis.y + input.y * yAxis.y,
                input.z);
        }

        public Vector3 Reverse(Vector3 output)
        {
            float px = output.x - origin.x;
            float py = output.y - origin.y;
            float det = xAxis.x * yAxis.y - yAxis.x * xAxis.y;
            return new Vector3(
                (px * yAxis.y - py * yAxis.x) / det,
                (py * xAxis.x - px * xAxis.y) / det,
                output.z);
        }
    }

    /// <summary>Joins a space map (grid space to world) and a round map (grid space to grid points).</summary>
    public class GridMap<TPoint>
    {
        readonly IMap<Vector3, Vector3> spaceMap;
        readonly IMap<Vector3, TPoint> roundMap;

        public GridMap(IMap<Vector3, Vector3> spaceMap, IMap<Vector3, TPoint> roundMap)
        {
            this.spaceMap = spaceMap;
            this.roundMap = roundMap;
        }

        public Vector3 GridToWorld(TPoint point)
        {
            return spaceMap.Forward(roundMap.Reverse(point));
        }

        public Vector3 WorldToGrid(Vector3 worldPoint)
        {
            return spaceMap.Reverse(worldPoint);
        }

        public TPoint Round(Vector3 gridPoint)
        {
            return roundMap.Forward(gridPoint);
        }

        public TPoint WorldToGridToDiscrete(Vector3 worldPoint)
        {
            return Round(WorldToGrid(worldPoint));
        }
    }

    public static class Algorithms
    {
        /// <summary>
        /// The points reachable from start by steps to neighbours that are in the grid and
        /// acceptable, whose summed step cost stays within range (cheapest path first); start
        /// included when it is in the grid.
        /// </summary>
        public static IEnumerable<TPoint> GetPointsInRange<TPoint, TCell>(
            IGrid<TPoint, TCell> grid,
            TPoint start,
            Func<TPoint, IEnumerable<TPoint>> getAllNeighbors,
            Func<TPoint, bool> isAcceptable,
            Func<TPoint, TPoint, int> getCellMoveCost,
            int moveRange)
        {
            var cost = new Dictionary<TPoint, int>();
            var result = new List<TPoint>();
            var open = new List<TPoint>();
            cost[start] = 0;
            open.Add(start);
            while (open.Count > 0)
            {
                int best = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (cost[open[i]] < cost[open[best]])
                    {
                        best = i;
                    }
                }
                var current = open[best];
                open.RemoveAt(best);
                if (grid.Contains(current))
                {
                    result.Add(current);
                }
                foreach (var neighbor in getAllNeighbors(current))
                {
                    if (!grid.Contains(neighbor) || !isAcceptable(neighbor))
                    {
                        continue;
                    }
                    int newCost = cost[current] + getCellMoveCost(current, neighbor);
                    if (newCost > moveRange)
                    {
                        continue;
                    }
                    int oldCost;
                    if (!cost.TryGetValue(neighbor, out oldCost))
                    {
                        cost[neighbor] = newCost;
                        open.Add(neighbor);
                    }
                    else if (newCost < oldCost && open.Contains(neighbor))
                    {
                        cost[neighbor] = newCost;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>An event that passes a grid point to its listeners.</summary>
    [Serializable]
    public class GridEvent
    {
        readonly List<Action<GridPoint2>> listeners = new List<Action<GridPoint2>>();

        public void AddListener(Action<GridPoint2> listener)
        {
            listeners.Add(listener);
        }

        public void Invoke(GridPoint2 point)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(point);
            }
        }
    }
}

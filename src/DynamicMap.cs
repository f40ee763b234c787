/*
 * Tracks which hex grid cells lie within a given range of a moving center cell, for a Unity
 * component. Start builds a continuous space map and a rounding map from the serialized graphs and
 * combines them into the grid map, and Round and the world-to-grid helpers depend on those fields
 * being set there first. UpdatedPointsOnScreen walks every offset of a hexagon around the previous
 * and the new center. It records cells that left the range and cells that newly entered it. The
 * on-screen set persists between calls, while the other two sets are rebuilt each time.
 */
using System;
using System.Collections.Generic;
using Gamelogic.Grids2;
using Gamelogic.Grids2.Graph;
using UnityEngine;

public class DynamicMap : MonoBehaviour
{
    [SerializeField] protected GridShapeGraph gridShapeGraph;

    [SerializeField] protected SpaceMapGraph spaceMapGraph;

    [SerializeField] protected RoundType roundType;

    [SerializeField] protected int distanceToCheck = 6;

    [SerializeField] protected int distanceToIgnore = 1;

    /// <summary>
    /// Side length of the square map area; cells whose converted coordinates fall outside 0 to
    /// mapSize minus one are never added to the on-screen set.
    /// </summary>
    [SerializeField] protected int mapSize = 82;

    protected GridMap<GridPoint2> _gridMap;

    protected IMap<Vector3, GridPoint2> roundMap;

    protected IMap<Vector3, Vector3> spaceMap;

    protected IExplicitShape<GridPoint2> shape;

    protected Dictionary<GridPoint2, bool> pointsOnScreen = new Dictionary<GridPoint2, bool>();

    protected Dictionary<GridPoint2, bool> pointsOutOfScreen = new Dictionary<GridPoint2, bool>();

    protected Dictionary<GridPoint2, bool> pointsJustEnterScreen = new Dictionary<GridPoint2, bool>();

    protected GridPoint2 center = new GridPoint2(0, 0);

    public GridMap<GridPoint2> gridMap
    {
        get { return _gridMap; }
    }

    protected virtual void Start()
    {
        shape = gridShapeGraph.shape2Graph.GetShape();
        spaceMap = spaceMapGraph.GetMap();
        roundMap = MakeRoundMap<GridPoint2>();

        _gridMap = new GridMap<GridPoint2>(
            spaceMap,
            roundMap
        );
    }

    /// <summary>
    /// Same signs sum the components and opposite signs take the larger magnitude: dx=1, dy=1 gives
    /// 2, while dx=2, dy=-1 gives 2.
    /// </summary>
    public static int EuclideanDistance(GridPoint2 p, GridPoint2 q)
    {
        var dx = p.X - q.X;
        var dy = p.Y - q.Y;
        if ((dx > 0 && dy < 0) || (dx < 0 && dy > 0))
        {
            return Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy));
        }
        else
        {
            return Mathf.Abs(dx + dy);
        }
    }

    public void ClearPointsJustEnteredScreen()
    {
        pointsJustEnterScreen.Clear();
    }

    protected void UpdatedPointsOnScreen(GridPoint2 lastPoint, GridPoint2 point, int range)
    {
        // Only the on-screen set carries over between calls, so the left and entered sets reflect
        // just this move.
        pointsOutOfScreen.Clear();
        pointsJustEnterScreen.Clear();
        // The two loops cover offsets with q, r and q+r all within range, so range=1 visits
        // 2+3+2=7 offsets.
        for (var r = range; r >= 0; r--)
        {
            for (var q = range - r; q >= -range; q--)
            {
                UpdatePointsHelper(q, r, lastPoint, point, range);
            }
        }

        for (var r = -range; r < 0; r++)
        {
            for (var q = -range - r; q <= range; q++)
            {
                UpdatePointsHelper(q, r, lastPoint, point, range);
            }
        }
    }

    public static Vector2 GridPointXy(int gx, int gy)
    {
        // Shifts x by half the row, rounded up: (3,3) becomes (5,3), and (0,-1) becomes (0,-1)
        // because ceil(-0.5) is 0.
        return new Vector2(gx + Mathf.CeilToInt(gy / 2f), gy);
    }

    protected void UpdatePointsHelper(int i, int j, GridPoint2 lastPoint, GridPoint2 point, int range)
    {
        // The same offset is applied to the old center, and a cell beyond range from the new
        // center is dropped.
        var lpoint = lastPoint + PointyHexPoint.East * i + PointyHexPoint.NorthEast * j;
        if (EuclideanDistance(point, lpoint) > range)
        {
            pointsOutOfScreen[lpoint] = true;
            if (pointsOnScreen.ContainsKey(lpoint))
            {
                pointsOnScreen.Remove(lpoint);
            }
        }

        // Cells are added only when new, so a cell already on screen is never reported as just
        // entered.
        var fpoint = point + PointyHexPoint.East * i + PointyHexPoint.NorthEast * j;
        var pxy = GridPointXy(fpoint.X, fpoint.Y);
        if (pxy.x < 0 || pxy.x >= mapSize || pxy.y < 0 || pxy.y >= mapSize)
        {
            return;
        }

        if (!pointsOnScreen.ContainsKey(fpoint))
        {
            pointsOnScreen[fpoint] = true;
            pointsJustEnterScreen[fpoint] = true;
        }
    }

    public virtual void OnGridCenterChanged(GridPoint2 pos)
    {
    }

    public virtual void OnTap(GridPoint2 pos)
    {
    }

    private IMap<Vector3, TPoint> MakeRoundMap<TPoint>()
    {
        switch (roundType)
        {
            case RoundType.Point:
                // The cast goes through object, so it succeeds only when TPoint matches the map's
                // point type; Start asks for GridPoint2.
                return (IMap<Vector3, TPoint>)(object)Map.PointRound();

            case RoundType.Rect:
                return (IMap<Vector3, TPoint>)(object)Map.RectRound();

            case RoundType.Hex:
                return (IMap<Vector3, TPoint>)(object)Map.HexRound();

            case RoundType.Block:
                return (IMap<Vector3, TPoint>)(object)Map.BlockRound();

            case RoundType.HexBlock:
                return (IMap<Vector3, TPoint>)(object)Map.HexBlockRound();

            default:
                // Any roundType value other than the five handled cases makes Start fail here.
                throw new ArgumentOutOfRangeException();
        }
    }

    public GridPoint2 Round(Vector3 point)
    {
        return roundMap.Forward(point);
    }

    public Vector3 WorldToGrid(Vector3 output)
    {
        return spaceMap.Reverse(output);
    }

    /// <summary>
    /// Converts a world position to continuous grid space, then rounds it to a discrete cell.
    /// </summary>
    public GridPoint2 WorldToGridToDiscrete(Vector3 output)
    {
        return roundMap.Forward(WorldToGrid(output));
    }
}

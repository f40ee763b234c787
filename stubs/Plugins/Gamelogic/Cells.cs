// Stands in for Gamelogic Grids2 cells and grid components: TileCell, SpriteCell, IColorableCell, GridBehaviour, and a TileGridBuilder that builds a grid of cells and hands it to the GridBehaviours beside it.
using System.Collections.Generic;
using Gamelogic.Grids2.Graph;
using UnityEngine;

namespace Gamelogic.Grids2
{
    /// <summary>A cell with a colour.</summary>
    public interface IColorableCell
    {
        Color Color { get; set; }
    }

    /// <summary>A cell of a grid that is a scene object.</summary>
    public class TileCell : MonoBehaviour
    {
    }

    /// <summary>A cell drawn by a SpriteRenderer; its colour is the renderer's.</summary>
    public class SpriteCell : TileCell, IColorableCell
    {
        public Color Color
        {
            get { return GetComponent<SpriteRenderer>().color; }
            set { GetComponent<SpriteRenderer>().color = value; }
        }
    }

    /// <summary>
    /// A component that works on the grid built for its object: Grid holds the cells, GridMap
    /// converts between grid points and positions; InitGrid is called once both are set.
    /// </summary>
    public class GridBehaviour<TPoint, TCell> : MonoBehaviour
    {
        public IGrid<TPoint, TCell> Grid { get; private set; }

        public GridMap<TPoint> GridMap { get; private set; }

        public virtual void InitGrid()
        {
        }

        internal void SetGrid(IGrid<TPoint, TCell> grid, GridMap<TPoint> gridMap)
        {
            Grid = grid;
            GridMap = gridMap;
        }
    }

    /// <summary>
    /// Builds a grid of cells on its object: the points from the shape graph, one copy of
    /// cellPrefab (or a blank SpriteCell) at each point's position from the space map, then gives
    /// the grid to every GridBehaviour on the object and calls their InitGrid.
    /// </summary>
    public class TileGridBuilder : MonoBehaviour
    {
        public GridShapeGraph shapeGraph;
        public SpaceMapGraph spaceMapGraph;
        public RoundType roundType = RoundType.Hex;
        public TileCell cellPrefab;

        bool built;

        void Start()
        {
            Build();
        }

        public void Build()
        {
            if (built)
            {
                return;
            }
            built = true;
            if (shapeGraph == null)
            {
                shapeGraph = gameObject.AddComponent<GridShapeGraph>();
            }
            if (spaceMapGraph == null)
            {
                spaceMapGraph = gameObject.AddComponent<SpaceMapGraph>();
            }
            var shape = shapeGraph.shape2Graph.GetShape();
            var spaceMap = spaceMapGraph.GetMap();
            var gridMap = new GridMap<GridPoint2>(spaceMap, MakeRoundMap());
            var grid = shape.ToGrid<TileCell>();
            foreach (var point in shape.Points)
            {
                TileCell cell;
                if (cellPrefab != null)
                {
                    cell = Instantiate(cellPrefab);
                }
                else
                {
                    var go = new GameObject();
                    go.AddComponent<SpriteRenderer>();
                    cell = go.AddComponent<SpriteCell>();
                }
                cell.name = point.ToString();
                cell.transform.SetParent(transform, false);
                cell.transform.localPosition = gridMap.GridToWorld(point);
                grid[point] = cell;
            }
            foreach (var behaviour in GetComponents<GridBehaviour<GridPoint2, TileCell>>())
            {
                behaviour.SetGrid(grid, gridMap);
                behaviour.InitGrid();
            }
        }

        IMap<Vector3, GridPoint2> MakeRoundMap()
        {
            switch (roundType)
            {
                case RoundType.Point: return Map.PointRound();
                case RoundType.Rect: return Map.RectRound();
                case RoundType.Block: return Map.BlockRound();
                case RoundType.HexBlock: return Map.HexBlockRound();
                default: return Map.HexRound();
            }
        }
    }
}

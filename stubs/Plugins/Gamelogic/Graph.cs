// Stands in for Gamelogic Grids2 graph settings (GridShapeGraph, SpaceMapGraph), kept here as components that hold the shape and the grid-to-world layout.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic.Grids2.Graph
{
    /// <summary>Holds the shape of a grid.</summary>
    public class GridShapeGraph : MonoBehaviour
    {
        public Shape2Graph shape2Graph = new Shape2Graph();
    }

    /// <summary>
    /// A hex shape laid out as a width x height rectangle of rows: the axial points (x, y) whose
    /// row column x + ceil(y / 2) lies in [0, width) and row y in [0, height).
    /// </summary>
    [Serializable]
    public class Shape2Graph
    {
        public int width = 87;
        public int height = 87;

        public IExplicitShape<GridPoint2> GetShape()
        {
            var points = new List<GridPoint2>();
            for (int y = 0; y < height; y++)
            {
                int shift = Mathf.CeilToInt(y / 2f);
                for (int column = 0; column < width; column++)
                {
                    points.Add(new GridPoint2(column - shift, y));
                }
            }
            return new ExplicitShape<GridPoint2>(points);
        }
    }

    /// <summary>
    /// The layout of grid space in world space: where one step along the grid's x and y axes goes
    /// (pointy-top hexes: East is a whole cell to the right, NorthEast half a cell right and a row
    /// up), and where the grid's origin is.
    /// </summary>
    public class SpaceMapGraph : MonoBehaviour
    {
        public Vector2 xAxis = new Vector2(102f, 0f);
        public Vector2 yAxis = new Vector2(51f, 94f);
        public Vector2 origin = new Vector2(0f, 0f);

        public IMap<Vector3, Vector3> GetMap()
        {
            return new LinearSpaceMap(xAxis, yAxis, origin);
        }
    }
}

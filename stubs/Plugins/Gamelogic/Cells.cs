// Stands in for Gamelogic Grids2 cells and grid components: TileCell, SpriteCell, IColorableCell and GridBehaviour.
using UnityEngine;

namespace Gamelogic.Grids2
{
    /// <summary>A cell with a colour (a marker here: nothing reads the colour through it).</summary>
    public interface IColorableCell
    {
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
    /// converts between grid points and positions. Nothing here builds a grid, so both stay unset.
    /// </summary>
    public class GridBehaviour<TPoint, TCell> : MonoBehaviour
    {
        public IGrid<TPoint, TCell> Grid { get; private set; }

        public GridMap<TPoint> GridMap { get; private set; }

        public virtual void InitGrid()
        {
        }
    }
}

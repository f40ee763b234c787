// Stands in for the Gamelogic Grids (version 1) interfaces that the game's own Gamelogic/Grids/Interfaces*.cs build on.
using System;

namespace Gamelogic.Grids
{
    /// <summary>A point of a grid, comparable with points of its own type.</summary>
    public interface IGridPoint<TPoint> : IEquatable<TPoint>
    {
    }

    /// <summary>A grid point that can be added and scaled like a vector.</summary>
    public interface IVectorPoint<TPoint>
    {
    }

    /// <summary>A point made of a base vector point and an index within its cell.</summary>
    public interface ISplicedVectorPoint<TPoint, TBasePoint>
    {
    }

    /// <summary>A grid whose points are spliced over vector base points.</summary>
    public interface IVectorGrid<TCell, TPoint, TBasePoint>
        where TPoint : IGridPoint<TPoint>
    {
    }

    /// <summary>Maps grid points to 2D positions.</summary>
    public interface IMap<TPoint> where TPoint : IGridPoint<TPoint>
    {
    }

    /// <summary>Marks what a grid holds in its cells.</summary>
    public interface ICell
    {
    }
}

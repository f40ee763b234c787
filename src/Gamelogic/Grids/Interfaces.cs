using Gamelogic.Extensions.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Gamelogic.Grids
{
	/// <summary>
	/// The self-referencing constraint ties each space to a single concrete point type.
	/// </summary>
	[Version(1, 0)]
	public interface IGridSpace<TPoint> : IEnumerable<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Membership test taking this space's own point type.
		/// </summary>
		bool Contains(TPoint point);
	}

	/// <summary>
	/// An interface used to hold objects on an arbitrary grid. 
	/// </summary>
	/// <typeparam name="TPoint">The point type.</typeparam>
	[Version(1, 8)]
	public interface IGrid<TPoint> : IGridSpace<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Gets or sets the item at a certain point.
		/// </summary>
		object this[TPoint point] { get; set; }

		/// <summary>
		/// Gets all items in the grid. The first time this method is called
		/// the whole grid may be iterated over. On subsequent calls it will
		/// just return the cached value.
		/// </summary>
		IEnumerable Values { get; }

		/// <summary>
		/// Gets all adjacent points of a point.
		/// </summary>
		/// <param name="point">The point to get adjacent points from.</param>
		/// <returns>All adjacent points of the given point.</returns>
		IEnumerable<TPoint> GetAllNeighbors(TPoint point);

		/// <summary>
		/// Clones only the structure of this grid, not its values.
		/// </summary>
		/// <typeparam name="TNewCell">The cell type of the new grid.</typeparam>
		/// <returns>A copy of this grid without its cell values.</returns>
		IGrid<TNewCell, TPoint> CloneStructure<TNewCell>();

		[Version(1, 1, 0)]
		IEnumerable<TPoint> GetLargeSet(int n);

		[Version(1, 1, 0)]
		IEnumerable<TPoint> GetStoragePoints();

	}


	/// <summary>
	/// Typed layer over IGrid&lt;TPoint&gt;; its members hide the object-typed indexer and Values.
	/// </summary>
	[Version(1, 0)]
	public interface IGrid<TCell, TPoint> : IGrid<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Hides the object indexer so callers get TCell without casting.
		/// </summary>
		new TCell this[TPoint point] { get; set; }

		/// <summary>
		/// Hides the untyped Values with a sequence of TCell.
		/// </summary>
		new IEnumerable<TCell> Values { get; }
	}

	/// <summary>
	/// TPoint is spliced over TBasePoint, and both must be vector grid points of their own type.
	/// </summary>
	[Version(1)]
	public interface IEvenGrid<TCell, TPoint, TBasePoint> : IVectorGrid<TCell, TPoint, TBasePoint>
		where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
		where TPoint : ISplicedVectorPoint<TPoint, TBasePoint>, IGridPoint<TPoint>
	{
		IEnumerable<TPoint> GetPrincipleNeighborDirections();
	}
	/// <summary>
	/// This interface is used to convert from a grid to a continuous 2D space.
	/// </summary>
	/// <typeparam name="TPoint">The grid point type.</typeparam>
	[Version(1, 8)]
	public interface IGridToWorldMap<TPoint> where TPoint : IGridPoint<TPoint>
	{
		/// <summary>
		/// Gets position of a point in space.
		/// </summary>
		/// <param name="point">The grid point to get the space position of.</param>
		/// <returns>The position of the given point.</returns>
		Vector2 this[TPoint point] { get; }
	}

	/// <summary>
	/// Maps in both directions between grid points and 3D positions.
	/// </summary>
	[Version(1)]
	public interface IMap3D<TPoint> where TPoint : IGridPoint<TPoint>
	{
		Vector3 this[TPoint point] { get; }

		/// <summary>
		/// Reverse lookup from a 3D position to a grid point.
		/// </summary>
		TPoint this[Vector3 point] { get; }

		/// <summary>
		/// Gives a 2D map over the same point type.
		/// </summary>
		IMap<TPoint> To2D();
	}

	[Version(1, 8)]
	public interface IGLScriptableObject
	{
		void __UpdatePresentation(bool forceUpdate);
	}

	[Version(1, 1)]
	public interface IEdge<TPoint>{
		IEnumerable<TPoint> GetEdgeFaces();
	} 

	/// <summary>
	/// Extends ICell, so colorable cells remain usable wherever ICell is expected.
	/// </summary>
	[Version(1, 8)]
	public interface IColorableCell : ICell
	{
		Color Color { get; set; }
	}
}

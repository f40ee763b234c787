using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gamelogic.Extensions.Internal;
using Object = UnityEngine.Object;

namespace Gamelogic.Grids
{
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

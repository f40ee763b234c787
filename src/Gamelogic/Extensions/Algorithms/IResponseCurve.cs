using UnityEngine;

namespace Gamelogic.Extensions.Algorithms
{
	public interface IResponseCurve<T>
	{
		/// <summary>
		/// Read-only indexer taking the same float input as Evaluate.
		/// </summary>
		T this[float input] { get; }

		/// <summary>
		/// Evaluates this curve using the given input.
		/// </summary>
		T Evaluate(float input);
	}
}

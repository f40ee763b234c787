using Gamelogic.Extensions.Internal;
using System;

namespace Gamelogic.Extensions.Algorithms
{
    /// <summary>
    /// An interface that can stream an arbitrary value that can be requested.
    /// </summary>
    [Version(2, 0, 0)]
    public interface IGenerator
    {
        /// <summary>
        /// Untyped view of the current value; value types come back boxed here.
        /// </summary>
        object Current { get; }

		/// <summary>
		/// Returns nothing, so advancing and reading are separate steps: call this, then read
		/// Current for the new value.
		/// </summary>
		void MoveNext();


		/// <summary>
		/// Returns a new generator of the same type that will generate values
		/// identical to this generator from when the generator was created.
		/// </summary>
        IGenerator CloneAndRestart();

    }

    /// <summary>
    /// An interface that can generate an arbitrary sequence of values of type T that
    /// can be requested.
    /// </summary>
    /// <typeparam name="TResult">The output value type of this generator.</typeparam>
    [Version(2, 0, 0)]
    public interface IGenerator<out TResult> : IGenerator
    {
       
        /// <summary>
        /// Returns the current value this generator is pointing to.
        /// </summary>
        new TResult Current { get; }
      
        /// <summary>
        /// Returns a new generator of the same type that will generate values
        /// identical to this generator from when the generator was created.
        /// </summary>
        new IGenerator<TResult> CloneAndRestart();
    }
}

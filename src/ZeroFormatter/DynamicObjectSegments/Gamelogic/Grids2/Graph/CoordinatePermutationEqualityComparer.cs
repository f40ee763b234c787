/*
 * Compares CoordinatePermutation values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    public class CoordinatePermutationEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Graph.CoordinatePermutation>
    {
        public CoordinatePermutationEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Graph.CoordinatePermutation x, global::Gamelogic.Grids2.Graph.CoordinatePermutation y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Graph.CoordinatePermutation x)
        {
            // Equal values cast to the same int, so the hash stays consistent with Equals when
            // these values are used as dictionary or set keys.
            return (int)x;
        }
    }
}

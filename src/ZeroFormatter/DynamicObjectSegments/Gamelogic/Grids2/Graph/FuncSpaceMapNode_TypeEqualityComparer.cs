/*
 * Compares FuncSpaceMapNode.Type values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    public class FuncSpaceMapNode_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type>
    {
        public FuncSpaceMapNode_TypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type x, global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type x)
        {
            // Equal values always give the same int, which keeps hashing consistent with Equals;
            // distinct values hash apart whenever their int casts differ.
            return (int)x;
        }
    }
}

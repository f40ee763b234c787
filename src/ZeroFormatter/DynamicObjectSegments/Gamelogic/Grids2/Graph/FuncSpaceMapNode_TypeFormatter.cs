/*
 * Writes and reads FuncSpaceMapNode.Type values as a fixed four-byte Int32 at a given offset in a
 * ZeroFormatter byte buffer, so a value read back at the same offset casts to the same value that
 * was written.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    public class FuncSpaceMapNode_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // This fixed 4 must agree with the four bytes Serialize writes and the byteSize
            // Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any stored int, so bytes holding a number with no named member
            // still come back without an error.
            return (global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

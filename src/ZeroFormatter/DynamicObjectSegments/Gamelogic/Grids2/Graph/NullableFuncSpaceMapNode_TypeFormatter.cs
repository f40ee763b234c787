/*
 * Stores an optional FuncSpaceMapNode.Type in a fixed five-byte slot: a presence flag in the byte
 * at offset, then the value as an Int32 at offset + 1. Serialize and Deserialize both count the
 * slot as five bytes whether or not a value is present, which matches GetLength. For offset 10,
 * the flag sits at 10, the value at 11 to 14, and the next item starts at 15.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    public class NullableFuncSpaceMapNode_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value the Int32 is not written, but the buffer is still grown to offset
                // + 5 so the slot keeps its fixed size.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The four value bytes are skipped here, yet byteSize is still 5.
                return null;
            }
            return (global::Gamelogic.Grids2.Graph.FuncSpaceMapNode.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

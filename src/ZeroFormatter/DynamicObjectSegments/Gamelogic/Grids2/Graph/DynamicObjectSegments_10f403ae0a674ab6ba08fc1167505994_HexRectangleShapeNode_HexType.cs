/*
 * Gives the HexType enum nested in HexRectangleShapeNode a fixed-size binary encoding and an
 * equality comparer. A non-null value is written as one four-byte integer. A nullable value uses a
 * leading flag byte and a following four-byte slot, five bytes whether or not a value is present.
 * Decoding mirrors encoding: it reads at the same offsets and reports the same widths, so callers
 * can step through a buffer by the constant lengths.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    /// <summary>
    /// A HexType is stored as its integer value in exactly four bytes.
    /// </summary>
    public class HexRectangleShapeNode_HexTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public HexRectangleShapeNode_HexTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Matches the byteSize set in Deserialize and the four bytes WriteInt32 writes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType value)
        {
            // Converts to int first, so a HexType whose number is 1 is stored as the Int32 1.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the four bytes at offset and casts them back, with no check that the number
            // names a member.
            return (global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableHexRectangleShapeNode_HexTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableHexRectangleShapeNode_HexTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Flag byte plus value slot.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType> value)
        {
            // Stores whether the Nullable has a value, so the reader can return null without
            // looking at the slot.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                // Written after the flag: at offset 0, the value fills bytes 1 to 4.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // When empty, the buffer is still grown to cover offset + 5, so the fixed size of
                // five holds for null too.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five in every case, because the slot is present even when unused.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                // An unset flag returns null right away.
                return null;
            }
            return (global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class HexRectangleShapeNode_HexTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType>
    {
        public HexRectangleShapeNode_HexTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType x, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType y)
        {
            // Compares the two values with the enum equality operator, which compares their
            // underlying numbers.
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.HexType x)
        {
            // Uses the underlying integer as the hash, in line with Equals.
            return (int)x;
        }
    }
}

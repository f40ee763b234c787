/*
 * Encodes HexRectangleShapeNode.RectangleType values as integers in a buffer and decodes them, and
 * supplies a comparer for them. The plain formatter uses four bytes per value. The nullable
 * formatter writes a flag byte before a four-byte slot and always takes five bytes, reserving the
 * slot even for null. Each formatter keeps the bytes written, the byteSize it reports on reading
 * and the GetLength result equal, and the comparer's Equals and GetHashCode both rest on the
 * integer value.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    /// <summary>
    /// Non-nullable form: the integer value alone, with no flag.
    /// </summary>
    public class HexRectangleShapeNode_RectangleTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public HexRectangleShapeNode_RectangleTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed width of one Int32.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType value)
        {
            // Writes at offset itself, so a value at offset 30 fills bytes 30 to 33 and the next
            // field starts at 34.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any integer read from the buffer, so data holding a number with no
            // member decodes to that number as a RectangleType.
            return (global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable form: the same integer, preceded by a presence flag.
    /// </summary>
    public class NullableHexRectangleShapeNode_RectangleTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableHexRectangleShapeNode_RectangleTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant five, used for both null and present values.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType> value)
        {
            // Written first in both branches, so the layout always starts with the flag.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                // The integer comes right after the flag, at offset + 1.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // Nothing is written after the flag, but the buffer is grown to at least offset +
                // 5 so that the five bytes Serialize reports really exist.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Assigned before any branch, so null results report the full width as well.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                // With the flag false, the four reserved bytes are skipped without being read.
                return null;
            }
            // Value present: the integer is read from the byte after the flag and cast back.
            return (global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class HexRectangleShapeNode_RectangleTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType>
    {
        public HexRectangleShapeNode_RectangleTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType x, global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Graph.HexRectangleShapeNode.RectangleType x)
        {
            // Hashing by the integer keeps equal values in the same hash bucket.
            return (int)x;
        }
    }
}

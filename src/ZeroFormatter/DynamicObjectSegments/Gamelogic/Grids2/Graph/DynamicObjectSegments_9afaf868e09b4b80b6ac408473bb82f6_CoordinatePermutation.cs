/*
 * Encodes CoordinatePermutation values, plain or Nullable, as fixed-width integers in a byte
 * buffer and decodes them. The plain formatter writes the value's integer in four bytes at the
 * given offset. The nullable formatter writes a presence flag at offset, then the integer at
 * offset + 1, and reserves all five bytes even when there is no value. In both formatters the
 * reported length never depends on the value, so the next field always starts a fixed distance
 * further on.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Graph
{
    public class CoordinatePermutationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Graph.CoordinatePermutation>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public CoordinatePermutationFormatter()
        {
        }

        public override int? GetLength()
        {
            // Four bytes, matching the byteSize reported on reading.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Graph.CoordinatePermutation value)
        {
            // Stores the value's underlying integer, so decoding depends on the numbers the
            // members are given.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Graph.CoordinatePermutation Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the four bytes at offset back without checking them, so a number with no
            // matching member is kept as it is.
            return (global::Gamelogic.Grids2.Graph.CoordinatePermutation)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableCoordinatePermutationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Graph.CoordinatePermutation>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableCoordinatePermutationFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Graph.CoordinatePermutation> value)
        {
            // The flag byte lets Deserialize return null without touching the value slot.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // Grows the buffer to cover offset + 5 even for null, so a null value at offset 0
                // still takes bytes 0 to 4.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Graph.CoordinatePermutation> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as five before the flag is checked, so both results advance the reader by
            // the same amount.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                return null;
            }
            // Reads the integer one byte past the flag and casts it to CoordinatePermutation.
            return (global::Gamelogic.Grids2.Graph.CoordinatePermutation)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

/*
 * Converts the ColoringType enum of SpaceFillingCurvesExample to bytes and back, and compares its
 * values. A plain value is written as one four-byte integer. A nullable value takes five bytes: a
 * boolean flag and then the integer slot, which is reserved but left unwritten when no value is
 * present. Serialize and Deserialize in each formatter must agree on this layout and on the width
 * that GetLength states, or later reads will start at the wrong offset.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples
{
    /// <summary>
    /// Encodes a ColoringType as its integer value alone.
    /// </summary>
    public class SpaceFillingCurvesExample_ColoringTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public SpaceFillingCurvesExample_ColoringTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // The fixed width shared by all values of this formatter.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType value)
        {
            // The enum is cast to int and written at offset, so the value 5 at offset 12 occupies
            // bytes 12 to 15.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads four bytes at offset and casts them to ColoringType without checking, so an
            // integer that names no member comes back unchanged as that number.
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Adds a presence flag in front of the plain four-byte layout.
    /// </summary>
    public class NullableSpaceFillingCurvesExample_ColoringTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableSpaceFillingCurvesExample_ColoringTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // One byte for the flag plus four for the value.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType> value)
        {
            // Written in both cases, because Deserialize always reads this byte first.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                // Placed at offset + 1, right after the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // With no value, the slot is only reserved by growing the buffer to at least
                // offset + 5, so the returned size of 5 is always backed by real buffer space.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Stated before branching, so both the null and the value results report five bytes
            // consumed.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                // A cleared flag yields null without reading the four slot bytes.
                return null;
            }
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class SpaceFillingCurvesExample_ColoringTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType>
    {
        public SpaceFillingCurvesExample_ColoringTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType x, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.ColoringType x)
        {
            // The integer value serves as the hash, so equal values always land in the same
            // bucket.
            return (int)x;
        }
    }
}

/*
 * Serializes and deserializes SpaceFillingCurvesExample.CurveType as fixed-width integers, in
 * plain and Nullable form, and provides an IEqualityComparer for it. CurveTypeFormatter writes the
 * value's integer in four bytes. The nullable formatter writes a presence byte, then the same
 * four-byte integer or an empty reserved slot, always five bytes. Because the widths are
 * constants, each GetLength, Serialize return and Deserialize byteSize in a class has to stay
 * equal.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples
{
    /// <summary>
    /// The four-byte layout used when the value can never be null.
    /// </summary>
    public class SpaceFillingCurvesExample_CurveTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public SpaceFillingCurvesExample_CurveTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Four, the width of the single Int32 this formatter writes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType value)
        {
            // Because only the integer value is stored, the data depends on each member's number
            // and not on its name or order of declaration.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 4 without inspecting the bytes, because every value has the same width.
            byteSize = 4;
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Same integer encoding, preceded by a boolean that marks whether a value is present.
    /// </summary>
    public class NullableSpaceFillingCurvesExample_CurveTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableSpaceFillingCurvesExample_CurveTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType> value)
        {
            // The first byte tells Deserialize which branch to take when reading back.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // Reserves room up to offset + 5 so an empty value uses the same space as a
                // present one, and a value written next starts five bytes later in both cases.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as five before the flag is read, so even a null result skips the full slot.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                // No value bytes are read in this case, and the reserved slot's contents are
                // ignored.
                return null;
            }
            // Value bytes begin one past the flag, so a slot at offset 10 reads bytes 11 to 14.
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class SpaceFillingCurvesExample_CurveTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType>
    {
        public SpaceFillingCurvesExample_CurveTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType x, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType y)
        {
            // Two values are equal exactly when their underlying numbers are equal.
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.CurveType x)
        {
            // Returns the integer value itself, for example 4 for a value whose number is 4.
            return (int)x;
        }
    }
}

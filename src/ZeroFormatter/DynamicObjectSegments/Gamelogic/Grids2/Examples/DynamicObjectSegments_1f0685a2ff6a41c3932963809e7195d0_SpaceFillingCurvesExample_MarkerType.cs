/*
 * Stores and restores the MarkerType enum nested in SpaceFillingCurvesExample, both on its own and
 * wrapped in Nullable, and supplies an equality comparer for it. The plain form is the value cast
 * to a four-byte integer. The nullable form is a presence byte followed by a four-byte slot, five
 * bytes in all. That slot is reserved even when empty, so every nullable entry takes the same
 * space. The comparer's Equals and GetHashCode both work on the same integer form, which keeps
 * them consistent.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples
{
    /// <summary>
    /// Fixed at four bytes per value, reported by GetLength and Deserialize and produced by the
    /// WriteInt32 call.
    /// </summary>
    public class SpaceFillingCurvesExample_MarkerTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public SpaceFillingCurvesExample_MarkerTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType value)
        {
            // Casts to int before writing, so the stored number is the enum's integer value and
            // not its name, and renumbering members changes what old data decodes to.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is set without looking at the buffer, because the width never changes, and
            // the integer at offset is cast straight back to MarkerType.
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableSpaceFillingCurvesExample_MarkerTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableSpaceFillingCurvesExample_MarkerTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Five, matching the literal that Serialize returns and the byteSize that Deserialize
            // reports.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType> value)
        {
            // Records HasValue in the first byte, and Deserialize reads it back to choose between
            // null and a value.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // For null, only the flag carries meaning. Growing the buffer to offset + 5 keeps
                // the layout the same size as a present value, so an entry at offset 4 ends at 9
                // in both cases.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five is reported even when the result is null, so a caller does not have to know
            // which branch was taken.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                return null;
            }
            // The value starts one byte past the flag.
            return (global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class SpaceFillingCurvesExample_MarkerTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType>
    {
        public SpaceFillingCurvesExample_MarkerTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType x, global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.SpaceFillingCurvesExample.MarkerType x)
        {
            // Hash and equality agree: a value with integer 1 hashes to 1 and equals only other
            // values with integer 1.
            return (int)x;
        }
    }
}

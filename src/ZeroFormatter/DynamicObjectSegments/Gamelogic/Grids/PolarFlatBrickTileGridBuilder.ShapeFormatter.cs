/*
 * Converts the two enums nested in PolarFlatBrickTileGridBuilder, Shape and MapType, to and from
 * ZeroFormatter's binary form, and supplies an equality comparer for each. Each enum has a plain
 * formatter and a nullable formatter. The plain one stores the value as a 4-byte Int32. The
 * nullable one stores a 1-byte has-value flag followed by that Int32, 5 bytes in all. Every
 * formatter is fixed-size: GetLength, the count Serialize returns and the byteSize Deserialize
 * reports must agree, because a caller reading values in a row moves its offset by that amount.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Plain formatter for Shape: the value fills the four bytes starting at offset and has no null
    /// marker, since an enum cannot be null.
    /// </summary>
    public class PolarFlatBrickTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarFlatBrickTileGridBuilder_ShapeFormatter()
        {
        }
        /// <summary>
        /// Fixed size of 4, the width of the Int32 written below; changing it without changing
        /// Serialize and Deserialize would misalign whatever value is stored after this one.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape value)
        {
            // Casts to int and leaves the write to WriteInt32, which can replace the array through
            // the ref parameter; the byte count it reports becomes this method's result.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast back does no range check, so an Int32 that matches no named Shape member
            // still comes back as a Shape holding that number.
            return (global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable formatter with layout flag then Int32; for example, at offset 10 the flag sits at
    /// byte 10, the value at bytes 11 to 14, and the next value starts at 15.
    /// </summary>
    public class NullablePolarFlatBrickTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarFlatBrickTileGridBuilder_ShapeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape> value)
        {
            // The flag is written in both branches, so Deserialize can always read it at offset to
            // tell null from a value.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // For null only the flag is written; this call grows the array so it reaches at
                // least offset + 5, leaving the four value bytes as whatever the array already
                // held.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            // Returns 5 for null as well as for a value, keeping the slot equal to GetLength.
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null at once, so the possibly stale value bytes are never read.
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares with == and hashes with the numeric value, so equal Shapes always hash alike; a
    /// Shape whose number is 2 hashes to 2.
    /// </summary>
    public class PolarFlatBrickTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape x, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Same 4-byte Int32 layout as the Shape formatter, applied to MapType.
    /// </summary>
    public class PolarFlatBrickTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarFlatBrickTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    public class NullablePolarFlatBrickTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarFlatBrickTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null case still reserves the full 5-byte slot, so the following value's
                // offset does not depend on whether this one was null.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hash both come from the numeric MapType value, which keeps the two consistent
    /// for dictionary and set lookups.
    /// </summary>
    public class PolarFlatBrickTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType x, global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarFlatBrickTileGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

}

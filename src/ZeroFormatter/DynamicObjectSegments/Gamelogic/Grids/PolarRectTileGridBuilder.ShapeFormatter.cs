/*
 * Reads and writes the PolarRectTileGridBuilder Shape and MapType enums in ZeroFormatter's
 * fixed-width binary layout, and adds an equality comparer for each. Plain formatters map the enum
 * to one 4-byte Int32. Nullable formatters put a boolean has-value flag first and the Int32 after
 * it, for a constant 5 bytes, whether or not a value is present. Because the width never varies,
 * GetLength, the Serialize result and Deserialize's byteSize must all give the same number.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Plain Shape formatter whose whole encoding is the enum's Int32 number at offset.
    /// </summary>
    public class PolarRectTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarRectTileGridBuilder_ShapeFormatter()
        {
        }
        /// <summary>
        /// Reports the constant 4 so the caller can lay out slots without serializing first.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape value)
        {
            // The returned count comes straight from WriteInt32, so it is the number of bytes that
            // call wrote.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is set before reading and never depends on the data; the cast accepts any
            // Int32, named member or not.
            return (global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    public class NullablePolarRectTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarRectTileGridBuilder_ShapeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape> value)
        {
            // The flag is always written first, so a reader can decide null or value from a single
            // byte.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // When the value is null, only the flag is written; this still widens the array to
                // cover the rest of the 5-byte slot so later writes at offset + 5 have room.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            // A constant 5 is returned in both branches, matching GetLength.
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Null is returned as soon as the flag is false; the value bytes after it are not
            // read.
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality uses == and the hash is the Shape's number, so equal values always give equal
    /// hashes.
    /// </summary>
    public class PolarRectTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape x, global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarRectTileGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// MapType formatter with the same single 4-byte Int32 encoding as Shape.
    /// </summary>
    public class PolarRectTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarRectTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No check is made that the Int32 read is a named MapType member.
            return (global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable MapType formatter, five bytes per slot: flag, then Int32.
    /// </summary>
    public class NullablePolarRectTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarRectTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Keeps the null slot at the full five bytes, so the offsets of the values that
                // follow are the same either way.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// MapType values hash to their own number, so hashing stays consistent with ==.
    /// </summary>
    public class PolarRectTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType x, global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarRectTileGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

}

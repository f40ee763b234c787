/*
 * Serializes the Shape and MapType enums nested in PolarPointyBrickTileGridBuilder for
 * ZeroFormatter and provides equality comparers for them. A non-nullable value is written as its
 * Int32 number in four bytes. A nullable value takes five bytes: a boolean flag at offset, then
 * the Int32 at offset + 1, which is only filled in when the flag is true. The sizes are constant,
 * so GetLength, Serialize and Deserialize must report the same number or the values that follow
 * land at wrong offsets.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    public class PolarPointyBrickTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarPointyBrickTileGridBuilder_ShapeFormatter()
        {
        }
        /// <summary>
        /// A constant 4 tells the caller the size in advance; it must match both the write in
        /// Serialize and the byteSize set in Deserialize.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape value)
        {
            // The enum is widened to int before WriteInt32 writes it; the array may be replaced
            // through the ref parameter, so callers must keep using the returned reference.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored Int32 is cast back without validation, so numbers outside the named Shape
            // members pass through as they are.
            return (global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable Shape formatter; with offset 0 the flag is byte 0, the value is bytes 1 to 4, and
    /// the next value starts at byte 5.
    /// </summary>
    public class NullablePolarPointyBrickTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarPointyBrickTileGridBuilder_ShapeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape> value)
        {
            // Writing the flag before the branch means every slot, null or not, starts with a
            // readable marker.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The value goes one byte past the flag; the explicit int cast on the nullable is
                // only reached when the value is present, so it never sees null.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null branch writes no value, but still grows the array far enough that a
                // 5-byte slot at offset fits.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The reported size is 5 whether the result is null or not, matching GetLength.
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // On a false flag the four value bytes are skipped unread, since Serialize may not
            // have written them.
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Hash codes are the Shape's numeric value, so two Shapes that compare equal with == always
    /// share a hash code.
    /// </summary>
    public class PolarPointyBrickTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape x, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// MapType counterpart of the plain Shape formatter, also a fixed 4-byte Int32.
    /// </summary>
    public class PolarPointyBrickTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PolarPointyBrickTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // As with Shape, an unnamed number read here becomes a MapType value without any
            // check.
            return (global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable MapType formatter using the same flag then Int32 layout, 5 bytes per slot.
    /// </summary>
    public class NullablePolarPointyBrickTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePolarPointyBrickTileGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Keeps the slot at full width even though nothing is written after the false
                // flag.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!v) return null;

            return (global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equal MapType values hash alike because the hash is just the numeric value.
    /// </summary>
    public class PolarPointyBrickTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType x, global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.PolarPointyBrickTileGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

}

/*
 * Provides ZeroFormatter formatters and equality comparers for the Shape and MapType enums nested
 * in RectMeshGridBuilder. Plain values take four bytes, the enum's Int32 number. Nullable values
 * take five bytes: a boolean presence flag at offset and the Int32 right after it, written only
 * when a value exists. All sizes are fixed, so GetLength, the count Serialize returns and the
 * byteSize Deserialize sets have to agree for the values that follow to be read at the right
 * place.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    public class RectMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.RectMeshGridBuilder.Shape> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public RectMeshGridBuilder_ShapeFormatter()
        {
        }
        /// <summary>
        /// The fixed 4 matches the single Int32 written and read by this formatter.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.RectMeshGridBuilder.Shape value)
        {
            // The array is passed by ref so WriteInt32 can enlarge it; the count it reports is
            // returned unchanged.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.RectMeshGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any Int32 is cast back as is, including numbers that name no Shape member.
            return (global::Gamelogic.Grids.RectMeshGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable Shape formatter; at offset 20 the flag is byte 20, the value is bytes 21 to 24, and
    /// the next slot begins at byte 25.
    /// </summary>
    public class NullableRectMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.Shape>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableRectMeshGridBuilder_ShapeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.Shape> value)
        {
            // The flag goes first unconditionally, which is what lets Deserialize branch on it.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Nothing follows the false flag, but the array is still grown to cover at least
                // the 5-byte slot.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            // Returning 5 on both paths keeps the slot size equal to GetLength.
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag ends the read, so the uninitialized value bytes of a null slot are
            // ignored.
            if (!v) return null;

            return (global::Gamelogic.Grids.RectMeshGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Shapes are equal by == and hash to their number, so equal values always share a hash.
    /// </summary>
    public class RectMeshGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.RectMeshGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.RectMeshGridBuilder.Shape x, global::Gamelogic.Grids.RectMeshGridBuilder.Shape y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.RectMeshGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte Int32 formatter for MapType, built like the Shape one.
    /// </summary>
    public class RectMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.RectMeshGridBuilder.MapType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public RectMeshGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.RectMeshGridBuilder.MapType value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.RectMeshGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast back to MapType does no range check.
            return (global::Gamelogic.Grids.RectMeshGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }

    /// <summary>
    /// Nullable MapType formatter with the same flag then Int32 layout.
    /// </summary>
    public class NullableRectMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.MapType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableRectMeshGridBuilder_MapTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.MapType> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Reserves the rest of the slot for a null value so every slot is five bytes wide.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, 5 + offset);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.RectMeshGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;

            var v = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!v) return null;

            return (global::Gamelogic.Grids.RectMeshGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// The hash is the MapType's number, which stays consistent with == comparison.
    /// </summary>
    public class RectMeshGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.RectMeshGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.RectMeshGridBuilder.MapType x, global::Gamelogic.Grids.RectMeshGridBuilder.MapType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.RectMeshGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

}

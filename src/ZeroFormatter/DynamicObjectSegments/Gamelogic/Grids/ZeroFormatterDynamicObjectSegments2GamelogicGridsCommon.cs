/*
 * Converts six enum types from Gamelogic.Grids to and from a byte buffer, and supplies value
 * comparers for them. Most of the enums get three helpers: a plain formatter that stores the
 * enum's integer value in a fixed 4 bytes, a nullable formatter that stores a one-byte presence
 * flag and then those 4 bytes for a fixed 5, and an IEqualityComparer that compares with == and
 * hashes to the integer value. Shape is handled here only by its nullable formatter and comparer.
 * The formatters keep no state, so each call stands alone: a caller writes at an offset, advances
 * by the returned size, and later reads back at the same offset with the same formatter.
 */
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Nullable Shape layout: byte 0 holds the HasValue flag and bytes 1 to 4 hold the integer
    /// value, so every record takes 5 bytes whether or not a value is present.
    /// </summary>
    public class NullableRectTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.Shape>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableRectTileGridBuilder_ShapeFormatter()
        {
        }

        public override int? GetLength()
        {
            // One flag byte plus a 4-byte integer; returning a number rather than null marks the
            // size as fixed for every value.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.Shape> value)
        {
            // The flag goes first so Deserialize can decide from one byte whether the payload that
            // follows means anything.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The payload starts one byte later, right after the flag; for example, with
                // offset 10 the flag is at 10 and the integer fills 11 to 14.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value nothing is written past the flag, but the buffer is still grown to
                // offset + 5 so that the 5 returned below matches the space the record takes up.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Both branches report 5, so the next item always starts 5 bytes on, e.g. at 15 after
            // a record at 10.
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the flag is read so the caller advances 5 bytes even when the result is
            // null.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag yields null; the four payload bytes are skipped unread, whatever
                // they hold.
                return default(global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.Shape>);
            }
            // Any stored integer is cast straight to Shape with no check against the enum's
            // declared members, so an unknown number comes back as an unnamed enum value rather
            // than an error.
            return (global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.Shape>)(global::Gamelogic.Grids.RectTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Compares Shape values directly, so dictionaries and sets keyed by Shape use plain enum
    /// equality.
    /// </summary>
    public class RectTileGridBuilder_ShapeEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.RectTileGridBuilder.Shape>
    {
        public RectTileGridBuilder_ShapeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.RectTileGridBuilder.Shape x, global::Gamelogic.Grids.RectTileGridBuilder.Shape y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.RectTileGridBuilder.Shape x)
        {
            // Equal values always share the same integer and so the same hash, which keeps
            // GetHashCode consistent with Equals; a value whose integer is 3 hashes to 3.
            return (int)x;
        }
    }
    /// <summary>
    /// Plain MapType layout: just the 4-byte integer, with no flag, since a non-nullable enum
    /// always has a value.
    /// </summary>
    public class RectTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.RectTileGridBuilder.MapType> where TTypeResolver : ITypeResolver, new()
    {
        public RectTileGridBuilder_MapTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Matches the WriteInt32 payload; no flag byte is needed here.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.RectTileGridBuilder.MapType value)
        {
            // Whatever WriteInt32 reports is passed through as the byte count; it has to agree
            // with the 4 from GetLength so that fixed-size callers and this result line up.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.RectTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed size, so the caller moves 4 bytes on without inspecting the data.
            byteSize = 4;
            return (global::Gamelogic.Grids.RectTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Same 5-byte flag-plus-integer layout as the nullable Shape formatter, applied to MapType.
    /// </summary>
    public class NullableRectTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableRectTileGridBuilder_MapTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.MapType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Keeps the null record the same 5-byte size as a present one; at offset 20 the
                // buffer must reach 25 bytes even though only byte 20 is written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The length is fixed, so it can be set before the flag is read.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.MapType>);
            }
            // Reads the integer at offset + 1, past the flag byte, and converts it to MapType
            // unchecked.
            return (global::System.Nullable<global::Gamelogic.Grids.RectTileGridBuilder.MapType>)(global::Gamelogic.Grids.RectTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// GetHashCode uses the same integer that decides Equals, so equal MapType values always land
    /// in the same bucket.
    /// </summary>
    public class RectTileGridBuilder_MapTypeEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.RectTileGridBuilder.MapType>
    {
        public RectTileGridBuilder_MapTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.RectTileGridBuilder.MapType x, global::Gamelogic.Grids.RectTileGridBuilder.MapType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.RectTileGridBuilder.MapType x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Plain MapAlignment layout: the enum's integer in 4 bytes at offset, with no flag.
    /// </summary>
    public class MapAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.MapAlignment> where TTypeResolver : ITypeResolver, new()
    {
        public MapAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.MapAlignment value)
        {
            // The count returned here is the byte count the caller adds to its offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.MapAlignment Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer read back is cast to MapAlignment as is; it is not checked against the
            // enum's defined members.
            return (global::Gamelogic.Grids.MapAlignment)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable MapAlignment: flag byte at offset, integer at offset + 1, 5 bytes in all.
    /// </summary>
    public class NullableMapAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.MapAlignment>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableMapAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.MapAlignment> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Without this, a null record would cover only the flag byte while the method
                // still claims 5 bytes.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.MapAlignment> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Null comes from the flag alone; the bytes after it are left unread.
                return default(global::System.Nullable<global::Gamelogic.Grids.MapAlignment>);
            }
            return (global::System.Nullable<global::Gamelogic.Grids.MapAlignment>)(global::Gamelogic.Grids.MapAlignment)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Both Equals and GetHashCode work from the enum's value alone, so they always agree.
    /// </summary>
    public class MapAlignmentEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.MapAlignment>
    {
        public MapAlignmentEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.MapAlignment x, global::Gamelogic.Grids.MapAlignment y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.MapAlignment x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Formatter for the MapPlane in Gamelogic.Grids; the Grids2 namespace has its own MapPlane
    /// with its own formatter, and the two are separate types.
    /// </summary>
    public class MapPlaneFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.MapPlane> where TTypeResolver : ITypeResolver, new()
    {
        public MapPlaneFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.MapPlane value)
        {
            // The int cast stores the enum's integer value, not its name.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.MapPlane Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Grids.MapPlane)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable MapPlane uses the shared 5-byte layout: one presence byte, then four value bytes.
    /// </summary>
    public class NullableMapPlaneFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.MapPlane>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableMapPlaneFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.MapPlane> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The buffer is grown to offset + 5 so that a null record takes the same space as
                // a present one.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.MapPlane> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids.MapPlane>);
            }
            // Reads past the flag at offset + 1; a value written by the plain 4-byte formatter
            // would not line up here, because that layout has no flag byte.
            return (global::System.Nullable<global::Gamelogic.Grids.MapPlane>)(global::Gamelogic.Grids.MapPlane)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Hash and equality both depend only on the integer value of the MapPlane.
    /// </summary>
    public class MapPlaneEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.MapPlane>
    {
        public MapPlaneEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.MapPlane x, global::Gamelogic.Grids.MapPlane y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.MapPlane x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// RectNeighborType is stored as its 4-byte integer value at offset.
    /// </summary>
    public class RectNeighborTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.RectNeighborType> where TTypeResolver : ITypeResolver, new()
    {
        public RectNeighborTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.RectNeighborType value)
        {
            // The result reports how many bytes were written, for the caller to advance its offset
            // by.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.RectNeighborType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Grids.RectNeighborType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable RectNeighborType: a flag at offset and the integer at offset + 1, 5 bytes whether
    /// or not a value is present.
    /// </summary>
    public class NullableRectNeighborTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.RectNeighborType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableRectNeighborTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.RectNeighborType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag is written for null, and the capacity call keeps the record 5
                // bytes long.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.RectNeighborType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids.RectNeighborType>);
            }
            // Converts the stored integer to RectNeighborType and then wraps it as a present
            // nullable.
            return (global::System.Nullable<global::Gamelogic.Grids.RectNeighborType>)(global::Gamelogic.Grids.RectNeighborType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Equal values give equal hashes because the hash is the integer itself.
    /// </summary>
    public class RectNeighborTypeEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.RectNeighborType>
    {
        public RectNeighborTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.RectNeighborType x, global::Gamelogic.Grids.RectNeighborType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.RectNeighborType x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// UpdateType is stored as a bare 4-byte integer with no presence flag.
    /// </summary>
    public class UpdateTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.UpdateType> where TTypeResolver : ITypeResolver, new()
    {
        public UpdateTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.UpdateType value)
        {
            // The integer value goes into the buffer at offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.UpdateType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Grids.UpdateType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable UpdateType: a one-byte flag followed by four value bytes.
    /// </summary>
    public class NullableUpdateTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.UpdateType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableUpdateTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.UpdateType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For example, at offset 0 a null still reserves bytes 0 to 4, and only byte 0 is
                // written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids.UpdateType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids.UpdateType>);
            }
            // A true flag means the four bytes after it are read and cast to UpdateType.
            return (global::System.Nullable<global::Gamelogic.Grids.UpdateType>)(global::Gamelogic.Grids.UpdateType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Each UpdateType hashes to its own integer value, which matches the == used in Equals.
    /// </summary>
    public class UpdateTypeEqualityComparer : IEqualityComparer<global::Gamelogic.Grids.UpdateType>
    {
        public UpdateTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids.UpdateType x, global::Gamelogic.Grids.UpdateType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids.UpdateType x)
        {
            return (int)x;
        }
    }
}

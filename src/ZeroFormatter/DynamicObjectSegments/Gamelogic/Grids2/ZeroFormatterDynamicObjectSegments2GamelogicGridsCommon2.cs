/*
 * Converts five enum types from Gamelogic.Grids2 to and from a byte buffer, and supplies comparers
 * for them. HorizontalAlignment, VerticalAlignment, MapPlane and RoundType each get a plain
 * formatter that writes the enum's integer in 4 bytes, a nullable formatter that puts a one-byte
 * presence flag before those 4 bytes for a fixed 5, and an IEqualityComparer based on == and the
 * integer value. GridType gets only the plain formatter. The formatters hold no state; the caller
 * advances its offset by each returned size and reads back with the matching formatter at the same
 * offset.
 */
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2
{
    /// <summary>
    /// HorizontalAlignment is stored as its integer value in a fixed 4 bytes, with no flag.
    /// </summary>
    public class HorizontalAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids2.HorizontalAlignment> where TTypeResolver : ITypeResolver, new()
    {
        public HorizontalAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            // A non-null length marks the size as fixed, the same for every value.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.HorizontalAlignment value)
        {
            // Writes the enum's integer at offset; the returned count is what the caller adds to
            // its offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.HorizontalAlignment Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No range check: any integer read back becomes a HorizontalAlignment, even one that
            // matches no declared member.
            return (global::Gamelogic.Grids2.HorizontalAlignment)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable HorizontalAlignment: the flag byte at offset, then the 4-byte integer, 5 bytes in
    /// all.
    /// </summary>
    public class NullableHorizontalAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.HorizontalAlignment>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableHorizontalAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.HorizontalAlignment> value)
        {
            // Written first so that a reader can tell from one byte whether the next four carry a
            // value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // In the null case the buffer still has to reach offset + 5, so the record holds
                // the 5 bytes reported below.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.HorizontalAlignment> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed, so it is set before the flag is read and covers the null case too.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.HorizontalAlignment>);
            }
            // The value comes from offset + 1 because byte 0 of the record is the flag.
            return (global::System.Nullable<global::Gamelogic.Grids2.HorizontalAlignment>)(global::Gamelogic.Grids2.HorizontalAlignment)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Equality and hashing use only the enum's integer value, so equal values always hash alike.
    /// </summary>
    public class HorizontalAlignmentEqualityComparer : IEqualityComparer<global::Gamelogic.Grids2.HorizontalAlignment>
    {
        public HorizontalAlignmentEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.HorizontalAlignment x, global::Gamelogic.Grids2.HorizontalAlignment y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.HorizontalAlignment x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// VerticalAlignment uses the same bare 4-byte integer layout as the plain horizontal
    /// formatter.
    /// </summary>
    public class VerticalAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids2.VerticalAlignment> where TTypeResolver : ITypeResolver, new()
    {
        public VerticalAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.VerticalAlignment value)
        {
            // The int cast writes the numeric value, so reordering or renumbering the enum's
            // members changes how stored data reads back.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.VerticalAlignment Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The caller advances 4 bytes, and the integer is cast to VerticalAlignment with no
            // check.
            return (global::Gamelogic.Grids2.VerticalAlignment)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable VerticalAlignment: one presence byte at offset, then the integer at offset + 1.
    /// </summary>
    public class NullableVerticalAlignmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.VerticalAlignment>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableVerticalAlignmentFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.VerticalAlignment> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For example, with offset 8 only byte 8 is written, but the buffer must reach 13
                // bytes so the 5-byte record fits.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.VerticalAlignment> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null and leaves the payload bytes unread.
                return default(global::System.Nullable<global::Gamelogic.Grids2.VerticalAlignment>);
            }
            return (global::System.Nullable<global::Gamelogic.Grids2.VerticalAlignment>)(global::Gamelogic.Grids2.VerticalAlignment)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    /// <summary>
    /// Hashes to the integer value, which stays consistent with the == used in Equals.
    /// </summary>
    public class VerticalAlignmentEqualityComparer : IEqualityComparer<global::Gamelogic.Grids2.VerticalAlignment>
    {
        public VerticalAlignmentEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.VerticalAlignment x, global::Gamelogic.Grids2.VerticalAlignment y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.VerticalAlignment x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Formatter for the Grids2 MapPlane, a separate type from the Gamelogic.Grids MapPlane even
    /// though the formatter names match.
    /// </summary>
    public class MapPlaneFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids2.MapPlane> where TTypeResolver : ITypeResolver, new()
    {
        public MapPlaneFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.MapPlane value)
        {
            // Only the integer value is stored, so the data carries nothing that tells the two
            // MapPlane enums apart.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.MapPlane Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Grids2.MapPlane)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable MapPlane: a flag byte and then four value bytes, 5 in every case.
    /// </summary>
    public class NullableMapPlaneFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.MapPlane>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableMapPlaneFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.MapPlane> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Reserving the full 5 bytes for null keeps whatever is written next at offset +
                // 5.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.MapPlane> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.MapPlane>);
            }
            // Reads past the flag and wraps the cast MapPlane as a present nullable.
            return (global::System.Nullable<global::Gamelogic.Grids2.MapPlane>)(global::Gamelogic.Grids2.MapPlane)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    public class MapPlaneEqualityComparer : IEqualityComparer<global::Gamelogic.Grids2.MapPlane>
    {
        public MapPlaneEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.MapPlane x, global::Gamelogic.Grids2.MapPlane y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.MapPlane x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// RoundType is stored as a 4-byte integer, with no presence flag.
    /// </summary>
    public class RoundTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids2.RoundType> where TTypeResolver : ITypeResolver, new()
    {
        public RoundTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.RoundType value)
        {
            // The returned size is the byte count the caller moves past.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.RoundType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Converts the stored integer back to RoundType without checking that it names a
            // member.
            return (global::Gamelogic.Grids2.RoundType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    /// <summary>
    /// Nullable RoundType: the presence flag at offset, the value at offset + 1, 5 bytes in all.
    /// </summary>
    public class NullableRoundTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.RoundType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableRoundTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.RoundType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes only the flag, yet the buffer is still grown so the 5 reported bytes
                // exist.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.RoundType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.RoundType>);
            }
            // A present value: the integer at offset + 1 becomes a RoundType and then a non-null
            // nullable.
            return (global::System.Nullable<global::Gamelogic.Grids2.RoundType>)(global::Gamelogic.Grids2.RoundType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    public class RoundTypeEqualityComparer : IEqualityComparer<global::Gamelogic.Grids2.RoundType>
    {
        public RoundTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.RoundType x, global::Gamelogic.Grids2.RoundType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.RoundType x)
        {
            // An integer of 2, for instance, hashes to 2, and only values equal under == share a
            // hash through this rule.
            return (int)x;
        }
    }
    /// <summary>
    /// GridType uses the plain layout: its integer value in 4 bytes at offset.
    /// </summary>
    public class GridTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids2.GridType> where TTypeResolver : ITypeResolver, new()
    {
        public GridTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.GridType value)
        {
            // Writes the GridType's integer at offset and returns the byte count for the caller to
            // advance by.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.GridType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Always reports 4 bytes and casts the integer to GridType as it stands.
            return (global::Gamelogic.Grids2.GridType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

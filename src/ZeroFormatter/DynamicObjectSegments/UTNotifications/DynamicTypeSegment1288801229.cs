/*
 * Converts two enum types to and from ZeroFormatter bytes, with a nullable form and an equality
 * comparer for one of them. JSONBinaryTag and Settings.ShowNotifications are each stored as their
 * 32-bit integer value in four bytes at the offset. The nullable JSONBinaryTag form adds a leading
 * presence flag, which gives a fixed five-byte slot. The comparer matches values with == and
 * hashes them by their integer value.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.UTNotifications
{
    using global::UTNotifications;


    /// <summary>
    /// Stores a JSONBinaryTag as its Int32 value in four bytes at offset, and Deserialize reports
    /// that same fixed width.
    /// </summary>
    public class JSONBinaryTagFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTNotifications.JSONBinaryTag>
        where TTypeResolver : ITypeResolver, new()
    {

        public JSONBinaryTagFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTNotifications.JSONBinaryTag value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTNotifications.JSONBinaryTag Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::UTNotifications.JSONBinaryTag)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable JSONBinaryTag takes a flag byte at offset and the Int32 at offset + 1, always
    /// five bytes.
    /// </summary>
    public class NullableJSONBinaryTagFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTNotifications.JSONBinaryTag>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableJSONBinaryTagFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTNotifications.JSONBinaryTag> value)
        {
            // The flag is written first in both cases; for example, a value of 4 gives true
            // followed by the integer 4.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null only the flag is written, and the buffer is still asked for room for
                // the whole slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTNotifications.JSONBinaryTag> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 whether or not a value follows, so the reader advances past the unused
            // bytes as well.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            return (global::UTNotifications.JSONBinaryTag)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Hashes JSONBinaryTag by its integer value, which keeps Equals and GetHashCode consistent.
    /// </summary>
    public class JSONBinaryTagEqualityComparer : IEqualityComparer<global::UTNotifications.JSONBinaryTag>
    {
        public JSONBinaryTagEqualityComparer()
        {
        }

        public bool Equals(global::UTNotifications.JSONBinaryTag x, global::UTNotifications.JSONBinaryTag y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTNotifications.JSONBinaryTag x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Writes a Settings.ShowNotifications as its Int32 value in four bytes, with no null flag.
    /// </summary>
    public class Settings_ShowNotificationsFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTNotifications.Settings.ShowNotifications>
        where TTypeResolver : ITypeResolver, new()
    {

        public Settings_ShowNotificationsFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTNotifications.Settings.ShowNotifications value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTNotifications.Settings.ShowNotifications Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the Int32 at offset and casts it back to the enum without checking its range.
            return (global::UTNotifications.Settings.ShowNotifications)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

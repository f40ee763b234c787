/*
 * Stores an optional VideoQualityLevel in a fixed five-byte slot: a presence flag in the byte at
 * offset, then the value as an Int32 at offset + 1. Serialize and Deserialize both count five
 * bytes whether or not a value is present, matching GetLength. At offset 6, the flag takes byte 6,
 * the value bytes 7 to 10, and the next item starts at 11.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableVideoQualityLevelFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.VideoQualityLevel>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.VideoQualityLevel> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No Int32 is written for a missing value, yet the buffer is grown to offset + 5
                // so the slot still spans five bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.VideoQualityLevel> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The value bytes are skipped here, while byteSize remains 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.VideoQualityLevel)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

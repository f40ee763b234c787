/*
 * Stores an optional LeaderboardStart in a fixed five-byte slot: a presence flag in the byte at
 * offset, then the value as an Int32 at offset + 1. Both methods count five bytes whether or not a
 * value is present, matching GetLength. At offset 4, the flag takes byte 4, the value bytes 5 to
 * 8, and the next item starts at 9.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableLeaderboardStartFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardStart>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardStart> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Without a value no Int32 is written, yet the buffer is grown to offset + 5 so
                // the slot still spans five bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardStart> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The four value bytes are not read here, but byteSize remains 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.LeaderboardStart)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

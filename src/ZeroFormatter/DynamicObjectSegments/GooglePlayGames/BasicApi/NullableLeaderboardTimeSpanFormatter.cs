/*
 * Stores an optional LeaderboardTimeSpan in a fixed five-byte slot: a presence flag in the byte at
 * offset, then the value as an Int32 at offset + 1. Serialize and Deserialize both count five
 * bytes whether or not a value is present, in line with GetLength. For offset 8, the flag sits at
 * 8, the value at 9 to 12, and the next item at 13.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableLeaderboardTimeSpanFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardTimeSpan>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardTimeSpan> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For a missing value the Int32 is not written, but the buffer is still grown to
                // offset + 5 to keep the fixed slot size.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardTimeSpan> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The value bytes are skipped, while byteSize still reports 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.LeaderboardTimeSpan)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

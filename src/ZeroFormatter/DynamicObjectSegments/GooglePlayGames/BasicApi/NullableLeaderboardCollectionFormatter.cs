/*
 * Stores an optional LeaderboardCollection in a fixed five-byte slot: a presence flag in the byte
 * at offset, then the value as an Int32 at offset + 1. Serialize returns 5 and Deserialize reports
 * 5 whether or not a value is present, so the slot size always matches GetLength. For offset 20,
 * the flag is at 20, the value at 21 to 24, and the next item at 25.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableLeaderboardCollectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardCollection>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardCollection> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When the value is missing, the Int32 is skipped, but the buffer is still grown
                // to offset + 5 so the fixed slot size holds.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.LeaderboardCollection> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag ends the read without touching the four value bytes; byteSize is
                // still 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.LeaderboardCollection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

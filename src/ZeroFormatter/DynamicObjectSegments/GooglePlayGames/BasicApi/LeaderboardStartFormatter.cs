/*
 * Writes and reads LeaderboardStart values as a fixed four-byte Int32 at a given buffer offset, so
 * a value read back at that offset casts to the same value that was written.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardStartFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.LeaderboardStart>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Must match the four bytes Serialize writes and the byteSize Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.LeaderboardStart value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.LeaderboardStart Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any int found in the buffer is cast without checking, so unnamed numbers come back
            // unchanged.
            return (global::GooglePlayGames.BasicApi.LeaderboardStart)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

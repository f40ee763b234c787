/*
 * Writes and reads LeaderboardTimeSpan values as a fixed four-byte Int32 at a given buffer offset,
 * so a value written and then read back at that offset is the same value.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardTimeSpanFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.LeaderboardTimeSpan>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // This fixed 4 must agree with the four bytes Serialize writes and the byteSize
            // Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.LeaderboardTimeSpan value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.LeaderboardTimeSpan Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast is not range-checked, so a stored int with no named member is still
            // returned.
            return (global::GooglePlayGames.BasicApi.LeaderboardTimeSpan)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

/*
 * Writes and reads LeaderboardCollection values as a fixed four-byte Int32 at a given buffer
 * offset, so writing a value and reading it back at the same offset yields the same value.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardCollectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.LeaderboardCollection>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // The fixed size of 4 has to match the bytes written by Serialize and the byteSize set
            // by Deserialize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.LeaderboardCollection value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.LeaderboardCollection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast is not range-checked, so a stored int with no named member is returned as
            // is.
            return (global::GooglePlayGames.BasicApi.LeaderboardCollection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

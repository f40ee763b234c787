/*
 * Writes and reads ResponseStatus values as a fixed four-byte Int32 at a given buffer offset, so a
 * value written and read back at that offset is unchanged.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class ResponseStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.ResponseStatus>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Must agree with the four bytes Serialize writes and the byteSize Deserialize
            // reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.ResponseStatus value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.ResponseStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored int is cast without a range check, so unnamed numbers come back
            // unchanged.
            return (global::GooglePlayGames.BasicApi.ResponseStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

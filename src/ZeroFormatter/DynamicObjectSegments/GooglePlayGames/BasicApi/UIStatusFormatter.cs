/*
 * Writes and reads UIStatus values as a fixed four-byte Int32 at a given buffer offset, so a value
 * written and read back at that offset is unchanged.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class UIStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.UIStatus>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Has to match the four bytes Serialize writes and Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.UIStatus value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.UIStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast is not range-checked, so a stored int with no named member is returned as
            // is.
            return (global::GooglePlayGames.BasicApi.UIStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

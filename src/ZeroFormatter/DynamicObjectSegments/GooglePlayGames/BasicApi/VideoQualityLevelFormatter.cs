/*
 * Writes and reads VideoQualityLevel values as a fixed four-byte Int32 at a given buffer offset,
 * so a value written and read back at that offset is unchanged.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class VideoQualityLevelFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.VideoQualityLevel>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // This fixed 4 must agree with the four bytes Serialize writes and the byteSize
            // Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.VideoQualityLevel value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.VideoQualityLevel Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any stored int, so a number with no named member comes back
            // unchanged.
            return (global::GooglePlayGames.BasicApi.VideoQualityLevel)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

/*
 * Writes and reads VideoCaptureMode values as a fixed four-byte Int32 at a given buffer offset, so
 * a value written and read back at that offset is unchanged.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class VideoCaptureModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.VideoCaptureMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // This fixed 4 must match the bytes Serialize writes and the byteSize Deserialize
            // sets.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.VideoCaptureMode value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.VideoCaptureMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any int in the buffer is cast without checking, so unnamed numbers pass through
            // unchanged.
            return (global::GooglePlayGames.BasicApi.VideoCaptureMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

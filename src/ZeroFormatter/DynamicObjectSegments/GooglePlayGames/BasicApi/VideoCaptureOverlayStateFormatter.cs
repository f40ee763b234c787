/*
 * Writes and reads VideoCaptureOverlayState values as a fixed four-byte Int32 at a given buffer
 * offset, so writing a value and reading it back at that offset gives the same value.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class VideoCaptureOverlayStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.VideoCaptureOverlayState>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // The fixed size of 4 has to agree with the bytes written by Serialize and the
            // byteSize set by Deserialize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.VideoCaptureOverlayState value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.VideoCaptureOverlayState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast is not range-checked, so a stored int with no named member is still
            // returned without an error.
            return (global::GooglePlayGames.BasicApi.VideoCaptureOverlayState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

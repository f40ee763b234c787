/*
 * Stores an optional UIStatus in a fixed five-byte slot: a presence flag in the byte at offset,
 * then the value as an Int32 at offset + 1. Serialize and Deserialize both count five bytes
 * whether or not a value is present, matching GetLength. At offset 2, the flag uses byte 2, the
 * value bytes 3 to 6, and the next item begins at 7.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableUIStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.UIStatus>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.UIStatus> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value the Int32 is skipped, yet the buffer is grown to offset + 5 so the
                // slot keeps its fixed length.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.UIStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The value bytes go unread here, but byteSize is still 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.UIStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

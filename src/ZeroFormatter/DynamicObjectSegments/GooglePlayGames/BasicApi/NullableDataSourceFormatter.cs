/*
 * Stores an optional DataSource in a fixed five-byte slot: a presence flag in the byte at offset,
 * then the value as an Int32 at offset + 1. Both Serialize and Deserialize count five bytes
 * whether or not a value is present, matching GetLength. At offset 0, the flag uses byte 0, the
 * value bytes 1 to 4, and the next item begins at 5.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class NullableDataSourceFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.DataSource>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.DataSource> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No Int32 is written for a missing value, but the buffer is still grown to offset
                // + 5 so the slot keeps its fixed size.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.DataSource> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The value bytes are left unread here, though byteSize stays 5.
                return null;
            }
            return (global::GooglePlayGames.BasicApi.DataSource)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

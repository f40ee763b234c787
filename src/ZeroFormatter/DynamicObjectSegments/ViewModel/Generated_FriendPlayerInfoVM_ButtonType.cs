/*
 * Converts FriendPlayerInfoVM.ButtonType values to and from bytes: the plain formatter stores the
 * enum's number as a 4-byte integer, and the nullable one stores a flag byte and then the same
 * integer, 5 bytes whether or not a value is present. Deserialize on each reports the same size
 * its GetLength returns. A comparer gives value equality and a number-based hash.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class FriendPlayerInfoVM_ButtonTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.FriendPlayerInfoVM.ButtonType> where TTypeResolver : ITypeResolver, new()
    {
        public FriendPlayerInfoVM_ButtonTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FriendPlayerInfoVM.ButtonType value)
        {
            // Passes the enum's numeric value to WriteInt32 and returns its result as the written
            // size.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.FriendPlayerInfoVM.ButtonType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is set before reading, always 4, matching GetLength.
            return (global::ViewModel.FriendPlayerInfoVM.ButtonType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableFriendPlayerInfoVM_ButtonTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.FriendPlayerInfoVM.ButtonType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableFriendPlayerInfoVM_ButtonTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Layout: flag at offset, integer at offset + 1 to offset + 4.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.FriendPlayerInfoVM.ButtonType> value)
        {
            // The flag is written first in both branches; Deserialize reads it first to choose its
            // path.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes nothing after the flag, but the buffer is still made to reach offset
                // + 5 so the reported 5 bytes exist.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.FriendPlayerInfoVM.ButtonType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Null comes back here; the four bytes after the flag are ignored.
                return default(global::System.Nullable<global::ViewModel.FriendPlayerInfoVM.ButtonType>);
            }
            return (global::ViewModel.FriendPlayerInfoVM.ButtonType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class FriendPlayerInfoVM_ButtonTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.FriendPlayerInfoVM.ButtonType>
    {
        public FriendPlayerInfoVM_ButtonTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.FriendPlayerInfoVM.ButtonType x, global::ViewModel.FriendPlayerInfoVM.ButtonType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.FriendPlayerInfoVM.ButtonType x)
        {
            // Equal values always give equal hashes.
            return (int)x;
        }
    }

}

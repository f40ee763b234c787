/*
 * Gives FriendVM.FriendState a fixed binary form: 4 bytes holding its number, or 5 bytes for the
 * nullable form, where a leading flag says whether those 4 bytes carry a value. GetLength and the
 * byteSize out of Deserialize hold the same constant on each formatter. A comparer compares and
 * hashes the enum by number.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class FriendVM_FriendStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.FriendVM.FriendState> where TTypeResolver : ITypeResolver, new()
    {
        public FriendVM_FriendStateFormatter()
        {
        }

        public override int? GetLength()
        {
            // Size is constant, so the space needed is known before any value is serialized.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FriendVM.FriendState value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.FriendVM.FriendState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No range check: the integer read is cast directly, defined member or not.
            return (global::ViewModel.FriendVM.FriendState)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableFriendVM_FriendStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.FriendVM.FriendState>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableFriendVM_FriendStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.FriendVM.FriendState> value)
        {
            // Writes the presence flag at offset; with a value, the integer follows at offset + 1,
            // so offset 0 puts it in bytes 1 to 4.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Without a value, capacity to offset + 5 still guarantees the full 5-byte slot
                // the method returns.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.FriendVM.FriendState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The same 5 bytes are consumed for null and non-null input.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::ViewModel.FriendVM.FriendState>);
            }
            return (global::ViewModel.FriendVM.FriendState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class FriendVM_FriendStateEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.FriendVM.FriendState>
    {
        public FriendVM_FriendStateEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.FriendVM.FriendState x, global::ViewModel.FriendVM.FriendState y)
        {
            // Plain enum equality on the underlying values.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.FriendVM.FriendState x)
        {
            return (int)x;
        }
    }

}

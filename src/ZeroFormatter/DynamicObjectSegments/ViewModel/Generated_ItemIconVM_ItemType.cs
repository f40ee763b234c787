/*
 * Stores ItemIconVM.ItemType as a 32-bit integer in a byte buffer, and its nullable form as a
 * boolean flag followed by that integer, with sizes fixed at 4 and 5 bytes. The sizes from
 * GetLength and from Deserialize's byteSize are the same constants per formatter. An equality
 * comparer matches and hashes the enum by value.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class ItemIconVM_ItemTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.ItemIconVM.ItemType> where TTypeResolver : ITypeResolver, new()
    {
        public ItemIconVM_ItemTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.ItemIconVM.ItemType value)
        {
            // The size written comes from WriteInt32; the value is cast to int first.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.ItemIconVM.ItemType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored number casts back, even one with no named member.
            return (global::ViewModel.ItemIconVM.ItemType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableItemIconVM_ItemTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.ItemIconVM.ItemType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableItemIconVM_ItemTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // 5 is 1 flag byte plus 4 integer bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.ItemIconVM.ItemType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null the value bytes are never written, so EnsureCapacity to offset + 5
                // keeps the slot as long as a present value's.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.ItemIconVM.ItemType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::ViewModel.ItemIconVM.ItemType>);
            }
            // Present case: the integer starts just after the flag byte.
            return (global::ViewModel.ItemIconVM.ItemType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class ItemIconVM_ItemTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.ItemIconVM.ItemType>
    {
        public ItemIconVM_ItemTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.ItemIconVM.ItemType x, global::ViewModel.ItemIconVM.ItemType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.ItemIconVM.ItemType x)
        {
            // The underlying number is the hash, so a member numbered 2 hashes to 2.
            return (int)x;
        }
    }

}

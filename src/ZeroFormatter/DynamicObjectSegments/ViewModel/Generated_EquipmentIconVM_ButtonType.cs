/*
 * Writes and reads the EquipmentIconVM.ButtonType enum as a 32-bit integer at a given buffer
 * offset, with a nullable formatter that puts a one-byte presence flag before that integer. Sizes
 * are constants, 4 and 5 bytes, repeated in Deserialize's byteSize. The comparer treats two values
 * as equal when their enum values match and hashes by their numeric value.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class EquipmentIconVM_ButtonTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.EquipmentIconVM.ButtonType> where TTypeResolver : ITypeResolver, new()
    {
        public EquipmentIconVM_ButtonTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Every member takes exactly 4 bytes, the same count Deserialize reports in byteSize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.EquipmentIconVM.ButtonType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.EquipmentIconVM.ButtonType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads 4 bytes at offset and casts them; a number outside the declared members still
            // comes back as that number.
            return (global::ViewModel.EquipmentIconVM.ButtonType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableEquipmentIconVM_ButtonTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.EquipmentIconVM.ButtonType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableEquipmentIconVM_ButtonTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.EquipmentIconVM.ButtonType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer goes one byte after the flag, so a present value fills offset
                // through offset + 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Absent values still claim the value bytes: capacity is ensured up to offset + 5
                // so the 5-byte size returned below holds.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.EquipmentIconVM.ButtonType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::ViewModel.EquipmentIconVM.ButtonType>);
            }
            // Only reached when the flag is true; reads the integer after the flag.
            return (global::ViewModel.EquipmentIconVM.ButtonType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class EquipmentIconVM_ButtonTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.EquipmentIconVM.ButtonType>
    {
        public EquipmentIconVM_ButtonTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.EquipmentIconVM.ButtonType x, global::ViewModel.EquipmentIconVM.ButtonType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.EquipmentIconVM.ButtonType x)
        {
            // Hashing by the underlying number keeps hashes equal whenever Equals returns true.
            return (int)x;
        }
    }

}

/*
 * Turns PanelEquipmentInfoVM.PanelType into bytes and back. The non-nullable formatter writes the
 * enum as one 4-byte integer; the nullable one writes a presence flag and then that integer, 5
 * bytes in all even for null. Each Deserialize sets byteSize to its formatter's GetLength
 * constant, and a comparer provides equality and hashing by the enum's number.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class PanelEquipmentInfoVM_PanelTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.PanelEquipmentInfoVM.PanelType> where TTypeResolver : ITypeResolver, new()
    {
        public PanelEquipmentInfoVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed width: every value is 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelEquipmentInfoVM.PanelType value)
        {
            // Returns WriteInt32's count for the 4-byte integer written at offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelEquipmentInfoVM.PanelType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize above is fixed; the cast does not check the number against the members.
            return (global::ViewModel.PanelEquipmentInfoVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullablePanelEquipmentInfoVM_PanelTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelEquipmentInfoVM.PanelType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePanelEquipmentInfoVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelEquipmentInfoVM.PanelType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // The flag is already at offset; this branch decides whether offset + 1 gets a value.
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value, EnsureCapacity to offset + 5 keeps the null slot at the same 5
                // bytes, so a value at offset 20 and a null at offset 20 both end at 25.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelEquipmentInfoVM.PanelType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null and skips the integer.
                return default(global::System.Nullable<global::ViewModel.PanelEquipmentInfoVM.PanelType>);
            }
            return (global::ViewModel.PanelEquipmentInfoVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class PanelEquipmentInfoVM_PanelTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelEquipmentInfoVM.PanelType>
    {
        public PanelEquipmentInfoVM_PanelTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelEquipmentInfoVM.PanelType x, global::ViewModel.PanelEquipmentInfoVM.PanelType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelEquipmentInfoVM.PanelType x)
        {
            return (int)x;
        }
    }

}

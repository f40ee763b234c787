/*
 * Serializes PanelEquipmentSelectVM.PanelType as a 4-byte integer, and its nullable form as a
 * one-byte presence flag plus that integer, always 5 bytes. Each formatter's GetLength constant
 * equals the byteSize its Deserialize reports. The equality comparer compares values directly and
 * uses the enum's number as the hash.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class PanelEquipmentSelectVM_PanelTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.PanelEquipmentSelectVM.PanelType> where TTypeResolver : ITypeResolver, new()
    {
        public PanelEquipmentSelectVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Matches byteSize = 4 in Deserialize below.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelEquipmentSelectVM.PanelType value)
        {
            // Cast to int, then written at offset; WriteInt32's result is returned as the size.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelEquipmentSelectVM.PanelType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // A number outside the named members is still returned as that enum value.
            return (global::ViewModel.PanelEquipmentSelectVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullablePanelEquipmentSelectVM_PanelTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelEquipmentSelectVM.PanelType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePanelEquipmentSelectVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant for both present and null values.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelEquipmentSelectVM.PanelType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes only the flag, yet the buffer is still made to reach offset + 5, so
                // a reader skipping 5 bytes stays inside it; offset 8 leaves bytes 9 to 12
                // unwritten.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelEquipmentSelectVM.PanelType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::ViewModel.PanelEquipmentSelectVM.PanelType>);
            }
            // Reached for a true flag; reads the integer at offset + 1.
            return (global::ViewModel.PanelEquipmentSelectVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class PanelEquipmentSelectVM_PanelTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelEquipmentSelectVM.PanelType>
    {
        public PanelEquipmentSelectVM_PanelTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelEquipmentSelectVM.PanelType x, global::ViewModel.PanelEquipmentSelectVM.PanelType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelEquipmentSelectVM.PanelType x)
        {
            // Values equal by Equals always share a hash.
            return (int)x;
        }
    }

}

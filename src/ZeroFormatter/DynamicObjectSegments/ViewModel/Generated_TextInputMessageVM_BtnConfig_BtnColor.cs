/*
 * Provides the binary form of the TextInputMessageVM.BtnConfig.BtnColor enum: a 4-byte integer for
 * plain values, and for nullable values a flag byte followed by that integer, 5 bytes whether or
 * not a value is present. GetLength on each formatter returns the same constant its Deserialize
 * places in byteSize. The comparer gives equality and hashing by the enum's number.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class TextInputMessageVM_BtnConfig_BtnColorFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor> where TTypeResolver : ITypeResolver, new()
    {
        public TextInputMessageVM_BtnConfig_BtnColorFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor value)
        {
            // Writes the value's number at offset and returns what WriteInt32 reports as written.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the 4 bytes at offset; byteSize is 4 for every value.
            return (global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableTextInputMessageVM_BtnConfig_BtnColorFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableTextInputMessageVM_BtnConfig_BtnColorFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor> value)
        {
            // Presence flag first, true for a value and false for null.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value bytes sit at offset + 1 through offset + 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null leaves the value bytes unwritten, but the buffer is made to reach offset +
                // 5 to match the returned size.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // False means null; the integer after it is not read.
            if (!hasValue)
            {
                return default(global::System.Nullable<global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor>);
            }
            return (global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class TextInputMessageVM_BtnConfig_BtnColorEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor>
    {
        public TextInputMessageVM_BtnConfig_BtnColorEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor x, global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor y)
        {
            // Direct comparison of the two enum values.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.TextInputMessageVM.BtnConfig.BtnColor x)
        {
            return (int)x;
        }
    }

}

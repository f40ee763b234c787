/*
 * Encodes the BattleCharacterViewCommand.ActionType enum in a byte buffer in two forms: a fixed
 * 4-byte integer, and a nullable form of 5 bytes made of a presence flag followed by that integer.
 * Each formatter's GetLength constant matches the byteSize its Deserialize reports, so fixed
 * offsets stay valid. An equality comparer for the enum compares and hashes by the underlying
 * number.
 */
using System;
using System.Collections.Generic;

using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.View
{
    public class BattleCharacterViewCommand_ActionTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::View.BattleCharacterViewCommand.ActionType> where TTypeResolver : ITypeResolver, new()
    {
        public BattleCharacterViewCommand_ActionTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::View.BattleCharacterViewCommand.ActionType value)
        {
            // Returns whatever WriteInt32 reports for the write at offset; bytes is passed by ref
            // so the helper can replace the array.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::View.BattleCharacterViewCommand.ActionType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any 32-bit number, including one that names no member of the enum.
            return (global::View.BattleCharacterViewCommand.ActionType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableBattleCharacterViewCommand_ActionTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::View.BattleCharacterViewCommand.ActionType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullableBattleCharacterViewCommand_ActionTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::View.BattleCharacterViewCommand.ActionType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null only the flag byte is written, but the buffer is still made to reach
                // offset + 5 so the slot spans the full 5 bytes; at offset 10 the flag is byte 10,
                // bytes 11 to 14 stay unwritten and the next field starts at 15.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::View.BattleCharacterViewCommand.ActionType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag yields null without reading the four value bytes after it.
            if (!hasValue)
            {
                return default(global::System.Nullable<global::View.BattleCharacterViewCommand.ActionType>);
            }
            return (global::View.BattleCharacterViewCommand.ActionType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class BattleCharacterViewCommand_ActionTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::View.BattleCharacterViewCommand.ActionType>
    {
        public BattleCharacterViewCommand_ActionTypeEqualityComparer()
        {
        }

        public bool Equals(global::View.BattleCharacterViewCommand.ActionType x, global::View.BattleCharacterViewCommand.ActionType y)
        {
            return x == y;
        }

        public int GetHashCode(global::View.BattleCharacterViewCommand.ActionType x)
        {
            return (int)x;
        }
    }

}

/*
 * Serializes the Poison enum for ZeroFormatter as its Int32 value in a fixed 4-byte slot. Poison?
 * is written as a boolean marker byte plus that slot, 5 bytes in total. In each formatter,
 * Serialize and Deserialize agree with the size GetLength declares, so the read position advances
 * by the same amount that was written. The comparer gives Poison an equality test and a hash built
 * on the same integer.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Extensions.Examples
{
    using System;
    using System.Collections.Generic;

    public class PoisonFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Extensions.Examples.Poison>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PoisonFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Extensions.Examples.Poison value)
        {
            // WriteInt32 both stores the value and supplies the return value, the number of bytes
            // this field takes.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::Gamelogic.Extensions.Examples.Poison Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Gamelogic.Extensions.Examples.Poison)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullablePoisonFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Extensions.Examples.Poison>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePoisonFormatter()
        {
        }

        public override int? GetLength()
        {
            // Five bytes: index 0 holds HasValue and indexes 1 to 4 hold the integer.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Extensions.Examples.Poison> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer is written only when a value exists, and offset + 1 skips the flag
                // byte.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Extensions.Examples.Poison> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // An absent value returns null early, and the integer bytes are never decoded in that
            // case.
            if (!hasValue) return null;
            return (global::Gamelogic.Extensions.Examples.Poison)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class PoisonEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Extensions.Examples.Poison>
    {
        public PoisonEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Extensions.Examples.Poison x, global::Gamelogic.Extensions.Examples.Poison y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Extensions.Examples.Poison x)
        {
            // Equal Poison values share their integer and therefore their hash.
            return (global::System.Int32)x;
        }
    }
}

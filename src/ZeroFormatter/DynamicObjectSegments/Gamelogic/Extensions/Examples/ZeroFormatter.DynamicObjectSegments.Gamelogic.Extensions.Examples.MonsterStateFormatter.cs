/*
 * Maps the MonsterState enum to a 4-byte Int32 for ZeroFormatter and back. A second formatter
 * handles MonsterState? by writing a presence byte followed by the same 4 bytes, so both forms
 * have a constant size. The companion comparer tests equality and hashes on that same integer
 * value.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Extensions.Examples
{
    using System;
    using System.Collections.Generic;

    public class MonsterStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Extensions.Examples.MonsterState>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public MonsterStateFormatter()
        {
        }

        public override int? GetLength()
        {
            // A constant size lets the caller reserve exactly 4 bytes for this field, and
            // Deserialize reports the same count.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Extensions.Examples.MonsterState value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::Gamelogic.Extensions.Examples.MonsterState Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the Int32 at offset and casts it back; no range check is made, so unknown
            // numbers pass through unchanged.
            return (global::Gamelogic.Extensions.Examples.MonsterState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableMonsterStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Extensions.Examples.MonsterState>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableMonsterStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Extensions.Examples.MonsterState> value)
        {
            // The flag goes first, at offset, and the integer follows at offset + 1, and
            // Deserialize reads them in that order.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // Reserving space up to offset + 5 on the null path keeps the encoded width at 5,
                // matching GetLength and the returned count.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Extensions.Examples.MonsterState> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // This is set before the flag is read so that the null return below also reports the
            // full 5 bytes as consumed.
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (global::Gamelogic.Extensions.Examples.MonsterState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class MonsterStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Extensions.Examples.MonsterState>
    {
        public MonsterStateEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Extensions.Examples.MonsterState x, global::Gamelogic.Extensions.Examples.MonsterState y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Extensions.Examples.MonsterState x)
        {
            // The underlying integer serves as the hash, so values that compare equal always hash
            // alike.
            return (global::System.Int32)x;
        }
    }
}

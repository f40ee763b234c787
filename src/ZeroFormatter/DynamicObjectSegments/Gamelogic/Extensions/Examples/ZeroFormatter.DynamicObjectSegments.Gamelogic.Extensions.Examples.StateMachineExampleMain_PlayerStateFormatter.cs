/*
 * Provides ZeroFormatter encoding for StateMachineExampleMain.PlayerState, a nested enum. The
 * non-nullable formatter writes and reads its integer value as 4 bytes at a given offset. The
 * nullable formatter writes a HasValue byte first and the integer after it, taking 5 bytes either
 * way. Because the sizes are constant, each Deserialize reports byteSize without inspecting the
 * data, and the comparer matches values with == and hashes them by their integer.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Extensions.Examples
{
    using System;
    using System.Collections.Generic;

    public class StateMachineExampleMain_PlayerStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public StateMachineExampleMain_PlayerStateFormatter()
        {
        }

        public override int? GetLength()
        {
            // This must stay equal to the 4 assigned to byteSize in Deserialize, or the read and
            // write positions drift apart.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Whatever integer is stored becomes the PlayerState result, whether or not it names a
            // member.
            return (global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableStateMachineExampleMain_PlayerStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableStateMachineExampleMain_PlayerStateFormatter()
        {
        }

        public override int? GetLength()
        {
            // The nullable form is fixed at 5 bytes, one more than the plain form, to hold the
            // flag.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // For offset 20 the flag is written at 20 and the integer at bytes 21 through 24.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // The null branch still sizes the buffer to offset + 5, so the returned 5 also
                // holds true for the buffer's length.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A stored false ends the read with null, though 5 bytes are still counted as
            // consumed.
            if (!hasValue) return null;
            return (global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class StateMachineExampleMain_PlayerStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState>
    {
        public StateMachineExampleMain_PlayerStateEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState x, global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState y)
        {
            // Compares the two values directly as enum values.
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Extensions.Examples.StateMachineExampleMain.PlayerState x)
        {
            return (global::System.Int32)x;
        }
    }
}

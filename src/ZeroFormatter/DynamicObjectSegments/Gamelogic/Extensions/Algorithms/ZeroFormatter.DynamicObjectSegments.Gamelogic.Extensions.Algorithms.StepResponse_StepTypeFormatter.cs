/*
 * Converts the StepResponse.StepType enum to and from ZeroFormatter's fixed-width binary form. The
 * plain formatter stores the value as a 4-byte Int32. The nullable formatter puts a one-byte
 * presence flag before those same 4 bytes. Each formatter reports a constant size from GetLength,
 * and the comparer tests and hashes StepType by the integer the formatters write.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Extensions.Algorithms
{
    using System;
    using System.Collections.Generic;

    public class StepResponse_StepTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Extensions.Algorithms.StepResponse.StepType>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public StepResponse_StepTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // This 4 matches the single Int32 that Serialize writes and the byteSize that
            // Deserialize reports, so all three must change together.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Extensions.Algorithms.StepResponse.StepType value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::Gamelogic.Extensions.Algorithms.StepResponse.StepType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The C# cast accepts any stored integer, so a number with no named StepType member
            // comes back as that raw value instead of failing.
            return (global::Gamelogic.Extensions.Algorithms.StepResponse.StepType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableStepResponse_StepTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Extensions.Algorithms.StepResponse.StepType>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableStepResponse_StepTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Extensions.Algorithms.StepResponse.StepType> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // When the value is null nothing is written after the flag, but the buffer still
                // grows to offset + 5 so the next field starts where GetLength says; for offset 8
                // the flag sits at 8 and the next field begins at 13.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Extensions.Algorithms.StepResponse.StepType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag yields null while byteSize stays 5, so the four trailing bytes are
            // skipped unread.
            if (!hasValue) return null;
            return (global::Gamelogic.Extensions.Algorithms.StepResponse.StepType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class StepResponse_StepTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Extensions.Algorithms.StepResponse.StepType>
    {
        public StepResponse_StepTypeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Extensions.Algorithms.StepResponse.StepType x, global::Gamelogic.Extensions.Algorithms.StepResponse.StepType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Extensions.Algorithms.StepResponse.StepType x)
        {
            return (global::System.Int32)x;
        }
    }
}

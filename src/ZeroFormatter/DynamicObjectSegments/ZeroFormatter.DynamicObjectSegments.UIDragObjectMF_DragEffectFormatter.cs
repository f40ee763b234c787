/*
 * Serializes UIDragObjectMF.DragEffect, an enum nested in UIDragObjectMF, as a 4-byte integer for
 * ZeroFormatter. Its nullable form is a 1-byte HasValue flag with that integer at the next offset.
 * In each formatter, GetLength, the return value of Serialize and the byteSize from Deserialize
 * agree on one constant, 4 or 5. The equality comparer works directly on the enum values.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class UIDragObjectMF_DragEffectFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIDragObjectMF.DragEffect>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UIDragObjectMF_DragEffectFormatter()
        {
        }

        public override int? GetLength()
        {
            // This is the same 4 that Serialize returns through WriteInt32 and that Deserialize
            // puts in byteSize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UIDragObjectMF.DragEffect value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::UIDragObjectMF.DragEffect Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The value is read from the same offset it was written at, since nothing precedes it
            // in the plain form.
            return (global::UIDragObjectMF.DragEffect)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUIDragObjectMF_DragEffectFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UIDragObjectMF.DragEffect>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUIDragObjectMF_DragEffectFormatter()
        {
        }

        public override int? GetLength()
        {
            // The width includes the flag byte, so it is 5 even for a null.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UIDragObjectMF.DragEffect> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // For example, at offset 0 the flag goes in byte 0 and the integer in bytes 1 to
                // 4, ending at 5.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::UIDragObjectMF.DragEffect> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag reads false, null is returned and the integer slot is not read.
            if (!hasValue) return null;
            return (global::UIDragObjectMF.DragEffect)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class UIDragObjectMF_DragEffectEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UIDragObjectMF.DragEffect>
    {
        public UIDragObjectMF_DragEffectEqualityComparer()
        {
        }

        public bool Equals(global::UIDragObjectMF.DragEffect x, global::UIDragObjectMF.DragEffect y)
        {
            return x == y;
        }

        public int GetHashCode(global::UIDragObjectMF.DragEffect x)
        {
            // Equal values give equal hashes because both follow from the same integer.
            return (global::System.Int32)x;
        }
    }
}

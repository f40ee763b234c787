/*
 * Encodes the global TKGestureRecognizerState enum for ZeroFormatter as a bare 4-byte Int32. The
 * nullable variant writes a flag byte recording HasValue, followed by that Int32. The nullable
 * formatter always advances by 5 bytes, reserving the integer slot even when the value is null. An
 * IEqualityComparer over the same enum uses the integer for both equality and hashing.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class TKGestureRecognizerStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::TKGestureRecognizerState>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public TKGestureRecognizerStateFormatter()
        {
        }

        public override int? GetLength()
        {
            // Declaring a known size tells the caller this field never varies in width.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::TKGestureRecognizerState value)
        {
            // The cast yields the enum's integer value, which is what gets stored in the buffer.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::TKGestureRecognizerState Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // There is no validation: the integer read here is cast straight back to the enum.
            return (global::TKGestureRecognizerState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableTKGestureRecognizerStateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::TKGestureRecognizerState>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableTKGestureRecognizerStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::TKGestureRecognizerState> value)
        {
            // This is written before the branch so the reader always finds the flag at offset,
            // whatever the value.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::TKGestureRecognizerState> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // The null path returns without reading offset + 1.
            if (!hasValue) return null;
            return (global::TKGestureRecognizerState)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class TKGestureRecognizerStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::TKGestureRecognizerState>
    {
        public TKGestureRecognizerStateEqualityComparer()
        {
        }

        public bool Equals(global::TKGestureRecognizerState x, global::TKGestureRecognizerState y)
        {
            return x == y;
        }

        public int GetHashCode(global::TKGestureRecognizerState x)
        {
            // The hash is the integer itself, which keeps it consistent with == in Equals.
            return (global::System.Int32)x;
        }
    }
}

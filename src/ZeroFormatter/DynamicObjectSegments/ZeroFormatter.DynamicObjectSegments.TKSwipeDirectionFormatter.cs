/*
 * Reads and writes TKSwipeDirection in ZeroFormatter's fixed-length style, storing its integer
 * value in 4 bytes. TKSwipeDirection? adds a leading presence byte, for a constant 5 bytes.
 * Deserialize in both formatters sets byteSize from those same constants, so the caller's offset
 * moves forward by the same amount on write and read. The comparer supplies equality and hashing
 * for the enum from its integer value.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class TKSwipeDirectionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::TKSwipeDirection>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public TKSwipeDirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            // The plain form takes exactly the 4 bytes of one Int32.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::TKSwipeDirection value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::TKSwipeDirection Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer is cast back whole, so any stored value, including one not defined in
            // TKSwipeDirection, is returned as is.
            return (global::TKSwipeDirection)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableTKSwipeDirectionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::TKSwipeDirection>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableTKSwipeDirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::TKSwipeDirection> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // Without this, a null written at the end of the buffer could leave the array
                // shorter than the 5 bytes reported.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Returned unconditionally, so a null and a non-null value occupy the same width.
            return 5;
        }

        public override global::System.Nullable<global::TKSwipeDirection> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Set ahead of the flag check because the early null return must still report 5.
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (global::TKSwipeDirection)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class TKSwipeDirectionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::TKSwipeDirection>
    {
        public TKSwipeDirectionEqualityComparer()
        {
        }

        public bool Equals(global::TKSwipeDirection x, global::TKSwipeDirection y)
        {
            return x == y;
        }

        public int GetHashCode(global::TKSwipeDirection x)
        {
            // Returning the integer gives two members distinct hashes whenever their integers
            // differ.
            return (global::System.Int32)x;
        }
    }
}

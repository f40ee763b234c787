/*
 * Handles the ZeroFormatter encoding of UIPanelFadeIn.Mode and Mode?. Mode is stored as its Int32
 * value in 4 bytes. Mode? is stored as a HasValue byte followed by that Int32, 5 bytes in all.
 * Writes and reads share the layout and the byte count, so a change to either formatter's layout
 * must be mirrored in its GetLength and Deserialize. A comparer over Mode tests and hashes by the
 * integer value.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class UIPanelFadeIn_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIPanelFadeIn.Mode>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UIPanelFadeIn_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // The size is fixed at 4, so the caller can rely on it before any value is serialized.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UIPanelFadeIn.Mode value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::UIPanelFadeIn.Mode Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The stored integer is cast straight back to Mode without checking that it names a
            // member.
            return (global::UIPanelFadeIn.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUIPanelFadeIn_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UIPanelFadeIn.Mode>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUIPanelFadeIn_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UIPanelFadeIn.Mode> value)
        {
            // The flag at offset holds HasValue and is written in both branches.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // For null, EnsureCapacity grows bytes, which is passed by ref, so the slot up to
                // offset + 5 exists even though nothing is written into it.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::UIPanelFadeIn.Mode> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // Only reached when the flag was true, and the integer is read one byte past the flag.
            return (global::UIPanelFadeIn.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class UIPanelFadeIn_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UIPanelFadeIn.Mode>
    {
        public UIPanelFadeIn_ModeEqualityComparer()
        {
        }

        public bool Equals(global::UIPanelFadeIn.Mode x, global::UIPanelFadeIn.Mode y)
        {
            return x == y;
        }

        public int GetHashCode(global::UIPanelFadeIn.Mode x)
        {
            // Hashing by the integer matches Equals, which compares the same values.
            return (global::System.Int32)x;
        }
    }
}

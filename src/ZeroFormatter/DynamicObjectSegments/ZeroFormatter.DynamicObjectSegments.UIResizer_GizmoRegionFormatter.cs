/*
 * Writes UIResizer.GizmoRegion as a 4-byte Int32 through ZeroFormatter's BinaryUtil and reads it
 * back by casting. GizmoRegion? is handled as a flag byte followed by that Int32. The nullable
 * layout is padded to 5 bytes when the value is missing, so its size never depends on the data.
 * The comparer gives GizmoRegion value equality and an integer hash.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class UIResizer_GizmoRegionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UIResizer.GizmoRegion>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UIResizer_GizmoRegionFormatter()
        {
        }

        public override int? GetLength()
        {
            // The plain value always takes exactly 4 bytes.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UIResizer.GizmoRegion value)
        {
            // The enum's integer is stored at offset, and the byte count from WriteInt32 becomes
            // the return value.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::UIResizer.GizmoRegion Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::UIResizer.GizmoRegion)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUIResizer_GizmoRegionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UIResizer.GizmoRegion>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUIResizer_GizmoRegionFormatter()
        {
        }

        public override int? GetLength()
        {
            // One flag byte plus four value bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UIResizer.GizmoRegion> value)
        {
            // The flag is written first so Deserialize can decide from one byte whether to read
            // further.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // For a value at offset 12, the next field begins at 17 in both branches.
            return 5;
        }

        public override global::System.Nullable<global::UIResizer.GizmoRegion> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            // offset + 1 skips the flag to reach the integer.
            return (global::UIResizer.GizmoRegion)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class UIResizer_GizmoRegionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UIResizer.GizmoRegion>
    {
        public UIResizer_GizmoRegionEqualityComparer()
        {
        }

        public bool Equals(global::UIResizer.GizmoRegion x, global::UIResizer.GizmoRegion y)
        {
            return x == y;
        }

        public int GetHashCode(global::UIResizer.GizmoRegion x)
        {
            // The integer value serves as the hash, so equal regions hash the same.
            return (global::System.Int32)x;
        }
    }
}

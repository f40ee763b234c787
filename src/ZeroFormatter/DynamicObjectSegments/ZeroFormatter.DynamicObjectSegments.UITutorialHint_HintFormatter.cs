/*
 * Converts UITutorialHint.Hint to and from ZeroFormatter bytes. A plain Hint occupies one 4-byte
 * Int32 slot, and a Hint? occupies a HasValue byte plus that slot. Each Deserialize assigns
 * byteSize first and then reads, so the caller learns how far to advance even when the nullable
 * read returns null. The comparer checks equality with == and hashes by the integer.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;

    public class UITutorialHint_HintFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UITutorialHint.Hint>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UITutorialHint_HintFormatter()
        {
        }

        public override int? GetLength()
        {
            // This matches the single WriteInt32 in Serialize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UITutorialHint.Hint value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (global::System.Int32)value);
        }

        public override global::UITutorialHint.Hint Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any integer found at offset, whether or not it names a Hint member, becomes the
            // result.
            return (global::UITutorialHint.Hint)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUITutorialHint_HintFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UITutorialHint.Hint>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUITutorialHint_HintFormatter()
        {
        }

        public override int? GetLength()
        {
            // A constant 5, the width of both the null and the non-null encodings.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UITutorialHint.Hint> value)
        {
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer follows the flag at offset + 1.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (global::System.Int32)value.Value);
            }
            else
            {
                // Ensures bytes is at least offset + 5 long, keeping the null case as wide as the
                // non-null one.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::UITutorialHint.Hint> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null immediately, and the trailing 4 bytes are left unread.
            if (!hasValue) return null;
            return (global::UITutorialHint.Hint)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class UITutorialHint_HintEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UITutorialHint.Hint>
    {
        public UITutorialHint_HintEqualityComparer()
        {
        }

        public bool Equals(global::UITutorialHint.Hint x, global::UITutorialHint.Hint y)
        {
            return x == y;
        }

        public int GetHashCode(global::UITutorialHint.Hint x)
        {
            // The underlying integer is the hash, which keeps it consistent with Equals.
            return (global::System.Int32)x;
        }
    }
}

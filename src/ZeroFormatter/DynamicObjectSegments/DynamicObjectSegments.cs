/*
 * Binary formatters and equality comparers for six enum types, each handled by the same three
 * classes. The first formatter stores the enum as its Int32 number in 4 bytes. The nullable
 * formatter stores a 1-byte has-value flag followed by a 4-byte number slot, 5 bytes in all
 * whether or not a value is present. The comparer tests with == and hashes to the integer value.
 * Each formatter returns a fixed length from GetLength that matches the byteSize its Deserialize
 * reports (4 or 5), so a reader can step over a value by a constant stride without decoding it.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

// NOTE:Formatterが一緒になったクラスはnamespaceを合わせる必要があります。
namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// Stores a LanguageCode as a bare Int32 at offset, with no flag or header, so this form cannot
    /// represent null; NullableLanguageCodeFormatter below covers that case.
    /// </summary>
    public class LanguageCodeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::LanguageCode>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public LanguageCodeFormatter()
    {
    }

    /// <summary>
    /// A non-null length marks the encoding as fixed-size: 4 bytes, the width of the Int32 that
    /// Serialize writes and the byteSize that Deserialize reports.
    /// </summary>
    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::LanguageCode value)
    {
        // The enum is cast to its Int32 number, and WriteInt32's return value is passed straight
        // through as the count of bytes written.
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::LanguageCode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // The cast back accepts any Int32, so a stored number that names no LanguageCode member
        // still comes back as a LanguageCode holding that number.
        return (global::LanguageCode)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// Slot layout: the byte at offset is the has-value flag and bytes offset+1 to offset+4 hold the
/// Int32. For example, a value written at offset 10 puts the flag at 10 and the number at 11–14,
/// and the next value starts at 15.
/// </summary>
public class NullableLanguageCodeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::LanguageCode?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableLanguageCodeFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::LanguageCode? value)
    {
        // The flag is written first in both branches so that Deserialize can decide from that one
        // byte whether to read the number.
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            // For null, nothing follows the flag, but the buffer is still made large enough for
            // the whole 5-byte slot, so the 5 returned below matches the space that exists.
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::LanguageCode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        // byteSize is 5 even for null, because the 4 number bytes are reserved in the slot and the
        // caller must step over them.
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        if (!hasValue)
        {
            return null;
        }

        return (global::LanguageCode?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// Equal values always get equal hashes here, because the hash is the enum's own number; for
/// example, a member numbered 7 hashes to 7.
/// </summary>
public class LanguageCodeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::LanguageCode>
{
    public LanguageCodeEqualityComparer()
    {
    }

    public bool Equals(global::LanguageCode x, global::LanguageCode y)
    {
        return x == y;
    }

    public int GetHashCode(global::LanguageCode x)
    {
        return (int)x;
    }
}

    /// <summary>
    /// Uses the same 4-byte Int32 encoding as LanguageCodeFormatter, applied to
    /// TweenLetters.AnimationLetterOrder.
    /// </summary>
    public class TweenLetters_AnimationLetterOrderFormatter<TTypeResolver> : Formatter<TTypeResolver, global::TweenLetters.AnimationLetterOrder>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public TweenLetters_AnimationLetterOrderFormatter()
    {
    }

    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::TweenLetters.AnimationLetterOrder value)
    {
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::TweenLetters.AnimationLetterOrder Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        return (global::TweenLetters.AnimationLetterOrder)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// Uses the same fixed 5-byte flag-plus-Int32 slot as NullableLanguageCodeFormatter.
/// </summary>
public class NullableTweenLetters_AnimationLetterOrderFormatter<TTypeResolver> : Formatter<TTypeResolver, global::TweenLetters.AnimationLetterOrder?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableTweenLetters_AnimationLetterOrderFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::TweenLetters.AnimationLetterOrder? value)
    {
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::TweenLetters.AnimationLetterOrder? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        // A false flag returns null without reading offset+1, so whatever bytes sit in the
        // unwritten number slot are ignored.
        if (!hasValue)
        {
            return null;
        }

        return (global::TweenLetters.AnimationLetterOrder?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// Equality and hash come straight from the numeric value, which is the same Int32 the formatters
/// above store.
/// </summary>
public class TweenLetters_AnimationLetterOrderEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::TweenLetters.AnimationLetterOrder>
{
    public TweenLetters_AnimationLetterOrderEqualityComparer()
    {
    }

    public bool Equals(global::TweenLetters.AnimationLetterOrder x, global::TweenLetters.AnimationLetterOrder y)
    {
        return x == y;
    }

    public int GetHashCode(global::TweenLetters.AnimationLetterOrder x)
    {
        return (int)x;
    }
}

    /// <summary>
    /// Stores AnimatedNumber.Format as its Int32 number in 4 bytes at offset, with no length
    /// prefix.
    /// </summary>
    public class AnimatedNumber_FormatFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimatedNumber.Format>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public AnimatedNumber_FormatFormatter()
    {
    }

    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::AnimatedNumber.Format value)
    {
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::AnimatedNumber.Format Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        return (global::AnimatedNumber.Format)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// The nullable form uses a fixed 5-byte slot. For example, null written at offset 0 sets byte 0 to
/// false and leaves bytes 1–4 unwritten, yet the call still returns 5.
/// </summary>
public class NullableAnimatedNumber_FormatFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimatedNumber.Format?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableAnimatedNumber_FormatFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::AnimatedNumber.Format? value)
    {
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::AnimatedNumber.Format? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        if (!hasValue)
        {
            return null;
        }

        return (global::AnimatedNumber.Format?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// Compares AnimatedNumber.Format values with == and hashes each to its integer value.
/// </summary>
public class AnimatedNumber_FormatEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::AnimatedNumber.Format>
{
    public AnimatedNumber_FormatEqualityComparer()
    {
    }

    public bool Equals(global::AnimatedNumber.Format x, global::AnimatedNumber.Format y)
    {
        return x == y;
    }

    public int GetHashCode(global::AnimatedNumber.Format x)
    {
        return (int)x;
    }
}

    /// <summary>
    /// Uses the 4-byte Int32 encoding for Interpolate.EaseType; a number outside the defined
    /// members round-trips unchanged through the casts.
    /// </summary>
    public class Interpolate_EaseTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Interpolate.EaseType>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public Interpolate_EaseTypeFormatter()
    {
    }

    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::Interpolate.EaseType value)
    {
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::Interpolate.EaseType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        return (global::Interpolate.EaseType)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// The flag byte comes first, then the Int32 at offset+1; the total is always 5 bytes, as GetLength
/// states.
/// </summary>
public class NullableInterpolate_EaseTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Interpolate.EaseType?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableInterpolate_EaseTypeFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::Interpolate.EaseType? value)
    {
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::Interpolate.EaseType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        if (!hasValue)
        {
            return null;
        }

        // The Int32 read from offset+1 is cast to the nullable enum, so the result is non-null
        // whenever the flag byte was true.
        return (global::Interpolate.EaseType?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// The hash equals the EaseType's number, matching the value the formatters write.
/// </summary>
public class Interpolate_EaseTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Interpolate.EaseType>
{
    public Interpolate_EaseTypeEqualityComparer()
    {
    }

    public bool Equals(global::Interpolate.EaseType x, global::Interpolate.EaseType y)
    {
        return x == y;
    }

    public int GetHashCode(global::Interpolate.EaseType x)
    {
        return (int)x;
    }
}

    /// <summary>
    /// Uses the 4-byte Int32 encoding for Connector.SocketStatus, the same scheme as the other enum
    /// formatters in this namespace.
    /// </summary>
    public class Connector_SocketStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Connector.SocketStatus>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public Connector_SocketStatusFormatter()
    {
    }

    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::Connector.SocketStatus value)
    {
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::Connector.SocketStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        return (global::Connector.SocketStatus)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// Fixed 5-byte slot for a nullable Connector.SocketStatus: 1 flag byte, then 4 bytes for the
/// number, which are reserved even when the value is null.
/// </summary>
public class NullableConnector_SocketStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Connector.SocketStatus?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableConnector_SocketStatusFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::Connector.SocketStatus? value)
    {
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::Connector.SocketStatus? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        if (!hasValue)
        {
            return null;
        }

        return (global::Connector.SocketStatus?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// Equality uses == and the hash is the SocketStatus's integer value.
/// </summary>
public class Connector_SocketStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Connector.SocketStatus>
{
    public Connector_SocketStatusEqualityComparer()
    {
    }

    public bool Equals(global::Connector.SocketStatus x, global::Connector.SocketStatus y)
    {
        return x == y;
    }

    public int GetHashCode(global::Connector.SocketStatus x)
    {
        return (int)x;
    }
}

    /// <summary>
    /// Uses the 4-byte Int32 encoding for SDNet.ReturnCode.
    /// </summary>
    public class SDNet_ReturnCodeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::SDNet.ReturnCode>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public SDNet_ReturnCodeFormatter()
    {
    }

    public override int? GetLength()
    {
        return 4;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::SDNet.ReturnCode value)
    {
        return BinaryUtil.WriteInt32(ref bytes, offset, (Int32)value);
    }

    public override global::SDNet.ReturnCode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        return (global::SDNet.ReturnCode)BinaryUtil.ReadInt32(ref bytes, offset);
    }
}

/// <summary>
/// Nullable SDNet.ReturnCode in the same 5-byte flag-plus-number slot; Serialize and Deserialize
/// both count 5 bytes regardless of the flag.
/// </summary>
public class NullableSDNet_ReturnCodeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::SDNet.ReturnCode?>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableSDNet_ReturnCodeFormatter()
    {
    }

    public override int? GetLength()
    {
        return 5;
    }

    public override int Serialize(ref byte[] bytes, int offset, global::SDNet.ReturnCode? value)
    {
        BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
        if (value.HasValue)
        {
            BinaryUtil.WriteInt32(ref bytes, offset + 1, (Int32)value.Value);
        }
        else
        {
            BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 1 + 4);
        }
        return 5;
    }

    public override global::SDNet.ReturnCode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
        if (!hasValue)
        {
            return null;
        }

        return (global::SDNet.ReturnCode?)BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}

/// <summary>
/// Compares ReturnCode values with == and hashes each to its integer value.
/// </summary>
public class SDNet_ReturnCodeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::SDNet.ReturnCode>
{
    public SDNet_ReturnCodeEqualityComparer()
    {
    }

    public bool Equals(global::SDNet.ReturnCode x, global::SDNet.ReturnCode y)
    {
        return x == y;
    }

    public int GetHashCode(global::SDNet.ReturnCode x)
    {
        // For example, a member numbered 0 hashes to 0.
        return (int)x;
    }
}

}

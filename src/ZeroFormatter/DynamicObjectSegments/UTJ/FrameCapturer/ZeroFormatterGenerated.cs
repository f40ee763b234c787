/*
 * Converts several frame-capture enums to and from fixed-width binary slots for a ZeroFormatter
 * serializer, and supplies equality comparers based on the same enum values. Each plain formatter
 * writes the enum's int value as a four-byte Int32 and casts it back on read. Each nullable
 * formatter puts a one-byte presence flag in front of that Int32, giving a five-byte slot whether
 * or not a value is present. GetLength and Deserialize's byteSize report the same constant width,
 * so a caller can place the next field at offset plus that width. The comparers compare with ==
 * and hash by the underlying int, the same number the formatters store.
 */
using System.Collections.Generic;
using UTJ.FrameCapturer;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.UTJ.FrameCapturer
{
    /// <summary>
    /// Two AudioEncoder.Type values are equal exactly when their underlying numbers are equal,
    /// because == on an enum compares those numbers.
    /// </summary>
    public class AudioEncoder_TypeEqualityComparer : IEqualityComparer<AudioEncoder.Type>
    {
        public bool Equals(AudioEncoder.Type x, AudioEncoder.Type y)
        {
            return x == y;
        }

        public int GetHashCode(AudioEncoder.Type x)
        {
            // The hash is the underlying number itself, so a member whose value is 2 hashes to 2.
            // Equal values therefore always share a hash, as dictionaries and hash sets require.
            return (int)x;
        }
    }

    #region fcPixelFormat
    /// <summary>
    /// Stores an fcPixelFormat as its int value in a four-byte slot.
    /// </summary>
    public class fcAPI_fcPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcPixelFormat>
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// A non-null length tells the caller that every fcPixelFormat takes exactly four bytes,
        /// whatever member is written.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcPixelFormat value)
        {
            // The cast to int means the stored form is the member's number, not its name. Renaming
            // a member keeps old data readable, but renumbering one changes what old bytes decode
            // to. Whatever WriteInt32 returns is passed back as this method's result.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcPixelFormat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed at 4 before reading, so a value read at offset 8 leaves the next
            // field at offset 12.
            byteSize = 4;
            // The cast accepts any Int32. A stored number that matches no named member comes back
            // as that raw number instead of failing.
            return (fcAPI.fcPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Lays out a nullable fcPixelFormat as a presence flag at offset, followed by the Int32 value
    /// in the four bytes after it.
    /// </summary>
    public class NullablefcAPI_fcPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcPixelFormat?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Five is one flag byte plus four value bytes. The width is the same for null and
            // non-null values, so fields after this one keep fixed positions.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcPixelFormat? value)
        {
            // The flag is written first in both branches, so Deserialize can decide from that one
            // byte whether to read the Int32 that follows.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // For null, only the flag is written. EnsureCapacity is called with offset and offset
            // + 5 so the buffer is prepared for the whole five-byte slot, while its four value
            // bytes are left as they are.
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // Returns 5 in both cases. For example, a null at offset 10 puts the flag at 10,
            // leaves bytes 11 to 14 unwritten, and the next field starts at 15.
            return 5;
        }

        public override fcAPI.fcPixelFormat? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize stays 5 even when the flag says null, matching Serialize, so a reader still
            // skips the unused value bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag is false, the value bytes are never read, so whatever they hold cannot
            // affect the result.
            if (!hasValue) return null;
            // The value starts at offset + 1, directly after the flag byte.
            return (fcAPI.fcPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares fcPixelFormat values by their underlying numbers, matching the Int32 the formatters
    /// write.
    /// </summary>
    public class fcAPI_fcPixelFormatEqualityComparer : IEqualityComparer<fcAPI.fcPixelFormat>
    {
        public bool Equals(fcAPI.fcPixelFormat x, fcAPI.fcPixelFormat y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcPixelFormat x)
        {
            // Using the number as the hash keeps equal values in the same bucket. Distinct numbers
            // give distinct hashes.
            return (int)x;
        }
    }
    #endregion

    #region fcBitrateMode
    /// <summary>
    /// Uses the same four-byte Int32 layout as the pixel format formatter, applied to
    /// fcBitrateMode.
    /// </summary>
    public class fcAPI_fcBitrateModeFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcBitrateMode>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcBitrateMode value)
        {
            // The member's number is written at offset, and whatever WriteInt32 returns becomes
            // this method's result.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcBitrateMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always reports four consumed bytes, matching GetLength, so the caller's offset
            // arithmetic works the same for every value.
            byteSize = 4;
            return (fcAPI.fcBitrateMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcBitrateMode: a flag byte at offset, then the four-byte value at offset + 1.
    /// </summary>
    public class NullablefcAPI_fcBitrateModeFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcBitrateMode?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcBitrateMode? value)
        {
            // The flag must come before the value, because Deserialize reads it first to choose
            // between null and a number.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // A present value fills bytes offset + 1 to offset + 4. A null value writes nothing
            // there beyond preparing the buffer.
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }

        public override fcAPI.fcBitrateMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are consumed on both paths, so a null in the middle of a record does not
            // shift later fields.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (fcAPI.fcBitrateMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hashing both go through the underlying int of fcBitrateMode.
    /// </summary>
    public class fcAPI_fcBitrateModeEqualityComparer : IEqualityComparer<fcAPI.fcBitrateMode>
    {
        public bool Equals(fcAPI.fcBitrateMode x, fcAPI.fcBitrateMode y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcBitrateMode x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcAudioBitsPerSample
    /// <summary>
    /// Stores fcAudioBitsPerSample as a four-byte Int32. The stored number is the enum member's
    /// value, whatever that value is.
    /// </summary>
    public class fcAPI_fcAudioBitsPerSampleFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcAudioBitsPerSample>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcAudioBitsPerSample value)
        {
            // Writing the cast int keeps the slot at four bytes even if the enum's declared values
            // are small.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcAudioBitsPerSample Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reading does not range-check, so any Int32 found at offset becomes an
            // fcAudioBitsPerSample value.
            return (fcAPI.fcAudioBitsPerSample)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcAudioBitsPerSample in a fixed five-byte slot: the flag comes first, then the
    /// Int32.
    /// </summary>
    public class NullablefcAPI_fcAudioBitsPerSampleFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcAudioBitsPerSample?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcAudioBitsPerSample? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // The two branches differ only in whether the value bytes are written. Both end up
            // returning the same width.
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }

        public override fcAPI.fcAudioBitsPerSample? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null at once, without touching offset + 1.
            if (!hasValue) return null;
            return (fcAPI.fcAudioBitsPerSample)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Hashes fcAudioBitsPerSample by its number, so values with equal numbers compare equal.
    /// </summary>
    public class fcAPI_fcAudioBitsPerSampleEqualityComparer : IEqualityComparer<fcAPI.fcAudioBitsPerSample>
    {
        public bool Equals(fcAPI.fcAudioBitsPerSample x, fcAPI.fcAudioBitsPerSample y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcAudioBitsPerSample x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcPngPixelFormat
    /// <summary>
    /// Writes fcPngPixelFormat as its int value in four bytes at offset.
    /// </summary>
    public class fcAPI_fcPngPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcPngPixelFormat>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcPngPixelFormat value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcPngPixelFormat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads four bytes at offset and casts them back. Nothing outside that slot is read.
            return (fcAPI.fcPngPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcPngPixelFormat. For example, a present value at offset 0 gives a true flag at
    /// byte 0 and the Int32 at bytes 1 to 4.
    /// </summary>
    public class NullablefcAPI_fcPngPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcPngPixelFormat?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcPngPixelFormat? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }

        public override fcAPI.fcPngPixelFormat? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag byte alone decides whether a value exists. The four bytes after it are only
            // interpreted when it is true.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (fcAPI.fcPngPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares fcPngPixelFormat values with ==, which for enums compares the underlying numbers.
    /// </summary>
    public class fcAPI_fcPngPixelFormatEqualityComparer : IEqualityComparer<fcAPI.fcPngPixelFormat>
    {
        public bool Equals(fcAPI.fcPngPixelFormat x, fcAPI.fcPngPixelFormat y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcPngPixelFormat x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcExrPixelFormat
    /// <summary>
    /// Writes fcExrPixelFormat as a four-byte Int32 and reads it back with a cast.
    /// </summary>
    public class fcAPI_fcExrPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcExrPixelFormat>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcExrPixelFormat value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcExrPixelFormat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // A round trip returns the same number that was stored, so Serialize followed by
            // Deserialize gives back an equal value.
            return (fcAPI.fcExrPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcExrPixelFormat, using the same five-byte flag-then-value layout as the other
    /// nullable formatters here.
    /// </summary>
    public class NullablefcAPI_fcExrPixelFormatFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcExrPixelFormat?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcExrPixelFormat? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // The returned width does not depend on whether the value was null.
            return 5;
        }

        public override fcAPI.fcExrPixelFormat? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (fcAPI.fcExrPixelFormat)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// The hash is the enum's number, consistent with Equals, because equal numbers mean equal
    /// values.
    /// </summary>
    public class fcAPI_fcExrPixelFormatEqualityComparer : IEqualityComparer<fcAPI.fcExrPixelFormat>
    {
        public bool Equals(fcAPI.fcExrPixelFormat x, fcAPI.fcExrPixelFormat y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcExrPixelFormat x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcExrCompression
    /// <summary>
    /// Writes fcExrCompression as its int value in four bytes.
    /// </summary>
    public class fcAPI_fcExrCompressionFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcExrCompression>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcExrCompression value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcExrCompression Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The decoded compression setting is whatever number was stored, even one with no
            // named member.
            return (fcAPI.fcExrCompression)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcExrCompression: the flag at offset, then the value at offset + 1. The slot is
    /// always five bytes.
    /// </summary>
    public class NullablefcAPI_fcExrCompressionFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcExrCompression?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcExrCompression? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }

        public override fcAPI.fcExrCompression? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag is read first. Only a true flag leads to reading the Int32 after it.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (fcAPI.fcExrCompression)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares and hashes fcExrCompression by its underlying number.
    /// </summary>
    public class fcAPI_fcExrCompressionEqualityComparer : IEqualityComparer<fcAPI.fcExrCompression>
    {
        public bool Equals(fcAPI.fcExrCompression x, fcAPI.fcExrCompression y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcExrCompression x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcMP4VideoFlags
    /// <summary>
    /// Because the whole Int32 is stored, a combination of flag values survives the round trip. For
    /// example, values 1 and 4 combined are written as 5 and read back as 5.
    /// </summary>
    public class fcAPI_fcMP4VideoFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcMP4VideoFlags>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcMP4VideoFlags value)
        {
            // No bit masking is applied, so every bit of the value is kept exactly as given.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcMP4VideoFlags Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (fcAPI.fcMP4VideoFlags)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcMP4VideoFlags. A present value with no bits set (0) is different from null,
    /// because the flag byte tells the two apart.
    /// </summary>
    public class NullablefcAPI_fcMP4VideoFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcMP4VideoFlags?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcMP4VideoFlags? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // Five bytes are always reported, so a null flags field takes as much room as a set
            // one.
            return 5;
        }

        public override fcAPI.fcMP4VideoFlags? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) return null;
            return (fcAPI.fcMP4VideoFlags)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Combined flag values compare equal only when all their bits match, because the whole int is
    /// compared.
    /// </summary>
    public class fcAPI_fcMP4VideoFlagsEqualityComparer : IEqualityComparer<fcAPI.fcMP4VideoFlags>
    {
        public bool Equals(fcAPI.fcMP4VideoFlags x, fcAPI.fcMP4VideoFlags y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcMP4VideoFlags x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcMP4AudioFlags
    /// <summary>
    /// Stores fcMP4AudioFlags as a full Int32, so any mix of flag bits is kept.
    /// </summary>
    public class fcAPI_fcMP4AudioFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcMP4AudioFlags>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcMP4AudioFlags value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcMP4AudioFlags Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The int is cast straight back to the flags type, and bits with no named member are
            // carried along unchanged.
            return (fcAPI.fcMP4AudioFlags)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable fcMP4AudioFlags in a five-byte slot with a leading presence flag.
    /// </summary>
    public class NullablefcAPI_fcMP4AudioFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcMP4AudioFlags?>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcMP4AudioFlags? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }

        public override fcAPI.fcMP4AudioFlags? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A null is returned before the value bytes are read, so stale bytes left in a null
            // slot are ignored.
            if (!hasValue) return null;
            return (fcAPI.fcMP4AudioFlags)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// The hash is the combined flag value itself, so each distinct bit combination hashes to its
    /// own number.
    /// </summary>
    public class fcAPI_fcMP4AudioFlagsEqualityComparer : IEqualityComparer<fcAPI.fcMP4AudioFlags>
    {
        public bool Equals(fcAPI.fcMP4AudioFlags x, fcAPI.fcMP4AudioFlags y)
        {
            return x == y;
        }

        public int GetHashCode(fcAPI.fcMP4AudioFlags x)
        {
            return (int)x;
        }
    }
    #endregion

    #region fcWebMVideoEncoder
    /// <summary>
    /// Writes fcWebMVideoEncoder as its int value in four bytes at offset and reads it back with a
    /// cast.
    /// </summary>
    public class fcAPI_fcWebMVideoEncoderFormatter<TTypeResolver> : Formatter<TTypeResolver, fcAPI.fcWebMVideoEncoder>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, fcAPI.fcWebMVideoEncoder value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override fcAPI.fcWebMVideoEncoder Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Four bytes are consumed, and the number read at offset becomes the encoder value
            // without any range check.
            return (fcAPI.fcWebMVideoEncoder)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    #endregion
}

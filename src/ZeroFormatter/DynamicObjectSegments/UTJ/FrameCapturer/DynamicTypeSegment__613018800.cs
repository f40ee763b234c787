/*
 * Converts a set of enum types to and from a ZeroFormatter byte buffer, and supplies equality
 * comparers for them. Each plain formatter stores the enum as its 32-bit integer value in four
 * bytes at the given offset. Each nullable formatter puts a one-byte presence flag in front of
 * that integer, so the slot is five bytes whether or not a value is present. The Serialize and
 * Deserialize of a formatter must agree on this layout, because Deserialize reports a constant
 * width through byteSize instead of reading a length from the buffer. The comparers test equality
 * with the enum's own == and hash by the underlying integer.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.UTJ.FrameCapturer
{
    using global::UTJ.FrameCapturer;


    /// <summary>
    /// Writes a nullable fcWebMVideoEncoder as a flag byte at offset, followed by the enum's Int32
    /// value at offset + 1, five bytes in all.
    /// </summary>
    public class NullablefcAPI_fcWebMVideoEncoderFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullablefcAPI_fcWebMVideoEncoderFormatter()
        {
        }

        /// <summary>
        /// The width is fixed: one flag byte plus four integer bytes. This is the same 5 that
        /// Serialize returns and Deserialize reports.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder> value)
        {
            // The flag goes first, so Deserialize can tell from the byte at offset alone whether
            // the next four bytes hold a value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Example: a value whose underlying integer is 2 gives a true flag at offset and 2
                // as an Int32 in offset + 1 through offset + 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null only the flag is written, but EnsureCapacity is still asked for room
                // for the whole slot before the caller moves on by the returned 5.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Both branches return 5, so the next write starts at offset + 5 whether the value was
            // null or not.
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set to 5 before the flag is read, so a null entry still makes the caller
            // skip the full slot.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // After a false flag the four following bytes are not read, so whatever they
                // contain has no effect.
                return null;
            }

            // The stored Int32 is cast straight back to the enum. An integer with no named member
            // therefore comes back as that numeric enum value.
            return (global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares fcWebMVideoEncoder values with the enum's == and hashes them by the underlying
    /// integer, so equal values get equal hashes.
    /// </summary>
    public class fcAPI_fcWebMVideoEncoderEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder>
    {
        public fcAPI_fcWebMVideoEncoderEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder x, global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.fcAPI.fcWebMVideoEncoder x)
        {
            // Example: a member with underlying value 7 hashes to 7.
            return (int)x;
        }
    }


    /// <summary>
    /// Stores an fcWebMAudioEncoder as its 32-bit integer value in four bytes at offset. There is
    /// no flag, because a non-nullable enum always has a value.
    /// </summary>
    public class fcAPI_fcWebMAudioEncoderFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder>
        where TTypeResolver : ITypeResolver, new()
    {

        public fcAPI_fcWebMAudioEncoderFormatter()
        {
        }

        /// <summary>
        /// Reports a fixed width of 4, which matches the byteSize that Deserialize sets.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder value)
        {
            // The count returned by WriteInt32 is passed back as the number of bytes this value
            // used.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The width is fixed, so byteSize is set without looking at the buffer.
            byteSize = 4;
            // Reads the four bytes at offset as an Int32 and casts them back. For example, a
            // stored 1 returns the member whose value is 1.
            return (global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullablefcAPI_fcWebMAudioEncoderFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullablefcAPI_fcWebMAudioEncoderFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder> value)
        {
            // Writing the flag before the branch means both cases share the first byte.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // In the null case nothing goes into offset + 1 through offset + 4, but the buffer
                // is still asked to hold the full slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The returned size stays 5 even for null, so the reader's position stays in step with
            // what Serialize returned.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            // Only reached when the flag was true; the integer is read from one byte past the
            // flag.
            return (global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares fcWebMAudioEncoder values by == and hashes by the cast integer, which keeps Equals
    /// and GetHashCode consistent for dictionary use.
    /// </summary>
    public class fcAPI_fcWebMAudioEncoderEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder>
    {
        public fcAPI_fcWebMAudioEncoderEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder x, global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.fcAPI.fcWebMAudioEncoder x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Writes a MovieEncoder.Type as a bare four-byte Int32 at offset and reads it back the same
    /// way.
    /// </summary>
    public class MovieEncoder_TypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.MovieEncoder.Type>
        where TTypeResolver : ITypeResolver, new()
    {

        public MovieEncoder_TypeFormatter()
        {
        }

        public override int? GetLength()
        {
            // A constant 4 that agrees with the byteSize set in Deserialize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.MovieEncoder.Type value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.MovieEncoder.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast back does no validation, so the round trip keeps the exact integer that was
            // written.
            return (global::UTJ.FrameCapturer.MovieEncoder.Type)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable MovieEncoder.Type takes five bytes: a boolean flag at offset, then the Int32
    /// value.
    /// </summary>
    public class NullableMovieEncoder_TypeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.MovieEncoder.Type>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableMovieEncoder_TypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.MovieEncoder.Type> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Example: a value of 3 becomes flag true, then 3 written little or big endian as
                // BinaryUtil does, ending at offset + 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.MovieEncoder.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The width is reported before the flag is examined, because both outcomes occupy the
            // same five bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null without touching the value bytes.
                return null;
            }

            return (global::UTJ.FrameCapturer.MovieEncoder.Type)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Hashes a MovieEncoder.Type by its integer, so two equal values always land in the same hash
    /// bucket.
    /// </summary>
    public class MovieEncoder_TypeEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.MovieEncoder.Type>
    {
        public MovieEncoder_TypeEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.MovieEncoder.Type x, global::UTJ.FrameCapturer.MovieEncoder.Type y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.MovieEncoder.Type x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Stores a DataPath.Root as its Int32 value in exactly four bytes, with no null flag.
    /// </summary>
    public class DataPath_RootFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.DataPath.Root>
        where TTypeResolver : ITypeResolver, new()
    {

        public DataPath_RootFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.DataPath.Root value)
        {
            // Whatever WriteInt32 reports becomes this formatter's byte count for the caller.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.DataPath.Root Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The four bytes at offset are read as one Int32 and returned as the enum.
            return (global::UTJ.FrameCapturer.DataPath.Root)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Handles a nullable DataPath.Root in a fixed five-byte slot: a presence flag first, then the
    /// integer.
    /// </summary>
    public class NullableDataPath_RootFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.DataPath.Root>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableDataPath_RootFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.DataPath.Root> value)
        {
            // The presence flag is written first in every case; Deserialize branches on it.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When there is no value, only capacity is requested and the value bytes are left
                // unwritten.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.DataPath.Root> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // With a false flag the result is null and the remaining four bytes are ignored.
                return null;
            }

            return (global::UTJ.FrameCapturer.DataPath.Root)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality for DataPath.Root uses == and the hash is the value cast to int; for example, a
    /// member equal to 0 hashes to 0.
    /// </summary>
    public class DataPath_RootEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.DataPath.Root>
    {
        public DataPath_RootEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.DataPath.Root x, global::UTJ.FrameCapturer.DataPath.Root y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.DataPath.Root x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Serializes a MovieRecorder.CaptureTarget as its 32-bit integer, four bytes starting at
    /// offset.
    /// </summary>
    public class MovieRecorder_CaptureTargetFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget>
        where TTypeResolver : ITypeResolver, new()
    {

        public MovieRecorder_CaptureTargetFormatter()
        {
        }

        public override int? GetLength()
        {
            // A fixed length of 4, the same figure Deserialize assigns to byteSize.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the Int32 at offset and casts it back; a stored 5 returns the member whose
            // value is 5.
            return (global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable MovieRecorder.CaptureTarget takes a one-byte flag plus a four-byte integer, so
    /// the slot is always five bytes.
    /// </summary>
    public class NullableMovieRecorder_CaptureTargetFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableMovieRecorder_CaptureTargetFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value begins one byte in, right after the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null writes only the flag, yet the buffer is still asked for room so the
                // reported width of 5 holds.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A fixed byteSize of 5 applies to both null and present values.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            // The integer sits at offset + 1 because byte offset holds the flag.
            return (global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares MovieRecorder.CaptureTarget values by == and uses the integer value as the hash.
    /// </summary>
    public class MovieRecorder_CaptureTargetEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget>
    {
        public MovieRecorder_CaptureTargetEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget x, global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.MovieRecorder.CaptureTarget x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Writes a RecorderBase.ResolutionUnit as a plain four-byte Int32, with no presence marker.
    /// </summary>
    public class RecorderBase_ResolutionUnitFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit>
        where TTypeResolver : ITypeResolver, new()
    {

        public RecorderBase_ResolutionUnitFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit value)
        {
            // The return value comes from WriteInt32 and tells the caller how far to advance.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The width is fixed at 4, and the enum comes from a direct cast of the Int32 at
            // offset.
            return (global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable RecorderBase.ResolutionUnit is stored as a flag byte and then the integer value,
    /// five bytes in all.
    /// </summary>
    public class NullableRecorderBase_ResolutionUnitFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableRecorderBase_ResolutionUnitFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit> value)
        {
            // Byte offset always receives HasValue, so a reader can tell null from a real value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null only the flag is meaningful, and capacity for the full slot is still
                // requested.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The slot width is reported first; both branches below consume the same five bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            // Example: bytes true, 1 give back the member whose value is 1.
            return (global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Makes RecorderBase.ResolutionUnit usable as a hash key, comparing with == and hashing by the
    /// underlying integer.
    /// </summary>
    public class RecorderBase_ResolutionUnitEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit>
    {
        public RecorderBase_ResolutionUnitEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit x, global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.RecorderBase.ResolutionUnit x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Encodes a RecorderBase.FrameRateMode as four bytes holding its Int32 value.
    /// </summary>
    public class RecorderBase_FrameRateModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.RecorderBase.FrameRateMode>
        where TTypeResolver : ITypeResolver, new()
    {

        public RecorderBase_FrameRateModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // Returns the fixed width of 4.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.RecorderBase.FrameRateMode value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.RecorderBase.FrameRateMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // A direct Int32 read at offset followed by a cast to the enum.
            return (global::UTJ.FrameCapturer.RecorderBase.FrameRateMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable RecorderBase.FrameRateMode uses the shared five-byte layout: flag at offset,
    /// value at offset + 1.
    /// </summary>
    public class NullableRecorderBase_FrameRateModeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.RecorderBase.FrameRateMode>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableRecorderBase_FrameRateModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.RecorderBase.FrameRateMode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Example: a value of 0 still sets the flag to true, so a present zero stays
                // distinct from null.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null leaves offset + 1 onward unwritten while still requesting buffer room.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.RecorderBase.FrameRateMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag yields null; the value bytes are skipped, but they still count
                // toward byteSize.
                return null;
            }

            return (global::UTJ.FrameCapturer.RecorderBase.FrameRateMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equal RecorderBase.FrameRateMode values compare true with == and share a hash, because the
    /// hash is the value cast to int.
    /// </summary>
    public class RecorderBase_FrameRateModeEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.RecorderBase.FrameRateMode>
    {
        public RecorderBase_FrameRateModeEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.RecorderBase.FrameRateMode x, global::UTJ.FrameCapturer.RecorderBase.FrameRateMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.RecorderBase.FrameRateMode x)
        {
            return (int)x;
        }
    }


    /// <summary>
    /// Serializes RecorderBase.CaptureControl as its 32-bit integer value in four bytes.
    /// </summary>
    public class RecorderBase_CaptureControlFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTJ.FrameCapturer.RecorderBase.CaptureControl>
        where TTypeResolver : ITypeResolver, new()
    {

        public RecorderBase_CaptureControlFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.RecorderBase.CaptureControl value)
        {
            // The byte count comes straight from WriteInt32.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTJ.FrameCapturer.RecorderBase.CaptureControl Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is the constant 4; the enum is rebuilt by casting the Int32 at offset.
            return (global::UTJ.FrameCapturer.RecorderBase.CaptureControl)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// A nullable RecorderBase.CaptureControl gets a one-byte presence flag followed by its Int32,
    /// a five-byte slot.
    /// </summary>
    public class NullableRecorderBase_CaptureControlFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTJ.FrameCapturer.RecorderBase.CaptureControl>>
        where TTypeResolver : ITypeResolver, new()
    {

        public NullableRecorderBase_CaptureControlFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTJ.FrameCapturer.RecorderBase.CaptureControl> value)
        {
            // The flag is written unconditionally before the value branch.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When null, only the flag is stored and the capacity request covers the unused
                // value bytes.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override Nullable<global::UTJ.FrameCapturer.RecorderBase.CaptureControl> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are reported even when the flag turns out false.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }

            // Only a true flag reaches this read of the Int32 at offset + 1.
            return (global::UTJ.FrameCapturer.RecorderBase.CaptureControl)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares RecorderBase.CaptureControl values with == and hashes them by their integer, so
    /// equal members give equal hashes.
    /// </summary>
    public class RecorderBase_CaptureControlEqualityComparer : IEqualityComparer<global::UTJ.FrameCapturer.RecorderBase.CaptureControl>
    {
        public RecorderBase_CaptureControlEqualityComparer()
        {
        }

        public bool Equals(global::UTJ.FrameCapturer.RecorderBase.CaptureControl x, global::UTJ.FrameCapturer.RecorderBase.CaptureControl y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTJ.FrameCapturer.RecorderBase.CaptureControl x)
        {
            return (int)x;
        }
    }
}

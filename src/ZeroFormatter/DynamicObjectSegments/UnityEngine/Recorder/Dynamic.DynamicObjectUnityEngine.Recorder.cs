/*
 * Serializes six recorder enums as fixed-width binary and supplies equality comparers for them.
 * Each non-null formatter writes the enum's underlying integer as four bytes at the given offset.
 * Each nullable formatter writes a one-byte presence flag and then that integer at the next byte,
 * five bytes in all, whether or not a value is present. The output path root enum has only a
 * nullable formatter and a comparer here; the other five enums each have a plain formatter, a
 * nullable formatter and a comparer. The comparers treat two values as equal when their integers
 * match, and they use that integer as the hash.
 */
namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    /// <summary>
    /// Stores a nullable output path root as a 5-byte record: the flag at offset, then the integer
    /// at offset + 1.
    /// </summary>
    public class NullableOutputPath_ERootFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.OutputPath.ERoot>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableOutputPath_ERootFormatter()
        {
        }
        /// <summary>
        /// The width is the flag byte plus a four-byte integer, matching what Serialize returns and
        /// what Deserialize reports.
        /// </summary>
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.OutputPath.ERoot> value)
        {
            // The flag is written first in both branches, so a reader can tell null from a present
            // value before touching the payload.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Casting the nullable to int unwraps it. This line is reached only when HasValue
                // is true, since unwrapping a null would throw InvalidOperationException.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // For null, only capacity is ensured and the four payload bytes are not written.
                // Returning 5 keeps the record as wide as a present value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.OutputPath.ERoot> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // byteSize is already 5 here, so a caller stepping past a null record advances by the
            // full width, not just the flag byte.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.OutputPath.ERoot>);
            // For example, a true flag followed by a stored integer of 2 yields the root value
            // whose integer is 2, whether or not a member carries that value.
            return ((global::UnityEngine.Recorder.OutputPath.ERoot)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Compares root values by their underlying integers, for use by hash-based collections keyed
    /// on this enum.
    /// </summary>
    public class OutputPath_ERootEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.OutputPath.ERoot>
    {
        public OutputPath_ERootEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.OutputPath.ERoot x, global::UnityEngine.Recorder.OutputPath.ERoot y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.OutputPath.ERoot x)
        {
            // The hash is the integer itself, so a value of 3 hashes to 3. Values that Equals
            // treats as equal therefore always share a hash.
            return (System.Int32)x;
        }
    }

    /// <summary>
    /// Stores the session stage as its bare four-byte integer with no flag, so this formatter
    /// cannot carry null; the nullable formatter below handles that.
    /// </summary>
    public class ERecordingSessionStageFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.ERecordingSessionStage>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ERecordingSessionStageFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.ERecordingSessionStage value)
        {
            // WriteInt32's result is returned as the byte count, which GetLength and Deserialize
            // fix at 4.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.ERecordingSessionStage Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer is cast back without checking that it names a stage member, so any
            // 32-bit value round-trips unchanged.
            return ((global::UnityEngine.Recorder.ERecordingSessionStage)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    public class NullableERecordingSessionStageFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.ERecordingSessionStage>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableERecordingSessionStageFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.ERecordingSessionStage> value)
        {
            // Writing the flag before branching means both the null and the present case start the
            // record the same way.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Null ensures room for the whole five-byte record but leaves the integer bytes
                // unwritten.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.ERecordingSessionStage> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null and skips the payload; byteSize was set beforehand, so it
            // is 5 in both outcomes.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.ERecordingSessionStage>);
            return ((global::UnityEngine.Recorder.ERecordingSessionStage)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Equality and hashing both come from the stage's integer, which keeps them consistent as
    /// IEqualityComparer requires.
    /// </summary>
    public class ERecordingSessionStageEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.ERecordingSessionStage>
    {
        public ERecordingSessionStageEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.ERecordingSessionStage x, global::UnityEngine.Recorder.ERecordingSessionStage y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.ERecordingSessionStage x)
        {
            // For example, two stages whose integer is 1 are Equal and both hash to 1.
            return (System.Int32)x;
        }
    }

    /// <summary>
    /// Writes the image source enum as a plain four-byte integer at offset, with no null marker.
    /// </summary>
    public class EImageSourceFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.EImageSource>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public EImageSourceFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.EImageSource value)
        {
            // The returned count comes from WriteInt32 and is expected to equal the 4 that
            // GetLength declares.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.EImageSource Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The read starts directly at offset because there is no flag byte in the non-null
            // layout; byteSize is 4 regardless of the integer read.
            return ((global::UnityEngine.Recorder.EImageSource)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable image source: a flag byte at offset, then the integer at offset + 1, five bytes in
    /// total.
    /// </summary>
    public class NullableEImageSourceFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.EImageSource>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableEImageSourceFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.EImageSource> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value goes one byte past offset, after the flag, and is unwrapped only on
                // this HasValue path.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null branch still reserves the five-byte span, so later records written
                // after it land at the same distance as after a present value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.EImageSource> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag reads false, null is returned and the integer bytes, which were never
            // written for null, are not read.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.EImageSource>);
            return ((global::UnityEngine.Recorder.EImageSource)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Treats image sources as equal exactly when their integers match.
    /// </summary>
    public class EImageSourceEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.EImageSource>
    {
        public EImageSourceEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.EImageSource x, global::UnityEngine.Recorder.EImageSource y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.EImageSource x)
        {
            // Uses the integer as the hash, so distinct integers always give distinct hashes.
            return (System.Int32)x;
        }
    }

    /// <summary>
    /// Writes the frame rate mode as its four-byte underlying integer.
    /// </summary>
    public class FrameRateModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.FrameRateMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public FrameRateModeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.FrameRateMode value)
        {
            // The bytes used are what WriteInt32 returns, which matches the fixed length of 4
            // reported by GetLength.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.FrameRateMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored integer becomes a frame rate mode through the cast; no validation is
            // done.
            return ((global::UnityEngine.Recorder.FrameRateMode)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable frame rate mode with a presence flag at offset and the integer at offset + 1.
    /// </summary>
    public class NullableFrameRateModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.FrameRateMode>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableFrameRateModeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.FrameRateMode> value)
        {
            // The flag takes one byte, which is why the integer is written at offset + 1 rather
            // than at offset.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // A null still returns 5 after ensuring capacity, so every nullable record here is
                // exactly five bytes wide.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.FrameRateMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Only a true flag leads to reading the integer; otherwise the default, a null, is
            // returned.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.FrameRateMode>);
            return ((global::UnityEngine.Recorder.FrameRateMode)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Compares frame rate modes by their integers and hashes them with the same integer.
    /// </summary>
    public class FrameRateModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.FrameRateMode>
    {
        public FrameRateModeEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.FrameRateMode x, global::UnityEngine.Recorder.FrameRateMode y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.FrameRateMode x)
        {
            // For example, a mode with integer 0 hashes to 0, the same as any other mode equal to
            // it.
            return (System.Int32)x;
        }
    }

    /// <summary>
    /// Stores the duration mode as four bytes holding its integer; null is handled by the next
    /// class.
    /// </summary>
    public class DurationModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.DurationMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public DurationModeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.DurationMode value)
        {
            // Returns WriteInt32's count, matching the fixed size that Deserialize reports.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.DurationMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any integer, so a value outside the named members comes back as-is.
            return ((global::UnityEngine.Recorder.DurationMode)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable duration mode, five bytes wide: a flag byte, then the integer at offset + 1.
    /// </summary>
    public class NullableDurationModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.DurationMode>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableDurationModeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.DurationMode> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The cast unwraps the nullable, and it runs only inside the HasValue branch.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Capacity is ensured for the full record even though only the flag byte is
                // written for null.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.DurationMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // byteSize stays 5 on this early null return, matching the five bytes Serialize
            // reported.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.DurationMode>);
            return ((global::UnityEngine.Recorder.DurationMode)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Equality and hash are both derived from the duration mode's integer, so they always agree.
    /// </summary>
    public class DurationModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.DurationMode>
    {
        public DurationModeEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.DurationMode x, global::UnityEngine.Recorder.DurationMode y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.DurationMode x)
        {
            // The integer is returned directly as the hash, so for example a value of 4 hashes to
            // 4.
            return (System.Int32)x;
        }
    }

    /// <summary>
    /// Writes the PNG output format enum as a four-byte integer at offset.
    /// </summary>
    public class PNGRecordeOutputFormatFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.PNGRecordeOutputFormat>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PNGRecordeOutputFormatFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.PNGRecordeOutputFormat value)
        {
            // The byte count comes from WriteInt32, and GetLength declares the same 4.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.PNGRecordeOutputFormat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The read is fixed at 4 bytes and casts the integer back to the format enum without a
            // range check.
            return ((global::UnityEngine.Recorder.PNGRecordeOutputFormat)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable PNG output format: a one-byte flag followed by a four-byte integer, five bytes
    /// whatever the value.
    /// </summary>
    public class NullablePNGRecordeOutputFormatFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.PNGRecordeOutputFormat>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePNGRecordeOutputFormatFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.PNGRecordeOutputFormat> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The present value is unwrapped here and written right after the flag byte.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // For null, only capacity is ensured; the method still returns 5, keeping the
                // width fixed.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.PNGRecordeOutputFormat> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag short-circuits to null before any read at offset + 1.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.PNGRecordeOutputFormat>);
            return ((global::UnityEngine.Recorder.PNGRecordeOutputFormat)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Compares PNG output formats by their integers.
    /// </summary>
    public class PNGRecordeOutputFormatEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.PNGRecordeOutputFormat>
    {
        public PNGRecordeOutputFormatEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.PNGRecordeOutputFormat x, global::UnityEngine.Recorder.PNGRecordeOutputFormat y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.PNGRecordeOutputFormat x)
        {
            // Hashes each format to its integer, consistent with Equals comparing the same
            // integers.
            return (System.Int32)x;
        }
    }

}

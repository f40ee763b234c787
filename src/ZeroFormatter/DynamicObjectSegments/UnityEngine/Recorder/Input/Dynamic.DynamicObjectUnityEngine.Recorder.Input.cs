/*
 * Serializes the super sampling count enum and compares its values. The plain formatter stores the
 * enum's integer in four bytes. The nullable formatter writes a presence flag byte and then that
 * integer, always five bytes. The comparer equates and hashes values by their integers.
 */
namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder.Input
{
    public class ESuperSamplingCountFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.Input.ESuperSamplingCount>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ESuperSamplingCountFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.Input.ESuperSamplingCount value)
        {
            // WriteInt32's result is returned as the bytes written, which matches the 4 that
            // GetLength declares.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityEngine.Recorder.Input.ESuperSamplingCount Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer is cast back without checking it against the named counts, so any stored
            // value round-trips.
            return ((global::UnityEngine.Recorder.Input.ESuperSamplingCount)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable layout: the flag at offset, then the integer at offset + 1.
    /// </summary>
    public class NullableESuperSamplingCountFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.Input.ESuperSamplingCount>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableESuperSamplingCountFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.Input.ESuperSamplingCount> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The nullable is unwrapped only here, under HasValue, since unwrapping null would
                // throw.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Null writes only the flag and ensures capacity, yet still returns 5, so both
                // cases share one width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityEngine.Recorder.Input.ESuperSamplingCount> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null without reading the payload; byteSize is 5 either way.
            if (!hasValue) return default(global::System.Nullable<global::UnityEngine.Recorder.Input.ESuperSamplingCount>);
            return ((global::UnityEngine.Recorder.Input.ESuperSamplingCount)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Equality and hash both use the underlying integer, keeping them consistent.
    /// </summary>
    public class ESuperSamplingCountEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.Input.ESuperSamplingCount>
    {
        public ESuperSamplingCountEqualityComparer()
        {
        }
        public bool Equals(global::UnityEngine.Recorder.Input.ESuperSamplingCount x, global::UnityEngine.Recorder.Input.ESuperSamplingCount y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityEngine.Recorder.Input.ESuperSamplingCount x)
        {
            // For example, a value with integer 8 hashes to 8.
            return (System.Int32)x;
        }
    }

}

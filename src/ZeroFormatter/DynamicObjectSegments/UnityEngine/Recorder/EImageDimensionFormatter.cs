/*
 * Reads and writes UnityEngine.Recorder.EImageDimension as an integer: four bytes for the plain
 * type and five for its nullable form. In the nullable form, a leading flag byte records whether
 * the integer that follows is meaningful. Serialize returns the bytes written, and Deserialize
 * gives back the same count through byteSize, consistent with GetLength. A comparer for the enum,
 * based on its integer value, completes the set.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    public class EImageDimensionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.EImageDimension>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public EImageDimensionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.EImageDimension value)
{
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::UnityEngine.Recorder.EImageDimension Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    // byteSize is always 4 because every value takes the same four bytes.
    byteSize = 4;

    return (global::UnityEngine.Recorder.EImageDimension)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableEImageDimensionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.EImageDimension>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableEImageDimensionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.EImageDimension> value)
{
    // A value numbered 2 at offset 8, for example, writes the flag to byte 8 and 2 to bytes 9 to
    // 12; null writes only the flag.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    // Returns 5 in both cases, so the output width never depends on whether a value was present.
    return 5;
}
        

        
        
public override global::System.Nullable<global::UnityEngine.Recorder.EImageDimension> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        return null;
    }

    // offset + 1 skips the flag byte read just above.
    return (global::UnityEngine.Recorder.EImageDimension)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class EImageDimensionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.EImageDimension>
    {
        public bool Equals(global::UnityEngine.Recorder.EImageDimension x, global::UnityEngine.Recorder.EImageDimension y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::UnityEngine.Recorder.EImageDimension x)
        {
            // Hashing by the integer keeps GetHashCode consistent with Equals.
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

/*
 * Turns UnityEngine.Recorder.EFrameRate values into bytes and back. A plain value is one 32-bit
 * integer. A nullable value is a boolean byte recording HasValue, followed by that integer, so the
 * record is five bytes whether or not it holds a value. GetLength, Serialize's return and
 * Deserialize's byteSize all report these same fixed sizes. The equality comparer also works on
 * the integer.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    public class EFrameRateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.EFrameRate>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public EFrameRateFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            // Returning a number rather than null declares that this formatter always uses exactly
            // four bytes.
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.EFrameRate value)
{
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::UnityEngine.Recorder.EFrameRate Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    // The width is known in advance, so byteSize needs no measuring.
    byteSize = 4;

    return (global::UnityEngine.Recorder.EFrameRate)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableEFrameRateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.EFrameRate>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableEFrameRateFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.EFrameRate> value)
{
    // Byte 0 of the record is the presence flag.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        // Written at offset + 1 so it does not overwrite the flag byte.
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    // The same count as GetLength, in either branch.
    return 5;
}
        

        
        
public override global::System.Nullable<global::UnityEngine.Recorder.EFrameRate> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        return null;
    }

    // Only reached when the flag was true; the value is read from the byte after it.
    return (global::UnityEngine.Recorder.EFrameRate)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class EFrameRateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.EFrameRate>
    {
        public bool Equals(global::UnityEngine.Recorder.EFrameRate x, global::UnityEngine.Recorder.EFrameRate y)
        {
            // Plain == on the enum values, so equality follows their numbers.
            return  (x == y);
        }

        public int GetHashCode(global::UnityEngine.Recorder.EFrameRate x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

/*
 * Stores UnityEngine.Recorder.EImageAspect in the binary format. The plain formatter writes a
 * four-byte int at offset. The nullable formatter writes a flag byte at offset and the int at
 * offset + 1. Sizes are constant at four and five bytes, and the Deserialize methods set byteSize
 * to those values before reading. The equality comparer checks and hashes by the integer value.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    public class EImageAspectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.EImageAspect>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public EImageAspectFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.EImageAspect value)
{
    // Whatever WriteInt32 reports is returned as this call's byte count.
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::UnityEngine.Recorder.EImageAspect Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    // The int read at offset is cast straight to EImageAspect, so any number, declared or not,
    // comes back as that value.
    return (global::UnityEngine.Recorder.EImageAspect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableEImageAspectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.EImageAspect>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableEImageAspectFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.EImageAspect> value)
{
    // HasValue goes into the first byte; on read, a false there means no value follows.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // Even with no value, room for the full slot is ensured, matching the fixed return of 5.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::UnityEngine.Recorder.EImageAspect> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        // An absent value is read back as null after looking only at the flag byte.
        return null;
    }

    return (global::UnityEngine.Recorder.EImageAspect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class EImageAspectEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.EImageAspect>
    {
        public bool Equals(global::UnityEngine.Recorder.EImageAspect x, global::UnityEngine.Recorder.EImageAspect y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::UnityEngine.Recorder.EImageAspect x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

/*
 * Carries UnityEngine.Recorder.FileNameGenerator.ETags through the binary format as a 32-bit
 * integer. The plain formatter uses four bytes at offset. The nullable formatter writes HasValue
 * into the first byte and the integer into the next four, keeping five bytes in every case.
 * Deserialize mirrors each layout and reports the fixed size through byteSize. The equality
 * comparer compares and hashes by the integer.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    public class FileNameGenerator_ETagsFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.FileNameGenerator.ETags>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public FileNameGenerator_ETagsFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.FileNameGenerator.ETags value)
{
    // Casting to int first means the stored form is the tag's number: renaming a member leaves
    // stored data readable, but renumbering it does not.
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::UnityEngine.Recorder.FileNameGenerator.ETags Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    // Casts the stored integer back to ETags; the result matches the written value only while the
    // enum's numbering is unchanged.
    return (global::UnityEngine.Recorder.FileNameGenerator.ETags)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableFileNameGenerator_ETagsFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityEngine.Recorder.FileNameGenerator.ETags>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableFileNameGenerator_ETagsFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityEngine.Recorder.FileNameGenerator.ETags> value)
{
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    // The int is only written when a value exists; the flag byte alone decides how it is read
    // back.
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // The null path writes no value bytes, yet the buffer is still made large enough for all
        // five.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::UnityEngine.Recorder.FileNameGenerator.ETags> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    // False flag: return null and ignore the four bytes that follow.
    if (!hasValue)
    {
        return null;
    }

    return (global::UnityEngine.Recorder.FileNameGenerator.ETags)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class FileNameGenerator_ETagsEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityEngine.Recorder.FileNameGenerator.ETags>
    {
        public bool Equals(global::UnityEngine.Recorder.FileNameGenerator.ETags x, global::UnityEngine.Recorder.FileNameGenerator.ETags y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::UnityEngine.Recorder.FileNameGenerator.ETags x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

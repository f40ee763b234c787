/*
 * Writes UnityEngine.Recorder.OutputPath.ERoot as its 32-bit integer value at the given offset and
 * reads it back from the same four bytes. GetLength, the write and byteSize are all fixed at 4.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.UnityEngine.Recorder
{
    public class OutputPath_ERootFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityEngine.Recorder.OutputPath.ERoot>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public OutputPath_ERootFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::UnityEngine.Recorder.OutputPath.ERoot value)
{
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::UnityEngine.Recorder.OutputPath.ERoot Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    // The int read at offset is cast to ERoot as is, so a number outside the declared members
    // comes back unchanged.
    return (global::UnityEngine.Recorder.OutputPath.ERoot)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

/*
 * Converts SwipeDirection to and from bytes in two forms. The plain formatter stores the enum as a
 * four-byte integer. The nullable formatter puts a HasValue flag byte in front of that integer,
 * making a five-byte slot. GetLength reports these fixed sizes, and each Deserialize sets byteSize
 * to match what its Serialize wrote. The comparer tests equality and hashes by the enum's integer
 * value.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.Prime31
{
    public class SwipeDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Prime31.SwipeDirection>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public SwipeDirectionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::Prime31.SwipeDirection value)
{
    // The result of WriteInt32 is passed straight back as the number of bytes written.
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::Prime31.SwipeDirection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    return (global::Prime31.SwipeDirection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableSwipeDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Prime31.SwipeDirection>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableSwipeDirectionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Prime31.SwipeDirection> value)
{
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    // Only a present value gets its integer written, at offset + 1, right after the flag byte.
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // An absent value still claims the full five bytes, so the slot width stays fixed.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::Prime31.SwipeDirection> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        // A false flag returns null early; the four bytes after it are skipped, not read.
        return null;
    }

    return (global::Prime31.SwipeDirection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class SwipeDirectionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Prime31.SwipeDirection>
    {
        public bool Equals(global::Prime31.SwipeDirection x, global::Prime31.SwipeDirection y)
        {
            return  (x == y);
        }

        /// <summary>
        /// The hash is the enum's integer itself, so equal values always hash alike; a value
        /// numbered 2 hashes to 2.
        /// </summary>
        public int GetHashCode(global::Prime31.SwipeDirection x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

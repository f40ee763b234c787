/*
 * Writes and reads a nullable FriendStatus as a fixed five-byte record: one flag byte for
 * HasValue, then the enum's value as a 32-bit integer. An equality comparer that works on the same
 * integer sits alongside. Serialize and Deserialize must agree on that layout, and both report
 * five bytes whether or not a value is present.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class NullableFriendStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.FriendStatus>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableFriendStatusFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.FriendStatus> value)
{
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    // The flag byte is written in both branches. With a value, the integer goes at offset + 1, so
    // a value numbered 3 fills offset to offset + 4 as flag true, then 3.
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // With no value, nothing follows the flag, but the buffer is still sized for the full slot
        // so the returned 5 holds.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::Model.FriendStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    // A false flag yields null without reading the integer, though byteSize is still 5.
    if (!hasValue)
    {
        return null;
    }

    return (global::Model.FriendStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class FriendStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.FriendStatus>
    {
        public bool Equals(global::Model.FriendStatus x, global::Model.FriendStatus y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::Model.FriendStatus x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

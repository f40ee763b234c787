/*
 * Handles NotificationService.NotifyType in the binary format. Plain values go out as four-byte
 * integers; nullable values go out as a one-byte presence flag plus the same integer, five bytes
 * in total. Each Serialize returns the number of bytes it wrote, and each Deserialize reports the
 * same count through byteSize. That count is also the fixed figure GetLength gives. The comparer
 * compares and hashes the enum by its integer value so it can key hashed collections.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.Service
{
    public class NotificationService_NotifyTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Service.NotificationService.NotifyType>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NotificationService_NotifyTypeFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            // GetLength returns a number rather than null, marking the type as fixed-size at four
            // bytes.
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::Service.NotificationService.NotifyType value)
{
    // The enum is cast to int before writing, so only its numeric value is stored.
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::Service.NotificationService.NotifyType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    return (global::Service.NotificationService.NotifyType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableNotificationService_NotifyTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Service.NotificationService.NotifyType>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableNotificationService_NotifyTypeFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Service.NotificationService.NotifyType> value)
{
    // The flag goes at offset and the value from offset + 1; a value numbered 1 at offset 0 gives
    // byte 0 true and bytes 1 to 4 holding 1.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // Null writes no value bytes but still returns 5, so the buffer has to cover them.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::Service.NotificationService.NotifyType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    // Set to 5 up front so the null and non-null paths report the same width.
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        return null;
    }

    return (global::Service.NotificationService.NotifyType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class NotificationService_NotifyTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Service.NotificationService.NotifyType>
    {
        public bool Equals(global::Service.NotificationService.NotifyType x, global::Service.NotificationService.NotifyType y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::Service.NotificationService.NotifyType x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

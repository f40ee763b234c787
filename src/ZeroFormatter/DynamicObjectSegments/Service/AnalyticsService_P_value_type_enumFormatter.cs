/*
 * Maps AnalyticsService.P.value_type_enum values to bytes and back. The non-nullable formatter
 * writes the value, cast to int, into four bytes at the given offset. The nullable formatter
 * writes a boolean flag first and the integer after it, always using five bytes. Both Deserialize
 * methods return the byte count through byteSize so it agrees with GetLength. The equality
 * comparer treats two values as equal when their integers match and hashes by that integer.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.Service
{
    public class AnalyticsService_P_value_type_enumFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Service.AnalyticsService.P.value_type_enum>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public AnalyticsService_P_value_type_enumFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            // Fixed width: every value of this enum takes four bytes, whatever its number.
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::Service.AnalyticsService.P.value_type_enum value)
{
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::Service.AnalyticsService.P.value_type_enum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    // The integer is cast back to the enum without a range check, so a number outside the declared
    // members comes back as that number.
    return (global::Service.AnalyticsService.P.value_type_enum)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableAnalyticsService_P_value_type_enumFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Service.AnalyticsService.P.value_type_enum>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableAnalyticsService_P_value_type_enumFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Service.AnalyticsService.P.value_type_enum> value)
{
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    // Testing value against null is the same test as HasValue here, so the flag and the branch
    // always agree.
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // No integer is written for null, but room for the whole five-byte record is still
        // requested.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::Service.AnalyticsService.P.value_type_enum> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        // Null is returned as soon as the flag byte reads false.
        return null;
    }

    return (global::Service.AnalyticsService.P.value_type_enum)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class AnalyticsService_P_value_type_enumEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Service.AnalyticsService.P.value_type_enum>
    {
        public bool Equals(global::Service.AnalyticsService.P.value_type_enum x, global::Service.AnalyticsService.P.value_type_enum y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::Service.AnalyticsService.P.value_type_enum x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

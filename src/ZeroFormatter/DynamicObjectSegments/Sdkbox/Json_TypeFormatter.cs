/*
 * Serializes Sdkbox.Json.Type as a raw 32-bit integer, and its nullable form as a five-byte record
 * whose first byte says whether a value follows. Deserialize reads the same positions Serialize
 * writes. byteSize is fixed at 4 or 5, matching GetLength, so a caller learns a record's width
 * without inspecting its contents. Json_TypeEqualityComparer compares and hashes by the underlying
 * value.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.Sdkbox
{
    public class Json_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Sdkbox.Json.Type>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public Json_TypeFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::Sdkbox.Json.Type value)
{
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::Sdkbox.Json.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    // The width is constant, so byteSize is set before the read rather than derived from it.
    byteSize = 4;

    return (global::Sdkbox.Json.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableJson_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Sdkbox.Json.Type>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableJson_TypeFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Sdkbox.Json.Type> value)
{
    // The byte at offset holds HasValue; the integer, when present, sits in the next four bytes.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    // Five is returned for null and non-null alike, matching GetLength.
    return 5;
}
        

        
        
public override global::System.Nullable<global::Sdkbox.Json.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    if (!hasValue)
    {
        return null;
    }

    // Reads from offset + 1 to step over the flag byte; at offset 10, for example, the flag is
    // byte 10 and the value spans bytes 11 to 14.
    return (global::Sdkbox.Json.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class Json_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Sdkbox.Json.Type>
    {
        public bool Equals(global::Sdkbox.Json.Type x, global::Sdkbox.Json.Type y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::Sdkbox.Json.Type x)
        {
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

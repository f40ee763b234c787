/*
 * Encodes System.Collections.Specialized.NotifyCollectionChangedAction for the binary format. A
 * plain value is a four-byte integer; a nullable value is a presence byte followed by that
 * integer. Serialize and Deserialize use matching offsets and lengths, with sizes fixed at 4 and 5
 * bytes as GetLength states. An equality comparer over the same integer is provided alongside.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618


namespace ZeroFormatter.DynamicObjectSegments.System.Collections.Specialized
{
    /// <summary>
    /// Stores a non-nullable action as its int value in exactly four bytes.
    /// </summary>
    public class NotifyCollectionChangedActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Collections.Specialized.NotifyCollectionChangedAction>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NotifyCollectionChangedActionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            return 4;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Collections.Specialized.NotifyCollectionChangedAction value)
{
    // Add, Remove and the other members are written by their numeric value, not by name.
    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
}
        

        
        
public override global::System.Collections.Specialized.NotifyCollectionChangedAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 4;

    // Reads four bytes at offset and casts the int back to the action.
    return (global::System.Collections.Specialized.NotifyCollectionChangedAction)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
}
        
    }


    public class NullableNotifyCollectionChangedActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::System.Collections.Specialized.NotifyCollectionChangedAction>>
    where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        

        public NullableNotifyCollectionChangedActionFormatter()
        {
        }

        
        public override global::System.Nullable<int> GetLength()
        {
            // One flag byte plus four value bytes.
            return 5;       
        }

        
        
public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::System.Collections.Specialized.NotifyCollectionChangedAction> value)
{
    // The flag is written before the branch, so it is present for null too.
    ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
    if (value != null)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
    }
    else
    {
        // For null the value bytes are left unwritten and only capacity for them is ensured, so
        // the record keeps its five-byte width.
        ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
    }
    return 5;
}
        

        
        
public override global::System.Nullable<global::System.Collections.Specialized.NotifyCollectionChangedAction> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
{
    
    byteSize = 5;

    var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
    // When the flag is false the method stops here and returns null without touching offset + 1.
    if (!hasValue)
    {
        return null;
    }

    return (global::System.Collections.Specialized.NotifyCollectionChangedAction)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
}
        
    }


    public class NotifyCollectionChangedActionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::System.Collections.Specialized.NotifyCollectionChangedAction>
    {
        public bool Equals(global::System.Collections.Specialized.NotifyCollectionChangedAction x, global::System.Collections.Specialized.NotifyCollectionChangedAction y)
        {
            return  (x == y);
        }

        public int GetHashCode(global::System.Collections.Specialized.NotifyCollectionChangedAction x)
        {
            // The hash is the integer value, so distinct actions hash differently and equal ones
            // hash the same.
            return (int)x;
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 618

/*
 * Converts a set of enum types in the Model namespace to and from fixed-size binary slots, and
 * supplies equality comparers for several of them. A plain enum value is stored as a 32-bit
 * integer at the given offset, taking four bytes. A nullable enum takes five bytes: a boolean
 * presence flag at the offset, followed by the integer at offset+1, which is written only when a
 * value is present. Each Serialize returns the bytes it used and each Deserialize reports the same
 * count through byteSize, so a caller can walk a buffer field by field by adding these sizes to
 * the offset. The byte array is passed by ref, so a write may hand back a different, larger array.
 * The formatters hold no state between calls.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.Comparers;

namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a nullable BuildingStatus into a fixed five-byte slot: a presence flag at offset,
    /// then the enum's integer value at offset+1.
    /// </summary>
    public class NullableBuildingStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.BuildingStatus>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableBuildingStatusFormatter()
    {
    }
    
    /// <summary>
    /// A non-null length tells callers that every value takes exactly this many bytes, whether or
    /// not it is null: one flag byte plus four integer bytes.
    /// </summary>
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.BuildingStatus> value)
    {
        // The flag goes first so that a reader can tell from offset alone whether the next four
        // bytes hold a value.
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        // Comparing a Nullable to null is the same test as HasValue, so this branch always agrees
        // with the flag written just above.
        if (value != null)
        {
            // Example: a present value at offset 10 puts the flag at byte 10 and the integer in
            // bytes 11 through 14, so the next field starts at 15.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // On null the value bytes are left unwritten, but the buffer is still grown to cover
            // offset+5, so the fixed size of 5 returned below spans bytes that exist.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        // Both branches return the same constant, matching GetLength, so the caller's offset moves
        // by five whether or not a value was present.
        return 5;
    }
    
    public override System.Nullable<global::Model.BuildingStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        // byteSize is set before the flag is read, so a null slot is also reported as five bytes
        // and the caller skips its unused value bytes.
        byteSize = 5;
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        // A false flag returns null without reading offset+1, since on the null path Serialize
        // leaves those bytes holding whatever the buffer already had.
        if (!count)
        {
            return null;
        }
        // The integer is cast straight back to the enum with no range check, so a number that
        // matches no named member still comes back as that enum value.
        return (global::Model.BuildingStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Compares BuildingStatus values through their integer form and uses that integer as the hash,
    /// so equal values always hash alike; for example, the member with value 3 hashes to 3.
    /// </summary>
    public class BuildingStatusEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.BuildingStatus>
{
    public bool Equals(global::Model.BuildingStatus x, global::Model.BuildingStatus y)
    {
        // Two values are equal exactly when their integer casts match, which is the same test that
        // the integer stored by the formatters would give.
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.BuildingStatus x)
    {
        // Returning the raw integer keeps the hash consistent with Equals: any two values that
        // compare equal have the same integer.
        return (int)x;
    }
}
    
    /// <summary>
    /// Formats a non-nullable CellType as its bare 32-bit integer at offset, with no flag byte, so
    /// a plain field is one byte shorter than the nullable form.
    /// </summary>
    public class CellTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.CellType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public CellTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        // The fixed length of four is the size of the integer alone, because a non-nullable value
        // needs no presence flag.
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.CellType value)
    {
        // The count returned by WriteInt32 is passed through as the bytes used, and it must stay
        // in step with GetLength for callers that rely on the fixed size.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.CellType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        // Reading always consumes exactly four bytes from offset, matching what Serialize wrote.
        byteSize = 4;
        // Any stored integer becomes a CellType, including numbers with no named member, because
        // the cast does not validate.
        return (global::Model.CellType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable CellType in five bytes: a presence flag at offset, then the integer at offset+1
    /// when a value exists.
    /// </summary>
    public class NullableCellTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.CellType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableCellTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    /// <summary>
    /// A null value writes only the flag, and a present value writes the flag and the integer; the
    /// slot is five bytes long either way.
    /// </summary>
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.CellType> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // Grows the buffer to offset+5 even though nothing is written past the flag, so the
            // following field's offset lands inside the array.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.CellType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // Only the flag is read first; it decides whether the value bytes are read at all.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // The integer sits one byte after the flag: for a slot starting at 20, it is read from
        // bytes 21 through 24.
        return (global::Model.CellType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Equality and hash for CellType both go through the integer value, so a dictionary keyed by
    /// CellType treats values with the same integer as one key.
    /// </summary>
    public class CellTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.CellType>
{
    public bool Equals(global::Model.CellType x, global::Model.CellType y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.CellType x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Writes CharacterClass as a four-byte integer at offset and reads it back the same way; the
    /// layout has no header or flag.
    /// </summary>
    public class CharacterClassFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.CharacterClass> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public CharacterClassFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.CharacterClass value)
    {
        // Writes into bytes at offset through the ref parameter, so if the array is replaced, the
        // caller sees the new array.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.CharacterClass Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        // The size is reported as four even before the read, so a caller can advance past this
        // field regardless of the value.
        byteSize = 4;
        return (global::Model.CharacterClass)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable CharacterClass: a presence flag at offset plus the integer at offset+1, always five
    /// bytes in total.
    /// </summary>
    public class NullableCharacterClassFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.CharacterClass>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableCharacterClassFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.CharacterClass> value)
    {
        // HasValue is stored as the flag; Deserialize depends on it to return null for a missing
        // value.
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // On the null path the slot is still reserved up to offset+5, so the bytes after the
            // flag count as used even though they stay unwritten.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.CharacterClass> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // A false flag ends the read here with null; the byte count was already set to five above.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // Reinterprets the four bytes after the flag as a CharacterClass with an unchecked cast.
        return (global::Model.CharacterClass)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// CharacterClass comparison by integer value, with the integer itself as the hash code.
    /// </summary>
    public class CharacterClassEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.CharacterClass>
{
    public bool Equals(global::Model.CharacterClass x, global::Model.CharacterClass y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.CharacterClass x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Converts CharacterState to and from a bare 32-bit integer at offset, taking four bytes.
    /// </summary>
    public class CharacterStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.CharacterState> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public CharacterStateFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.CharacterState value)
    {
        // The enum is cast to int before writing, so only its integer value reaches the buffer,
        // not its name.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.CharacterState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Reads the four bytes at offset and casts them back; this reverses Serialize exactly for
        // any value written through it.
        return (global::Model.CharacterState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable CharacterState: the flag byte at offset decides whether the integer at offset+1 is
    /// meaningful; the slot is five bytes either way.
    /// </summary>
    public class NullableCharacterStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.CharacterState>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableCharacterStateFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.CharacterState> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // The value starts at offset+1 because the flag at offset takes exactly one byte.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        // The fixed return of five lets the caller advance its offset without inspecting the
        // value.
        return 5;
    }
    
    public override System.Nullable<global::Model.CharacterState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        // When the flag reads false, null is returned and the value bytes are ignored even if they
        // are not zero.
        if (!count)
        {
            return null;
        }
        return (global::Model.CharacterState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// CharacterState equality and hashing both use the integer value, so the two stay consistent.
    /// </summary>
    public class CharacterStateEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.CharacterState>
{
    public bool Equals(global::Model.CharacterState x, global::Model.CharacterState y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.CharacterState x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Formats CharState as a four-byte integer at offset; the slot has the same shape as every
    /// other plain enum here.
    /// </summary>
    public class CharStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.CharState> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public CharStateFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.CharState value)
    {
        // The result of WriteInt32 becomes this method's return value, which tells the caller how
        // far the offset moves.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.CharState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // The cast accepts any integer, so data written from a CharState with more members still
        // loads as a number-valued CharState.
        return (global::Model.CharState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable CharState: flag at offset, then the integer at offset+1 when present, in a fixed
    /// five-byte slot.
    /// </summary>
    public class NullableCharStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.CharState>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableCharStateFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.CharState> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        // This null test matches the HasValue flag just written, so the data written and the flag
        // never disagree.
        if (value != null)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // A null value still claims five bytes; ensuring capacity to offset+5 keeps the array
            // at least as long as the offsets the caller computes next.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.CharState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The flag is read from the first byte of the slot before anything else.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // Present values are read from the four bytes after the flag and cast back to CharState.
        return (global::Model.CharState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Compares CharState values by their integers and hashes each one to its own integer.
    /// </summary>
    public class CharStateEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.CharState>
{
    public bool Equals(global::Model.CharState x, global::Model.CharState y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.CharState x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Stores ConsumableType as a bare 32-bit integer at offset, four bytes long.
    /// </summary>
    public class ConsumableTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ConsumableType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public ConsumableTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.ConsumableType value)
    {
        // The four-byte write is the whole encoding; no type tag or length prefix is written.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.ConsumableType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Decoding reverses the write: read four bytes at offset and cast them to ConsumableType.
        return (global::Model.ConsumableType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable ConsumableType in a five-byte slot: presence flag first, integer value after it.
    /// </summary>
    public class NullableConsumableTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.ConsumableType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableConsumableTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.ConsumableType> value)
    {
        // Written before the value so that a reader can check the flag first and never needs the
        // value bytes of a null slot.
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // Without a value, only the flag is written; the capacity call still makes the buffer
            // reach the end of the five-byte slot.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.ConsumableType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The flag at the slot's first byte separates a null from a stored value, including a
        // stored value whose integer is zero.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // The integer at offset+1 is cast to ConsumableType with no check that it names a member.
        return (global::Model.ConsumableType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Integer-based equality and hash for ConsumableType; equal integers mean equal values and
    /// equal hashes.
    /// </summary>
    public class ConsumableTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.ConsumableType>
{
    public bool Equals(global::Model.ConsumableType x, global::Model.ConsumableType y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.ConsumableType x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Converts CurveType to a four-byte integer at offset and back, with no flag byte.
    /// </summary>
    public class CurveTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.CurveType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public CurveTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.CurveType value)
    {
        // The caller must leave four bytes from offset for this value, as GetLength states.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.CurveType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // byteSize is always four here, so consecutive CurveType fields sit four bytes apart.
        return (global::Model.CurveType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable CurveType: a flag at offset and the integer at offset+1, giving a fixed five-byte
    /// slot.
    /// </summary>
    public class NullableCurveTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.CurveType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableCurveTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.CurveType> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // Example: a present value at offset 0 writes the flag at byte 0 and the integer in
            // bytes 1 through 4, and the method returns 5.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // On null, the flag alone is written, and the buffer is extended to offset+5 so the
            // slot's full length is there.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.CurveType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The stored flag alone decides null versus present; the value bytes are not inspected
        // first.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // Reads the integer after the flag and casts it back to CurveType.
        return (global::Model.CurveType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// CurveType values are equal when their integers are equal, and the integer is also the hash.
    /// </summary>
    public class CurveTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.CurveType>
{
    public bool Equals(global::Model.CurveType x, global::Model.CurveType y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.CurveType x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Formats DefaultLang as its 32-bit integer at offset, taking four bytes.
    /// </summary>
    public class DefaultLangFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.DefaultLang> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public DefaultLangFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.DefaultLang value)
    {
        // Casting to int first means the stored form is the enum's numeric value alone.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.DefaultLang Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Reads four bytes at offset and returns them as DefaultLang with an unchecked cast.
        return (global::Model.DefaultLang)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable DefaultLang in five bytes: a presence flag, then the integer when a value exists.
    /// </summary>
    public class NullableDefaultLangFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.DefaultLang>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableDefaultLangFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.DefaultLang> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // With a value, the integer follows the flag at offset+1, filling bytes offset+1
            // through offset+4.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // With no value, those four bytes are left as they were, but capacity still reaches
            // offset+5 so the slot's length holds.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.DefaultLang> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The flag read here mirrors HasValue from Serialize: false means the value was null.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // A true flag means the four bytes after it hold the value, which is cast back to
        // DefaultLang.
        return (global::Model.DefaultLang)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Equality and hash for DefaultLang use the integer value, so they agree with the integer that
    /// the formatters store.
    /// </summary>
    public class DefaultLangEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.DefaultLang>
{
    public bool Equals(global::Model.DefaultLang x, global::Model.DefaultLang y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.DefaultLang x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Writes ElemType as a bare four-byte integer at offset and reads it back the same way.
    /// </summary>
    public class ElemTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ElemType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public ElemTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.ElemType value)
    {
        // The return value is the bytes written, which the caller adds to offset to find the next
        // field.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.ElemType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Any integer read here becomes an ElemType, whether or not it matches a named member.
        return (global::Model.ElemType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable ElemType: a fixed five-byte slot holding a presence flag and, when present, the
    /// integer value.
    /// </summary>
    public class NullableElemTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.ElemType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableElemTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.ElemType> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // The value is written one byte past the slot start, after the flag.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // Even with no value to write, the buffer must reach offset+5 so that the size
            // returned below covers real bytes.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.ElemType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // Reading the flag first lets a null slot return without touching the bytes after it.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // Present values come from offset+1 and are cast back to ElemType without validation.
        return (global::Model.ElemType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Compares ElemType values through their integer form; the integer also serves directly as the
    /// hash code.
    /// </summary>
    public class ElemTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.ElemType>
{
    public bool Equals(global::Model.ElemType x, global::Model.ElemType y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.ElemType x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Converts EquipmentSlot to a four-byte integer at offset and back.
    /// </summary>
    public class EquipmentSlotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.EquipmentSlot> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public EquipmentSlotFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.EquipmentSlot value)
    {
        // Only the integer is written, so the stored form carries no name for the member.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.EquipmentSlot Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Four bytes are consumed and reported through byteSize, matching GetLength.
        return (global::Model.EquipmentSlot)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable EquipmentSlot: a flag at offset and the integer at offset+1, always five bytes.
    /// </summary>
    public class NullableEquipmentSlotFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.EquipmentSlot>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableEquipmentSlotFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.EquipmentSlot> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // The integer is written only when the flag above was true, so a reader that sees a
            // true flag finds data here.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // Null values reserve the same five bytes; this keeps every nullable EquipmentSlot the
            // same size regardless of content.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.EquipmentSlot> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The first byte of the slot is read as the presence flag.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // The integer after the flag is cast back to EquipmentSlot; no range check is made.
        return (global::Model.EquipmentSlot)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// EquipmentSlot equality and hash are both the integer value, so they stay consistent for
    /// hashed collections.
    /// </summary>
    public class EquipmentSlotEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.EquipmentSlot>
{
    public bool Equals(global::Model.EquipmentSlot x, global::Model.EquipmentSlot y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.EquipmentSlot x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Formats EventStatus as its 32-bit integer at offset, four bytes, no flag.
    /// </summary>
    public class EventStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.EventStatus> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public EventStatusFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.EventStatus value)
    {
        // The count from WriteInt32 is returned as the bytes used, which should equal GetLength's
        // four.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.EventStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Decodes the four bytes at offset back into an EventStatus through an unchecked cast.
        return (global::Model.EventStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable EventStatus in five bytes: presence flag at offset, integer at offset+1 when
    /// present.
    /// </summary>
    public class NullableEventStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.EventStatus>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableEventStatusFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.EventStatus> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // The value's integer fills the four bytes right after the flag.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // A null still takes up the full slot: the buffer is grown to offset+5 although only
            // the flag is written.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.EventStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The flag from Serialize is read back first; it decides whether a value follows.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // When present, the integer after the flag is cast back to EventStatus.
        return (global::Model.EventStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


    /// <summary>
    /// Treats two EventStatus values as equal when their integers match, and uses that integer as
    /// the hash.
    /// </summary>
    public class EventStatusEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.EventStatus>
{
    public bool Equals(global::Model.EventStatus x, global::Model.EventStatus y)
    {
        return (int)x == (int)y;
   }
    
    public int GetHashCode(global::Model.EventStatus x)
    {
        return (int)x;
    }
}
    
    /// <summary>
    /// Stores FleetType as a four-byte integer at offset; reading reverses the write exactly.
    /// </summary>
    public class FleetTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.FleetType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public FleetTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (4);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, global::Model.FleetType value)
    {
        // The enum's integer value is the whole stored form, four bytes starting at offset.
        return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 0, (int)value);
    }
    
    public override global::Model.FleetType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 4;
        // Returns whatever integer is stored as a FleetType, since the cast accepts numbers with
        // no named member.
        return (global::Model.FleetType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 0);
    }
}


    /// <summary>
    /// Nullable FleetType: flag at offset, then the integer at offset+1, in a fixed five-byte slot.
    /// </summary>
    public class NullableFleetTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, System.Nullable<global::Model.FleetType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
{
    public NullableFleetTypeFormatter()
    {
    }
    
    public override int? GetLength()
    {
        return (5);
    }
    
    public override int Serialize(ref byte[] bytes, int offset, System.Nullable<global::Model.FleetType> value)
    {
        ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset + 0, value.HasValue);
        if (value != null)
        {
            // Present values put the integer one byte after the flag, so the slot runs from offset
            // to offset+4.
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
        }
        else
        {
            // When the value is null, only the flag is written, and capacity is ensured up to
            // offset+5 to keep the slot's size.
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
        }
        
        return 5;
    }
    
    public override System.Nullable<global::Model.FleetType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
        byteSize = 5;
        // The flag is checked before the value so that a null slot never has its value bytes read.
        var count = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset + 0);
        if (!count)
        {
            return null;
        }
        // The four bytes after the flag are cast back to FleetType; byteSize was already set to
        // five for both outcomes.
        return (global::Model.FleetType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
    }
}


}

/*
 * Converts the grid library's GridType and the nested Type enums of the tromino, tetromino,
 * pentomino and hexomino classes to and from bytes for ZeroFormatter, with a comparer for each
 * enum. Plain formatters store the enum's int value in a fixed 4-byte slot at the given offset.
 * Nullable formatters store a one-byte presence flag and then that int, always taking 5 bytes; a
 * null still reserves the trailing 4 bytes, so later offsets do not shift. Callers rely on
 * GetLength, the Serialize result and the Deserialize byteSize all giving the same count when they
 * move to the next field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2
{
    /// <summary>
    /// Stores a nullable GridType as a presence flag followed by its int value. The class has no
    /// fields, so one instance can be reused.
    /// </summary>
    public class NullableGridTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.GridType>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableGridTypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            // 5 is 1 flag byte plus 4 value bytes, fixed whether or not a value is present.
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.GridType> value)
        {
            // The flag goes first at offset, so a reader can tell from one byte whether the value
            // slot holds anything.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value goes at offset + 1. For example, at offset 0 the flag is byte 0 and
                // the int fills bytes 1 to 4.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value to write, the buffer is still extended to offset + 5. This way the
                // returned size of 5 is backed by real bytes and the next field starts in the
                // right place.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.GridType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the flag is read because both paths take up the full 5 bytes.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag gives an empty Nullable, and the four bytes after the flag are
                // skipped rather than read.
                return default(global::System.Nullable<global::Gamelogic.Grids2.GridType>);
            }
            return (global::Gamelogic.Grids2.GridType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Gives GridType equality and hashing, both based on its int value.
    /// </summary>
    public class GridTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.GridType>
    {
        
        public GridTypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.GridType x, global::Gamelogic.Grids2.GridType y)
        {
            // The enum == operator compares the underlying values.
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.GridType x)
        {
            // Returns the int value as the hash, so values that Equals treats as equal always hash
            // the same.
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes Polyominoes.Tromino.Type as its int value in 4 bytes. The class has no fields, so it
    /// can be shared.
    /// </summary>
    public class Polyominoes_Tromino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Polyominoes.Tromino.Type> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public Polyominoes_Tromino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            // Fixed at 4 bytes, which agrees with the byteSize set in Deserialize.
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Polyominoes.Tromino.Type value)
        {
            // Casts to int and writes at offset. For example, a value of 1 at offset 20 takes
            // bytes 20 to 23.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Polyominoes.Tromino.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads 4 bytes at offset and casts them to the enum. An int with no named member
            // still casts without error.
            return (global::Gamelogic.Grids2.Polyominoes.Tromino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable Tromino.Type with the flag at offset and the value at offset + 1, 5 bytes
    /// in total.
    /// </summary>
    public class NullablePolyominoes_Tromino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tromino.Type>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullablePolyominoes_Tromino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tromino.Type> value)
        {
            // Writes the presence flag before the value, so Deserialize can branch on it.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Keeps the null slot 5 bytes wide by growing the buffer past the unwritten value
                // bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tromino.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reports 5 on both paths, because the value bytes are reserved even when null.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tromino.Type>);
            }
            // Reads the value one byte past the flag.
            return (global::Gamelogic.Grids2.Polyominoes.Tromino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Compares and hashes Tromino.Type by its underlying int.
    /// </summary>
    public class Polyominoes_Tromino_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Polyominoes.Tromino.Type>
    {
        
        public Polyominoes_Tromino_TypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Polyominoes.Tromino.Type x, global::Gamelogic.Grids2.Polyominoes.Tromino.Type y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Polyominoes.Tromino.Type x)
        {
            // Equal values share one int, so they share one hash.
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes Polyominoes.Tetromino.Type as a fixed 4-byte int.
    /// </summary>
    public class Polyominoes_Tetromino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Polyominoes.Tetromino.Type> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public Polyominoes_Tetromino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Polyominoes.Tetromino.Type value)
        {
            // Returns the count that WriteInt32 reports, which the caller adds to its offset.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Polyominoes.Tetromino.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the int at offset back to Tetromino.Type and reports 4 bytes consumed.
            return (global::Gamelogic.Grids2.Polyominoes.Tetromino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable Tetromino.Type as a flag byte plus a 4-byte value, always 5 bytes.
    /// </summary>
    public class NullablePolyominoes_Tetromino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tetromino.Type>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullablePolyominoes_Tetromino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tetromino.Type> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer to offset + 5 for null, so the size returned below is accurate.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tetromino.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Returns null when the flag is clear, leaving the payload bytes unread.
                return default(global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Tetromino.Type>);
            }
            return (global::Gamelogic.Grids2.Polyominoes.Tetromino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Gives Tetromino.Type equality and a hash that agree, both based on the int value.
    /// </summary>
    public class Polyominoes_Tetromino_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Polyominoes.Tetromino.Type>
    {
        
        public Polyominoes_Tetromino_TypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Polyominoes.Tetromino.Type x, global::Gamelogic.Grids2.Polyominoes.Tetromino.Type y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Polyominoes.Tetromino.Type x)
        {
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes Polyominoes.Pentomino.Type as its int value in a fixed 4-byte slot.
    /// </summary>
    public class Polyominoes_Pentomino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Polyominoes.Pentomino.Type> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public Polyominoes_Pentomino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Polyominoes.Pentomino.Type value)
        {
            // Writes (int)value at offset. For example, a value of 7 at offset 0 fills bytes 0 to
            // 3.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Polyominoes.Pentomino.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the stored int back to Pentomino.Type, so the value comes back as it was
            // written.
            return (global::Gamelogic.Grids2.Polyominoes.Pentomino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable Pentomino.Type as a flag at offset, then the value at offset + 1.
    /// </summary>
    public class NullablePolyominoes_Pentomino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Pentomino.Type>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullablePolyominoes_Pentomino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Pentomino.Type> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, reserves the four value bytes anyway, so the slot stays 5 bytes wide.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Pentomino.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Pentomino.Type>);
            }
            // Reads the value after the one-byte flag.
            return (global::Gamelogic.Grids2.Polyominoes.Pentomino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Compares and hashes Pentomino.Type by its int value.
    /// </summary>
    public class Polyominoes_Pentomino_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Polyominoes.Pentomino.Type>
    {
        
        public Polyominoes_Pentomino_TypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Polyominoes.Pentomino.Type x, global::Gamelogic.Grids2.Polyominoes.Pentomino.Type y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Polyominoes.Pentomino.Type x)
        {
            // A hash equal to the int value keeps hashing consistent with Equals.
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes Polyominoes.Hexomino.Type as a 4-byte int at the given offset.
    /// </summary>
    public class Polyominoes_Hexomino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Polyominoes.Hexomino.Type> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public Polyominoes_Hexomino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Polyominoes.Hexomino.Type value)
        {
            // Casts to int and writes it, returning the count WriteInt32 reports.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Polyominoes.Hexomino.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the int at offset and casts it to Hexomino.Type. The byteSize of 4 matches
            // GetLength.
            return (global::Gamelogic.Grids2.Polyominoes.Hexomino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable Hexomino.Type as a flag byte and then the int value, always 5 bytes.
    /// </summary>
    public class NullablePolyominoes_Hexomino_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Hexomino.Type>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullablePolyominoes_Hexomino_TypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Hexomino.Type> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Writes the value at offset + 1, just after the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value, the buffer is still grown to offset + 5, so following fields keep
                // their positions.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Hexomino.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag yields null, while byteSize still tells the caller to skip all 5
                // bytes.
                return default(global::System.Nullable<global::Gamelogic.Grids2.Polyominoes.Hexomino.Type>);
            }
            return (global::Gamelogic.Grids2.Polyominoes.Hexomino.Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Gives Hexomino.Type equality and hashing, both based on its underlying int.
    /// </summary>
    public class Polyominoes_Hexomino_TypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Polyominoes.Hexomino.Type>
    {
        
        public Polyominoes_Hexomino_TypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Polyominoes.Hexomino.Type x, global::Gamelogic.Grids2.Polyominoes.Hexomino.Type y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Polyominoes.Hexomino.Type x)
        {
            // Returns the int value itself, so equal values always hash alike.
            return (int) x;
        }
    }
}

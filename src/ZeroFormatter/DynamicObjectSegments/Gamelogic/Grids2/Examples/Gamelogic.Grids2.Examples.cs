/*
 * Converts several nested enum types of the grid examples to and from bytes for ZeroFormatter, and
 * supplies an equality comparer for most of them. Each plain formatter writes the enum as its int
 * value in a fixed 4-byte slot. Each nullable formatter puts a one-byte presence flag in front of
 * that slot, giving a fixed 5 bytes whether or not a value is present. GetLength, the Serialize
 * result and the byteSize from Deserialize must agree, because the caller moves its offset by the
 * size reported. The comparers decide equality and hashing from the same int value that goes to
 * the bytes.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples
{
    /// <summary>
    /// Writes a RectFEV.FEVType as its plain int value. The class holds no fields, so one instance
    /// can serve every call.
    /// </summary>
    public class RectFEV_FEVTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.RectFEV.FEVType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public RectFEV_FEVTypeFormatter()
        {
            
        }
        
        /// <summary>
        /// Reports a fixed size of 4 bytes, the same count Deserialize hands back in byteSize, so
        /// the slot width is known before any data is read.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        /// <summary>
        /// Casts the enum to int and writes it at offset, returning the count that WriteInt32
        /// reports. For example, a value of 3 written at offset 10 fills bytes 10 to 13.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.RectFEV.FEVType value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Examples.RectFEV.FEVType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the 4 bytes at offset and casts them back to the enum. An int with no named
            // member still casts without error, so whatever was written comes back unchanged.
            return (global::Gamelogic.Grids2.Examples.RectFEV.FEVType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable FEVType as one flag byte followed by the 4-byte value, 5 bytes in total
    /// even when the value is null.
    /// </summary>
    public class NullableRectFEV_FEVTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.FEVType>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableRectFEV_FEVTypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            // 5 is 1 flag byte plus 4 value bytes, and it is the same for null and non-null
            // values.
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.FEVType> value)
        {
            // The flag is written first so that Deserialize can tell from the byte at offset
            // whether the next four bytes hold a value.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null nothing follows the flag, but the buffer is still grown to offset + 5
                // so the slot keeps its full width. Without this, a null at the end of the buffer
                // would leave the buffer shorter than the 5 bytes returned.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns 5 from both branches, matching GetLength. For example, at offset 10 the flag
            // sits at byte 10, the int fills bytes 11 to 14, and the next field starts at 15.
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.FEVType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // When the flag is false the four payload bytes are not read, but byteSize is still 5,
            // so the caller steps past them.
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.FEVType>);
            }
            // The value starts one byte after the flag.
            return (global::Gamelogic.Grids2.Examples.RectFEV.FEVType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Compares FEVType values by their underlying int, for use in hashed collections.
    /// </summary>
    public class RectFEV_FEVTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.RectFEV.FEVType>
    {
        
        public RectFEV_FEVTypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Examples.RectFEV.FEVType x, global::Gamelogic.Grids2.Examples.RectFEV.FEVType y)
        {
            return x == y;
        }
        
        /// <summary>
        /// Uses the int value itself as the hash, so a value of 2 hashes to 2. Values that Equals
        /// treats as equal therefore always get equal hashes.
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids2.Examples.RectFEV.FEVType x)
        {
            return (int) x;
        }
    }
    
    /// <summary>
    /// Uses the same 4-byte int layout as the FEVType formatter, applied to RectFEV.MazeType.
    /// </summary>
    public class RectFEV_MazeTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.RectFEV.MazeType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public RectFEV_MazeTypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.RectFEV.MazeType value)
        {
            // Writes (int)value at offset and passes the written count back to the caller.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Examples.RectFEV.MazeType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the int at offset back to MazeType. A byteSize of 4 tells the caller how far
            // to advance.
            return (global::Gamelogic.Grids2.Examples.RectFEV.MazeType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable MazeType in a 5-byte slot, with the flag at offset and the value at offset
    /// + 1.
    /// </summary>
    public class NullableRectFEV_MazeTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.MazeType>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableRectFEV_MazeTypeFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.MazeType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer over the unused value bytes, so a null takes the same 5 bytes
                // as a present value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.MazeType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Returns an empty Nullable for a false flag, without reading from offset + 1.
                return default(global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.MazeType>);
            }
            return (global::Gamelogic.Grids2.Examples.RectFEV.MazeType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Gives MazeType equality and hashing that agree with each other, both based on the int value.
    /// </summary>
    public class RectFEV_MazeTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.RectFEV.MazeType>
    {
        
        public RectFEV_MazeTypeEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Examples.RectFEV.MazeType x, global::Gamelogic.Grids2.Examples.RectFEV.MazeType y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Examples.RectFEV.MazeType x)
        {
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes RectFEV.Symmetry values with the same 4-byte int layout.
    /// </summary>
    public class RectFEV_SymmetryFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.RectFEV.Symmetry> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public RectFEV_SymmetryFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.RectFEV.Symmetry value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Examples.RectFEV.Symmetry Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts any int read back to the enum, so a value comes back exactly as it was
            // written.
            return (global::Gamelogic.Grids2.Examples.RectFEV.Symmetry)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable Symmetry as 1 flag byte and then 4 value bytes, always 5 bytes.
    /// </summary>
    public class NullableRectFEV_SymmetryFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.Symmetry>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableRectFEV_SymmetryFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.Symmetry> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Reserves the 4 value bytes even for null, so the slot width never depends on the
                // flag.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.Symmetry> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A cleared flag produces null, and the payload bytes are skipped.
                return default(global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.Symmetry>);
            }
            return (global::Gamelogic.Grids2.Examples.RectFEV.Symmetry)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    public class RectFEV_SymmetryEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.RectFEV.Symmetry>
    {
        
        public RectFEV_SymmetryEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Examples.RectFEV.Symmetry x, global::Gamelogic.Grids2.Examples.RectFEV.Symmetry y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Examples.RectFEV.Symmetry x)
        {
            // The hash is the int value, so two Symmetry values that compare equal also hash
            // alike.
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes RectFEV.WallDirection as a 4-byte int at the given offset.
    /// </summary>
    public class RectFEV_WallDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.RectFEV.WallDirection> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public RectFEV_WallDirectionFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.RectFEV.WallDirection value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Examples.RectFEV.WallDirection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the int at offset and casts it to WallDirection, reporting 4 bytes consumed.
            return (global::Gamelogic.Grids2.Examples.RectFEV.WallDirection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
    
    /// <summary>
    /// Stores a nullable WallDirection as a flag byte and then the int, a fixed 5 bytes.
    /// </summary>
    public class NullableRectFEV_WallDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.WallDirection>> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableRectFEV_WallDirectionFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.WallDirection> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Extends the buffer to offset + 5 for null, so the 5 returned below is backed by
                // real bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.WallDirection> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Gamelogic.Grids2.Examples.RectFEV.WallDirection>);
            }
            // Reads the value from offset + 1, past the flag byte.
            return (global::Gamelogic.Grids2.Examples.RectFEV.WallDirection)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
    
    /// <summary>
    /// Compares and hashes WallDirection by its underlying int.
    /// </summary>
    public class RectFEV_WallDirectionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.RectFEV.WallDirection>
    {
        
        public RectFEV_WallDirectionEqualityComparer()
        {
        }
        
        public bool Equals(global::Gamelogic.Grids2.Examples.RectFEV.WallDirection x, global::Gamelogic.Grids2.Examples.RectFEV.WallDirection y)
        {
            return x == y;
        }
        
        public int GetHashCode(global::Gamelogic.Grids2.Examples.RectFEV.WallDirection x)
        {
            return (int) x;
        }
    }
    
    /// <summary>
    /// Writes FEVMaze.MazeAlgorithm as a 4-byte int, with the same read and write layout as the
    /// RectFEV formatters above.
    /// </summary>
    public class FEVMaze_MazeAlgorithmFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public FEVMaze_MazeAlgorithmFormatter()
        {
            
        }
        
        public override global::System.Nullable<int> GetLength()
        {
            return (global::System.Nullable<int>)4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the 4 bytes at offset back to MazeAlgorithm. The byteSize of 4 matches
            // GetLength.
            return (global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Formatter for CairoTileGridBuilder.Shape. Each value takes exactly 4 bytes, holding the enum
    /// converted to int. The same layout is repeated for every non-nullable enum formatter below,
    /// so changing it here without changing Deserialize would misalign every later field in the
    /// buffer.
    /// </summary>
    public class CairoTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.CairoTileGridBuilder.Shape>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public CairoTileGridBuilder_ShapeFormatter()
        {
        }
        
        /// <summary>
        /// A non-null length marks the type as fixed-size: every Shape costs 4 bytes no matter
        /// which member it is. This must equal both what Serialize returns and the byteSize that
        /// Deserialize reports.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        
        /// <summary>
        /// The enum is cast to int and written at offset. The method returns the byte count that
        /// BinaryUtil reports, which callers add to offset to find the next field. For example, a
        /// Shape whose integer value is 2, written at offset 8, fills bytes 8 to 11, and the next
        /// write starts at 12.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.CairoTileGridBuilder.Shape value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        /// <summary>
        /// Reads the 4 bytes at offset back as an Int32 and casts the result to Shape. The tracker
        /// argument plays no part in reading an enum.
        /// </summary>
        public override global::Gamelogic.Grids.CairoTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed at 4 to match GetLength, so the caller steps past this field the
            // same way whatever value was stored.
            byteSize = 4;
            // The cast performs no range check. An integer that matches no declared Shape member
            // still comes back as a Shape carrying that raw number, so callers that switch on the
            // result should have a default case.
            return (global::Gamelogic.Grids.CairoTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Formatter for Nullable&lt;CairoTileGridBuilder.Shape&gt;. The layout is a 1-byte flag at
    /// offset followed by a 4-byte Int32 at offset + 1. The full 5 bytes are reserved even for
    /// null, which keeps the type fixed-length and lets every nullable enum formatter below share
    /// this layout.
    /// </summary>
    public class NullableCairoTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.Shape>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableCairoTileGridBuilder_ShapeFormatter()
        {
        }
        
        /// <summary>
        /// The length is 5 for every value, null included: 1 byte for the has-value flag plus 4 for
        /// the Int32 payload.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }
        
        /// <summary>
        /// Always returns 5, whichever branch runs, so the caller's offset advances by the same
        /// amount for null and non-null values.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.Shape> value)
        {
            // The flag goes first, so Deserialize can decide from this single byte whether the
            // payload that follows means anything.
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The payload sits one byte after the flag. For a value with integer 7 written at
                // offset 20, the flag is at 20, bytes 21 to 24 hold 7, and the next field starts
                // at 25.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag was written for null. This call still grows the buffer so that it
                // covers at least the full 5-byte slot, which keeps the buffer consistent with the
                // fixed length that this method returns. The four payload bytes are not written
                // here.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            // Matches GetLength. If the two disagreed, the fields that follow would be written at
            // a different place from where they are read.
            return 5;
        }
        
        /// <summary>
        /// Reads the flag and returns null when it is false. Otherwise it reads the Int32 at offset
        /// + 1 and casts it to Shape.
        /// </summary>
        public override global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the branch, so a null still tells the caller to skip all 5
            // bytes, including the unread payload.
            byteSize = 5;
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            // When the flag is false, the payload bytes are never inspected, so whatever they
            // contain has no effect on the result.
            if (!h)
            {
                return null;
            }
            else
            {
                // As in the non-nullable formatter, no range check is made on the integer before
                // the cast.
                return (global::Gamelogic.Grids.CairoTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for CairoTileGridBuilder.Shape. It compares with == on the enum and hashes to the
    /// underlying integer, so equal values always produce equal hashes.
    /// </summary>
    public class CairoTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.CairoTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.CairoTileGridBuilder.Shape x, global::Gamelogic.Grids.CairoTileGridBuilder.Shape y)
        {
            // Enum == compares the underlying integer values, so two members declared with the
            // same number count as equal.
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.CairoTileGridBuilder.Shape x)
        {
            // The hash is the enum's own integer value. For example, a member with value 3 hashes
            // to 3, and distinct values give distinct hashes.
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for CairoTileGridBuilder.MapType. It uses the same Int32 layout as
    /// the Shape formatter above, but for a different enum.
    /// </summary>
    public class CairoTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.CairoTileGridBuilder.MapType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public CairoTileGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.CairoTileGridBuilder.MapType value)
        {
            // The value is written as a plain Int32, and the returned byte count moves the
            // caller's offset forward.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.CairoTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is always 4. Any integer read back is cast to MapType without checking that
            // it names a declared member.
            return (global::Gamelogic.Grids.CairoTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable MapType uses the 5-byte layout: a has-value flag at offset and the Int32 at offset
    /// + 1.
    /// </summary>
    public class NullableCairoTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.MapType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableCairoTileGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.MapType> value)
        {
            // Writing the flag first lets Deserialize return null without reading the remaining
            // four bytes.
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, the buffer still grows to cover the whole slot, so the returned length
                // of 5 stays true.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.CairoTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // byteSize is 5 on both paths. A false flag yields null, and a true flag reads the
            // Int32 that follows it.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.CairoTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Equality uses ==, and the hash is the integer value of the MapType.
    /// </summary>
    public class CairoTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.CairoTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.CairoTileGridBuilder.MapType x, global::Gamelogic.Grids.CairoTileGridBuilder.MapType y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.CairoTileGridBuilder.MapType x)
        {
            // Hashing to the integer keeps GetHashCode consistent with Equals: values that compare
            // equal share a number, and so share a hash.
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for DiamondMeshGridBuilder.Shape. The value is stored as its Int32
    /// conversion at offset.
    /// </summary>
    public class DiamondMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public DiamondMeshGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape value)
        {
            // The enum is cast to int before writing. Serialize's return value and GetLength must
            // both stay at 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No validation happens on the read. An out-of-range integer becomes a Shape with that
            // raw value.
            return (global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableDiamondMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableDiamondMeshGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, only the flag is written, but the buffer is grown across the whole
                // 5-byte slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag returns null while still reporting 5 bytes consumed. A true flag reads
            // the Int32 at offset + 1.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for DiamondMeshGridBuilder.Shape, built on == and the enum's integer value.
    /// </summary>
    public class DiamondMeshGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape x, global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.DiamondMeshGridBuilder.Shape x)
        {
            // The hash equals the underlying integer, matching what Equals treats as the same
            // value.
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte Int32 formatter for DiamondMeshGridBuilder.MapType.
    /// </summary>
    public class DiamondMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public DiamondMeshGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is reported as 4 on every read. The integer is cast to MapType as-is.
            return (global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableDiamondMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableDiamondMeshGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null case still reserves the payload bytes, so the slot size does not depend
                // on whether a value is present.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag alone decides between returning null and reading the Int32 payload. The
            // reported size stays 5 either way.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for DiamondMeshGridBuilder.MapType. It compares by == and hashes to the integer
    /// value.
    /// </summary>
    public class DiamondMeshGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType x, global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.DiamondMeshGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for DiamondTileGridBuilder.Shape, storing the enum as an Int32.
    /// </summary>
    public class DiamondTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.DiamondTileGridBuilder.Shape>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public DiamondTileGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.DiamondTileGridBuilder.Shape value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.DiamondTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads back the 4 bytes written by Serialize at the same offset and casts them, with
            // no range check.
            return (global::Gamelogic.Grids.DiamondTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable DiamondTileGridBuilder.Shape formatter, using the 5-byte flag-plus-Int32 layout.
    /// </summary>
    public class NullableDiamondTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.Shape>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableDiamondTileGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.Shape> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The buffer is grown to cover all 5 bytes even though only the flag was written
                // for null.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Reads the flag byte first. The Int32 at offset + 1 is read only when the flag is
            // true.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.DiamondTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for DiamondTileGridBuilder.Shape, based on == and the integer value.
    /// </summary>
    public class DiamondTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.DiamondTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.DiamondTileGridBuilder.Shape x, global::Gamelogic.Grids.DiamondTileGridBuilder.Shape y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.DiamondTileGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte Int32 formatter for DiamondTileGridBuilder.MapType.
    /// </summary>
    public class DiamondTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.DiamondTileGridBuilder.MapType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public DiamondTileGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.DiamondTileGridBuilder.MapType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.DiamondTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize of 4 matches GetLength. The read integer is cast to MapType as-is.
            return (global::Gamelogic.Grids.DiamondTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableDiamondTileGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.MapType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableDiamondTileGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.MapType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Reserving the full slot for null keeps this formatter fixed at 5 bytes, in step
                // with GetLength.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.DiamondTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag yields null. Otherwise the payload one byte past the flag is read.
            // Either way the caller advances 5 bytes.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.DiamondTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for DiamondTileGridBuilder.MapType. Equal values give equal hashes because the hash
    /// is the integer value.
    /// </summary>
    public class DiamondTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.DiamondTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.DiamondTileGridBuilder.MapType x, global::Gamelogic.Grids.DiamondTileGridBuilder.MapType y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.DiamondTileGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for FlatHexMeshGridBuilder.Shape, storing the value cast to Int32.
    /// </summary>
    public class FlatHexMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public FlatHexMeshGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer at offset is cast to Shape without checking that it names a declared
            // member.
            return (global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableFlatHexMeshGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableFlatHexMeshGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, the whole 5-byte slot is still reserved, so the next field's position
                // does not depend on this value.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // byteSize stays 5 whatever the flag says. Only a true flag causes the payload to be
            // read.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for FlatHexMeshGridBuilder.Shape, using == and the integer value as the hash.
    /// </summary>
    public class FlatHexMeshGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape x, global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.FlatHexMeshGridBuilder.Shape x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte Int32 formatter for FlatHexMeshGridBuilder.MapType.
    /// </summary>
    public class FlatHexMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public FlatHexMeshGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reports 4 bytes consumed and casts the stored integer back to MapType unchecked.
            return (global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable FlatHexMeshGridBuilder.MapType formatter, using the same 5-byte flag-then-Int32
    /// layout.
    /// </summary>
    public class NullableFlatHexMeshGridBuilder_MapTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableFlatHexMeshGridBuilder_MapTypeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag is written for null. This call grows the buffer across the
                // remaining payload bytes.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag returns null. A true flag reads the Int32 that follows it. 5 bytes are
            // reported in both cases.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                return (global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }

    /// <summary>
    /// Comparer for FlatHexMeshGridBuilder.MapType. It compares with == and hashes to the enum's
    /// integer value.
    /// </summary>
    public class FlatHexMeshGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType x, global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType y)
        {
            return x == y;
        }

        
        public int GetHashCode(global::Gamelogic.Grids.FlatHexMeshGridBuilder.MapType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for FlatHexTileGridBuilder.Shape, writing the enum as an Int32 at
    /// offset.
    /// </summary>
    public class FlatHexTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public FlatHexTileGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the Int32 at offset back to Shape with no range check, and reports 4 bytes
            // consumed.
            return (global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableFlatHexTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public NullableFlatHexTileGridBuilder_ShapeFormatter()
        {
        }
        
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path still extends the buffer over all 5 bytes, so the returned length
                // matches GetLength.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            
            }
    
            return 5;
        }
        
        public override global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag at offset decides the result. A false flag returns null without touching
            // the payload bytes.
            var h = BinaryUtil.ReadBoolean(ref bytes, offset);
    
            if (!h)
            {
                return null;
            }
            else
            {
                // The payload is read one byte past the flag and cast to Shape unchecked. For a
                // flag at offset 30, the Int32 is read from bytes 31 to 34.
                return (global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}

/*
 * Converts several grid builder enum types (Shape and MapType of the PointyHexMesh, PointyHexTile,
 * PointyRhombTile and PointyTriTile builders, plus PointListTileGridBuilder.MapType) to and from
 * fixed-size binary, with an equality comparer for each. A plain enum is stored as its 4-byte
 * integer value. A nullable enum takes a 5-byte slot: one flag byte at the offset, then the
 * integer in the next four bytes. Each Serialize writes at the given offset and returns the slot
 * size, and each Deserialize reads the same slot and reports the same size through byteSize. No
 * formatter or comparer keeps any state, so one instance can serve any number of calls.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Handles nullable PointListTileGridBuilder.MapType in a 5-byte slot: a presence flag at the
    /// offset, followed by the integer value at offset+1 through offset+4.
    /// </summary>
    public class NullablePointListTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointListTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The length is 5 whether or not a value is present, because a null still reserves the
            // four integer bytes. This matches the byteSize of 5 that Deserialize reports on both
            // paths.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.MapType> value)
    {
            // The flag is written first, at the start of the slot. Deserialize reads it from the
            // same position to decide whether the integer bytes mean anything.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Worked example: for a slot starting at offset 10 and a value whose integer is 2,
                // the flag goes at 10 and the integer 2 fills bytes 11 to 14. That makes the 5
                // bytes the method returns.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag is written for a null, so the buffer is grown here to still cover
                // the reserved integer bytes. Nothing is written into them, and they keep whatever
                // the buffer already held.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The size is a fixed 5 on both branches and does not depend on what the individual
            // Write calls report.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // byteSize is set before the flag is checked, so a null also reports all 5 bytes as
            // consumed and the caller steps past the unused integer bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag ends the read here, without touching the four integer bytes, since
                // Serialize leaves them unwritten for a null.
                return null;
            }
            // Casting an int to an enum does no range check. Any stored integer, including one
            // that names no declared member, comes back as a MapType value.
            var hoge = (global::Gamelogic.Grids.PointListTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Compares PointListTileGridBuilder.MapType values directly by their underlying number and
    /// hashes them by that same number.
    /// </summary>
    public class PointListTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointListTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PointListTileGridBuilder.MapType x, global::Gamelogic.Grids.PointListTileGridBuilder.MapType y)
        {
            // Enum == compares underlying values. Two differently named members that share a
            // number therefore count as equal.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointListTileGridBuilder.MapType x)
        {
            // The hash is the integer value itself, so values that Equals treats as equal always
            // get the same hash. For example, a value of 3 hashes to 3.
            return (int)x;
        }
    }
    /// <summary>
    /// Stores PointyHexMeshGridBuilder.Shape as a bare 4-byte integer with no presence flag, since
    /// a non-nullable enum always has a value.
    /// </summary>
    public class PointyHexMeshGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape> where TTypeResolver : ITypeResolver, new()
    {
        public PointyHexMeshGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The fixed size of 4 matches the byteSize that Deserialize sets, so the two sides
            // agree on how far one value extends.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape value)
    {
            // The result is whatever byte count WriteInt32 reports for the integer written at the
            // offset. Deserialize assumes that count is 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // The size is fixed rather than read from the data, because the integer is the whole
            // encoding.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // The cast is unchecked: an integer with no matching Shape member still yields a Shape
            // value instead of failing.
            return (global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape)t;
    }
    }
    /// <summary>
    /// Nullable form of PointyHexMeshGridBuilder.Shape, using the same 5-byte layout as the other
    /// nullable formatters here: flag byte, then the integer.
    /// </summary>
    public class NullablePointyHexMeshGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyHexMeshGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Null and non-null both occupy 5 bytes. This keeps the slot size independent of the
            // value.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape> value)
    {
            // The flag records HasValue and is the only byte that Deserialize checks before
            // deciding to read the integer.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer starts one byte past the flag. Writing it at the offset itself would
                // overwrite the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path grows the buffer so the four integer bytes still exist past the
                // flag, keeping the slot at 5 bytes even though they stay unwritten.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Set before the flag check so both the null and the non-null path report the full
            // slot.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Returns null without reading offset+1 onward, because those bytes are unwritten
                // for a null.
                return null;
            }
            // The integer at offset+1 is cast to Shape with no check that it names a declared
            // member.
            var hoge = (global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Equality and hashing for PointyHexMeshGridBuilder.Shape, based only on the underlying
    /// integer.
    /// </summary>
    public class PointyHexMeshGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape x, global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape y)
        {
            // Compares underlying numbers, so aliases with the same number are equal.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyHexMeshGridBuilder.Shape x)
        {
            // Returning the integer as the hash keeps equal values on equal hashes. Distinct
            // values never collide as long as their integers differ.
            return (int)x;
        }
    }
    /// <summary>
    /// Writes PointyHexMeshGridBuilder.MapType as its plain 4-byte integer, the same scheme used
    /// for the Shape enums.
    /// </summary>
    public class PointyHexMeshGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType> where TTypeResolver : ITypeResolver, new()
    {
        public PointyHexMeshGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Every value uses the same 4 bytes, so the length is known without looking at the
            // value.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType value)
    {
            // Passes through the byte count from WriteInt32, which GetLength and Deserialize take
            // to be 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Fixed at 4 so the caller advances past exactly the integer written by Serialize.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // An out-of-range integer still converts silently into a MapType value, because enum
            // casts are unchecked.
            return (global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType)t;
    }
    }
    /// <summary>
    /// Nullable PointyHexMeshGridBuilder.MapType in a 5-byte slot. Byte 0 is the presence flag and
    /// bytes 1 to 4 hold the integer.
    /// </summary>
    public class NullablePointyHexMeshGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyHexMeshGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The size covers the flag plus the integer, and stays 5 even for a null.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType> value)
    {
            // Deserialize depends on this flag coming first. Changing the order would break
            // reading of existing data.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // For example, at offset 0 a present value with integer 1 leaves the flag at byte
                // 0 and the integer at bytes 1 to 4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Ensures the buffer covers the slot's unwritten integer bytes, so a null takes as
                // much room as a value.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns the fixed slot size rather than the sum of the bytes actually written.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Reported before branching so that a null, like a value, consumes all 5 bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // No integer is read for a null, since Serialize leaves those bytes unset.
                return null;
            }
            // Reads the integer right after the flag and casts it without validating it against
            // the declared members.
            var hoge = (global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Matches PointyHexMeshGridBuilder.MapType values by their number and uses that number as the
    /// hash.
    /// </summary>
    public class PointyHexMeshGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType x, global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType y)
        {
            // Equality is numeric on the underlying value.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyHexMeshGridBuilder.MapType x)
        {
            // Equal values yield equal hashes because the hash is the value itself, for example 0
            // maps to 0.
            return (int)x;
        }
    }
    /// <summary>
    /// Stores PointyHexTileGridBuilder.Shape as its raw 4-byte integer.
    /// </summary>
    public class PointyHexTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape> where TTypeResolver : ITypeResolver, new()
    {
        public PointyHexTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The length is constant at 4 for every Shape value.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape value)
    {
            // Returns the count that WriteInt32 reports, which has to match the 4 bytes that
            // Deserialize consumes.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Always 4, because nothing else belongs to this encoding.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // The conversion accepts any integer, including values outside the declared Shape
            // members.
            return (global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape)t;
    }
    }
    /// <summary>
    /// Nullable PointyHexTileGridBuilder.Shape as a flag byte followed by the 4-byte integer, 5
    /// bytes in total.
    /// </summary>
    public class NullablePointyHexTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyHexTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Constant 5 bytes with or without a value.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape> value)
    {
            // The flag comes first so the reader can tell a null from a value before touching the
            // integer.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer goes at offset+1, directly after the flag byte.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null writes only the flag, so this reserves room for the four integer bytes
                // that are left unwritten.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The slot size is returned regardless of which branch ran.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Set up front so a null still reports the whole 5-byte slot as read.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The unwritten integer bytes are ignored when the flag is false.
                return null;
            }
            // The integer after the flag is cast to Shape unchecked.
            var hoge = (global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Compares PointyHexTileGridBuilder.Shape values by their number and hashes them by the same
    /// number.
    /// </summary>
    public class PointyHexTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape x, global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape y)
        {
            // Two values are equal exactly when their underlying integers are equal.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyHexTileGridBuilder.Shape x)
        {
            // Using the integer as the hash keeps the hash consistent with Equals.
            return (int)x;
        }
    }
    /// <summary>
    /// Writes PointyHexTileGridBuilder.MapType as a bare 4-byte integer.
    /// </summary>
    public class PointyHexTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType> where TTypeResolver : ITypeResolver, new()
    {
        public PointyHexTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Fixed 4 bytes, with no flag because the value cannot be null.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType value)
    {
            // The byte count comes from WriteInt32, and Deserialize relies on it being 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // The fixed 4 matches GetLength.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // Integers outside the declared MapType members are not rejected.
            return (global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType)t;
    }
    }
    /// <summary>
    /// Nullable PointyHexTileGridBuilder.MapType stored as a flag and an integer in a 5-byte slot.
    /// </summary>
    public class NullablePointyHexTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyHexTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Constant slot size, including for a null.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType> value)
    {
            // Writes the presence flag at the start of the slot.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Worked example: at offset 20, a value with integer 4 puts the flag at 20 and the
                // integer at 21 to 24.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For a null, the buffer is still grown to cover the reserved integer bytes past
                // the flag.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The fixed slot size is returned on both branches.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Assigned before the flag is read, so a null also consumes 5 bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A null never reads the integer bytes.
                return null;
            }
            // Reads the integer at offset+1 and converts it with no range check.
            var hoge = (global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Equality and hashing of PointyHexTileGridBuilder.MapType by underlying integer.
    /// </summary>
    public class PointyHexTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType x, global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType y)
        {
            // Numeric comparison of the underlying values.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyHexTileGridBuilder.MapType x)
        {
            // The hash equals the integer, so equal values hash alike.
            return (int)x;
        }
    }
    /// <summary>
    /// Encodes PointyRhombTileGridBuilder.Shape as its 4-byte integer value.
    /// </summary>
    public class PointyRhombTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape> where TTypeResolver : ITypeResolver, new()
    {
        public PointyRhombTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Every Shape takes exactly 4 bytes.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape value)
    {
            // Returns the byte count from WriteInt32, which has to agree with the 4 that
            // Deserialize reports.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Fixed 4, the same as GetLength.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // Any integer converts to Shape, declared or not.
            return (global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape)t;
    }
    }
    /// <summary>
    /// Nullable PointyRhombTileGridBuilder.Shape in a 5-byte slot made of a flag byte and an
    /// integer.
    /// </summary>
    public class NullablePointyRhombTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyRhombTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // 5 bytes whether the value is present or null.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape> value)
    {
            // The flag leads the slot and tells Deserialize whether an integer follows.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Placed one byte after the flag, filling offset+1 through offset+4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Keeps a null's slot at 5 bytes by growing the buffer over the integer bytes that
                // are left unwritten.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The fixed size is returned for both outcomes.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Reported before the branch so both paths consume 5 bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The integer bytes are skipped when the flag says there is no value.
                return null;
            }
            // The integer after the flag becomes a Shape without validation.
            var hoge = (global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Compares and hashes PointyRhombTileGridBuilder.Shape by its underlying number.
    /// </summary>
    public class PointyRhombTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape x, global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape y)
        {
            // Values with equal integers compare equal.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyRhombTileGridBuilder.Shape x)
        {
            // The integer itself is the hash, which stays consistent with Equals.
            return (int)x;
        }
    }
    /// <summary>
    /// Writes PointyRhombTileGridBuilder.MapType as a plain 4-byte integer.
    /// </summary>
    public class PointyRhombTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType> where TTypeResolver : ITypeResolver, new()
    {
        public PointyRhombTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The length is constant at 4.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType value)
    {
            // Passes on WriteInt32's byte count, which is expected to equal the 4 that Deserialize
            // reads.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Always 4, matching GetLength.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // The unchecked cast admits integers that name no declared MapType member.
            return (global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType)t;
    }
    }
    /// <summary>
    /// Nullable PointyRhombTileGridBuilder.MapType using a flag byte then the integer, 5 bytes in
    /// all.
    /// </summary>
    public class NullablePointyRhombTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyRhombTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The same 5 bytes for a null as for a value.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType> value)
    {
            // The flag byte sits at the offset, ahead of the integer.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer occupies offset+1 through offset+4.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null reserves the integer bytes without writing them, so the slot size stays
                // fixed.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns the fixed slot size.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Set first so a null reports the full slot as consumed.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Returns null without reading the unwritten integer bytes.
                return null;
            }
            // Converts the integer after the flag with no range check.
            var hoge = (global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// PointyRhombTileGridBuilder.MapType equality and hash, both based on the integer value.
    /// </summary>
    public class PointyRhombTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType x, global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType y)
        {
            // Compares the underlying integers.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyRhombTileGridBuilder.MapType x)
        {
            // The hash equals the integer, so Equals and GetHashCode stay consistent.
            return (int)x;
        }
    }
    /// <summary>
    /// Stores PointyTriTileGridBuilder.Shape as its bare 4-byte integer.
    /// </summary>
    public class PointyTriTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape> where TTypeResolver : ITypeResolver, new()
    {
        public PointyTriTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // Every value takes exactly 4 bytes.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape value)
    {
            // Returns WriteInt32's byte count, which Deserialize takes to be 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Fixed 4, matching GetLength.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // No check that the integer matches a declared Shape member.
            return (global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape)t;
    }
    }
    /// <summary>
    /// Nullable PointyTriTileGridBuilder.Shape as a flag byte plus the integer, in a fixed 5-byte
    /// slot.
    /// </summary>
    public class NullablePointyTriTileGridBuilder_ShapeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyTriTileGridBuilder_ShapeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The size stays 5 even when the value is null.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape> value)
    {
            // The flag at the offset is what Deserialize checks first.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // For example, with offset 5 and integer 7, the flag is at byte 5 and the integer
                // at bytes 6 to 9.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When null, the buffer is grown over the unwritten integer bytes so the slot
                // keeps its 5-byte size.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The same fixed size is returned on both branches.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Reported before branching, so a null also consumes 5 bytes.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // The integer bytes are not read for a null.
                return null;
            }
            // The integer after the flag is cast to Shape without any range check.
            var hoge = (global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// Compares and hashes PointyTriTileGridBuilder.Shape by underlying number.
    /// </summary>
    public class PointyTriTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape>
    {
        public bool Equals(global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape x, global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape y)
        {
            // Equal integers mean equal values.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyTriTileGridBuilder.Shape x)
        {
            // Returns the integer as the hash, which keeps it consistent with Equals.
            return (int)x;
        }
    }
    /// <summary>
    /// Writes PointyTriTileGridBuilder.MapType as a plain 4-byte integer.
    /// </summary>
    public class PointyTriTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType> where TTypeResolver : ITypeResolver, new()
    {
        public PointyTriTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // The length is fixed at 4 for every value.
            return 4;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType value)
    {
            // Returns WriteInt32's byte count, which is expected to match the 4 that Deserialize
            // consumes.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
    }
        public override global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Constant 4, as GetLength states.
            byteSize = 4;
            var t = BinaryUtil.ReadInt32(ref bytes, offset);
            // Integers with no declared MapType member still convert silently.
            return (global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType)t;
    }
    }
    /// <summary>
    /// Nullable PointyTriTileGridBuilder.MapType stored as a flag byte followed by the integer, 5
    /// bytes in total.
    /// </summary>
    public class NullablePointyTriTileGridBuilder_MapTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType>> where TTypeResolver : ITypeResolver, new()
    {
        public NullablePointyTriTileGridBuilder_MapTypeFormatter()
    {
    }
        public override int? GetLength()
    {
            // A null occupies the same 5 bytes as a value.
            return 5;
    }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType> value)
    {
            // The presence flag is written at the start of the slot.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer follows the flag at offset+1.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null writes only the flag, so this reserves the remaining four bytes of the
                // slot without writing them.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The fixed slot size is returned regardless of the branch.
            return 5;
    }
        public override global::System.Nullable<global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
    {
            // Set before the flag is checked so a null reports all 5 bytes as consumed.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null without reading the integer bytes.
                return null;
            }
            // Reads the integer after the flag and casts it to MapType unchecked.
            var hoge = (global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            return hoge;
    }
    }
    /// <summary>
    /// PointyTriTileGridBuilder.MapType equality and hashing, both by underlying integer.
    /// </summary>
    public class PointyTriTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType>
    {
        public bool Equals(global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType x, global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType y)
        {
            // Compares the underlying numeric values.
            return x == y;
        }
        public int GetHashCode(global::Gamelogic.Grids.PointyTriTileGridBuilder.MapType x)
        {
            // The hash is the integer itself, so equal values always hash alike.
            return (int)x;
        }
    }
}

using ZeroFormatter;
using ZeroFormatter.Segments;
using System;
using System.Collections.Generic;
using ZeroFormatter.Internal;
using System.Collections;
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    /// <summary>
    /// Equality comparer that works on FlatHexTileGridBuilder.Shape
    /// </summary>
	public class FlatHexTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatHexTileGridBuilder_ShapeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape x, global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape y)
		{
			// Compares the underlying integer values, so two members that share a number count as
			// equal.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatHexTileGridBuilder.Shape x)
		{
			// The hash is the underlying integer, so equal values always hash alike, as
			// IEqualityComparer requires. For example, a member numbered 3 hashes to 3.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for FlatHexTileGridBuilder.MapType.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class FlatHexTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// The enum is stored as its underlying integer in four bytes. Changing this number
			// alone would shift every field laid out after it.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType value)
		{
			// The enum's integer value is written, not its name. Renumbering or reordering the
			// members changes what data saved earlier reads back as. The count this call returns
			// becomes the written size, which must stay equal to GetLength.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Always four, the same as GetLength, whatever the stored value is.
			byteSize = 4;
			// Any stored integer casts to the enum, including one that no member declares.
			return (global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable FlatHexTileGridBuilder.MapType. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableFlatHexTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// A fixed five bytes: one flag byte plus a four-byte integer. A non-null length tells
			// the caller every instance takes exactly this much space, so Serialize and
			// Deserialize must both use five in every case.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType> value)
		{
			// Layout is a one-byte presence flag at offset, then the enum's integer value at
			// offset + 1. For offset 10 the flag sits at 10, the value fills 11 to 14, and the
			// next field starts at 15.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// For a Nullable this test is the same as value.HasValue, so it always agrees with the
			// flag written above.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// A null value writes only the flag byte, but the slot must still span five bytes
				// so the size returned below holds and the next value starts at offset + 5. This
				// grows the buffer to that length without writing the four value bytes, so they
				// keep whatever the buffer already held.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five, whether or not a value was present, so it matches GetLength and the
			// reader's byteSize.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Set before the flag is read and kept at five on both branches. A null entry still
			// takes the full slot, so the reader moves past the four unread value bytes.
			byteSize = 5;
			// The flag decides whether the four bytes at offset + 1 mean anything. When it is
			// false they are never read, so their contents don't matter.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				// Gives a Nullable with no value, matching a null passed to Serialize.
				return default(global::System.Nullable<global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType>);
			}
			else
			{
				// The cast does not check that the integer is a declared member, so any stored
				// number comes back as that enum value unchanged.
				return (global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on FlatHexTileGridBuilder.MapType
    /// </summary>
	public class FlatHexTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatHexTileGridBuilder_MapTypeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType x, global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType y)
		{
			// Compares the underlying integer values, so two members that share a number count as
			// equal.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatHexTileGridBuilder.MapType x)
		{
			// The hash is the underlying integer, so it stays consistent with Equals above.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for FlatRhombTileGridBuilder.Shape.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class FlatRhombTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the enum's underlying integer. This must match the sizes used in
			// Serialize and Deserialize.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape value)
		{
			// Writes the integer value, so reordering the enum's members changes how data saved
			// earlier is read.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed at four, in step with GetLength.
			byteSize = 4;
			// The cast accepts integers that are not declared members.
			return (global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable FlatRhombTileGridBuilder.Shape. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableFlatRhombTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// One flag byte plus four value bytes, the same for null and non-null.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape> value)
		{
			// The flag byte comes first and the value follows at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Same as checking HasValue on the Nullable.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Reserves all five bytes for a null value so the fixed slot size holds. The value
				// bytes are left unwritten.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five, to match GetLength and the reader.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five on both branches, so a null entry is stepped over as a whole.
			byteSize = 5;
			// When the flag is false the value bytes at offset + 1 are ignored.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape>);
			}
			else
			{
				// The integer read at offset + 1 is cast without any range check.
				return (global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on FlatRhombTileGridBuilder.Shape
    /// </summary>
	public class FlatRhombTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatRhombTileGridBuilder_ShapeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape x, global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatRhombTileGridBuilder.Shape x)
		{
			// The underlying integer is used as the hash, which stays consistent with Equals.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for FlatRhombTileGridBuilder.MapType.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class FlatRhombTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes, matching WriteInt32 and ReadInt32 below.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType value)
		{
			// Stored as the underlying integer, so the members' numbering is part of the saved
			// format.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes, the same as GetLength.
			byteSize = 4;
			// Undeclared integers still cast to the enum without error.
			return (global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable FlatRhombTileGridBuilder.MapType. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableFlatRhombTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Flag byte plus four-byte integer. Fixed for null and non-null alike.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType> value)
		{
			// Layout is the flag at offset and the value at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Equivalent to HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Makes sure the buffer reaches offset + 5 even though only the flag is written,
				// so the returned size is truthful.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five on both paths, so the reader skips the unread value bytes of a null entry.
			byteSize = 5;
			// A false flag means the following four bytes carry no value.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType>);
			}
			else
			{
				// Cast without a range check. The integer comes back as is.
				return (global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on FlatRhombTileGridBuilder.MapType
    /// </summary>
	public class FlatRhombTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatRhombTileGridBuilder_MapTypeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType x, global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatRhombTileGridBuilder.MapType x)
		{
			// The hash equals the underlying integer.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for FlatTriTileGridBuilder.Shape.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class FlatTriTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape value)
		{
			// The integer value is what gets stored, so renumbering the members changes what older
			// data means.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Always four, as GetLength promises.
			byteSize = 4;
			// Any integer becomes an enum value, declared or not.
			return (global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable FlatTriTileGridBuilder.Shape. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableFlatTriTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Fixed five bytes: one flag byte and four value bytes.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape> value)
		{
			// The flag byte sits at offset and the value at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Same as HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// A null value still occupies five bytes. This only grows the buffer and leaves
				// the value bytes unwritten.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five whether or not a value is present.
			byteSize = 5;
			// The value bytes are read only when this flag is true.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape>);
			}
			else
			{
				// No range check on the integer read at offset + 1.
				return (global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on FlatTriTileGridBuilder.Shape
    /// </summary>
	public class FlatTriTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatTriTileGridBuilder_ShapeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape x, global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatTriTileGridBuilder.Shape x)
		{
			// The hash is the underlying integer, consistent with Equals.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for FlatTriTileGridBuilder.MapType.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class FlatTriTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType value)
		{
			// Stores the integer, so member order and numbering form part of the format.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes.
			byteSize = 4;
			// The cast accepts undeclared integers.
			return (global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable FlatTriTileGridBuilder.MapType. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableFlatTriTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// One flag byte and four value bytes, the same for null.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType> value)
		{
			// The flag comes first and the value follows at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Equivalent to HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Reserves the full five-byte slot for a null value without writing its value
				// bytes.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five on both branches.
			byteSize = 5;
			// The value bytes matter only when the flag is true.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType>);
			}
			else
			{
				// Cast without a range check.
				return (global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on FlatTriTileGridBuilder.MapType
    /// </summary>
	public class FlatTriTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public FlatTriTileGridBuilder_MapTypeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType x, global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.FlatTriTileGridBuilder.MapType x)
		{
			// The hash is the underlying integer.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for LineTileGridBuilder.Shape.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class LineTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.LineTileGridBuilder.Shape>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.LineTileGridBuilder.Shape value)
		{
			// Writes the integer value. Renumbering the members changes how saved data reads back.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.LineTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes, matching GetLength.
			byteSize = 4;
			// Undeclared integers still cast to the enum.
			return (global::Gamelogic.Grids.LineTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable LineTileGridBuilder.Shape. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableLineTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.Shape>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Flag byte plus four value bytes. Fixed in size.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.Shape> value)
		{
			// The flag is at offset and the value at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Same as HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Keeps the five-byte slot for a null value. Only the flag byte is written.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.LineTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five on both paths.
			byteSize = 5;
			// A false flag means the four bytes that follow are ignored.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.Shape>);
			}
			else
			{
				// No range check on the cast.
				return (global::Gamelogic.Grids.LineTileGridBuilder.Shape?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on LineTileGridBuilder.Shape
    /// </summary>
	public class LineTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.LineTileGridBuilder.Shape>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public LineTileGridBuilder_ShapeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.LineTileGridBuilder.Shape x, global::Gamelogic.Grids.LineTileGridBuilder.Shape y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.LineTileGridBuilder.Shape x)
		{
			// The hash is the underlying integer.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for LineTileGridBuilder.MapType.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class LineTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.LineTileGridBuilder.MapType>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.LineTileGridBuilder.MapType value)
		{
			// Writes the integer value, so the members' numbering is part of the stored format.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.LineTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes.
			byteSize = 4;
			// Undeclared integers cast without error.
			return (global::Gamelogic.Grids.LineTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable LineTileGridBuilder.MapType. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullableLineTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.MapType>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// One flag byte plus four value bytes, for null and non-null alike.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.MapType> value)
		{
			// The flag is at offset and the value at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Equivalent to HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Grows the buffer to offset + 5 for a null value so the fixed size holds.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.LineTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.MapType> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five on both branches.
			byteSize = 5;
			// The value bytes are read only when the flag is true.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.LineTileGridBuilder.MapType>);
			}
			else
			{
				// Cast without a range check.
				return (global::Gamelogic.Grids.LineTileGridBuilder.MapType?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on LineTileGridBuilder.MapType
    /// </summary>
	public class LineTileGridBuilder_MapTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.LineTileGridBuilder.MapType>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public LineTileGridBuilder_MapTypeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.LineTileGridBuilder.MapType x, global::Gamelogic.Grids.LineTileGridBuilder.MapType y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.LineTileGridBuilder.MapType x)
		{
			// The hash is the underlying integer.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for PointListTileGridBuilder.Shape.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class PointListTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PointListTileGridBuilder.Shape>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointListTileGridBuilder.Shape value)
		{
			// Stores the integer, so member numbering defines the saved data.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.PointListTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes.
			byteSize = 4;
			// The cast accepts undeclared integers.
			return (global::Gamelogic.Grids.PointListTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

    /// <summary>
    /// Formatter for nullable PointListTileGridBuilder.Shape. 
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class NullablePointListTileGridBuilder_ShapeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.Shape>>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Flag byte plus four value bytes. Fixed in size.
			return 5;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.Shape> value)
		{
			// The flag is at offset and the value at offset + 1.
			global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
			// Same as HasValue.
			if (value != null)
			{
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
			}
			else
			{
				// Reserves the whole five-byte slot for a null value without writing its value
				// bytes.
				global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
			}

			// Always five.
			return 5;
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.Shape"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.Shape> Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Five whether or not a value is present.
			byteSize = 5;
			// The value bytes are ignored when the flag is false.
			var hasValue = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
			if (!hasValue)
			{
				return default(global::System.Nullable<global::Gamelogic.Grids.PointListTileGridBuilder.Shape>);
			}
			else
			{
				// No range check on the cast.
				return (global::Gamelogic.Grids.PointListTileGridBuilder.Shape?)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
			}
		}
	}

    /// <summary>
    /// Equality comparer that works on PointListTileGridBuilder.Shape
    /// </summary>
	public class PointListTileGridBuilder_ShapeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids.PointListTileGridBuilder.Shape>
	{

	    /// <summary>
        /// constructor
        /// </summary>
        public PointListTileGridBuilder_ShapeEqualityComparer()
		{
		}

        /// <summary>
        /// Checks whether x and y are equal
        /// </summary>
        public bool Equals(global::Gamelogic.Grids.PointListTileGridBuilder.Shape x, global::Gamelogic.Grids.PointListTileGridBuilder.Shape y)
		{
			// Compares by underlying integer value.
			return x == y;
		}

        /// <summary>
        /// Gets hash code
        /// </summary>
        public int GetHashCode(global::Gamelogic.Grids.PointListTileGridBuilder.Shape x)
		{
			// The hash is the underlying integer.
			return (int)x;
		}
	}

    /// <summary>
    /// Formatter for PointListTileGridBuilder.MapType.
    /// </summary>
    /// <typeparam name="TTypeResolver">type resolver</typeparam>
	public class PointListTileGridBuilder_MapTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.PointListTileGridBuilder.MapType>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
        /// <summary>
        /// Returns length of one instance of <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.MapType"/> in bytes. Otherwise returns null.
        /// </summary>
        /// <returns>length of one instance</returns>
        public override global::System.Nullable<int> GetLength()
		{
			// Four bytes for the underlying integer.
			return 4;
		}

        /// <summary>
        /// Serializes <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.MapType"/> to bytes. 
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.PointListTileGridBuilder.MapType value)
		{
			// Writes the integer value, so renumbering the members changes what older data means.
			return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
		}

        /// <summary>
        /// Deserializes bytes to <see cref="global::Gamelogic.Grids.PointListTileGridBuilder.MapType"/>. 
        /// </summary>
        /// <param name="bytes">byte array</param>
        /// <param name="offset">offset</param>
        /// <param name="tracker">dirty tracker</param>
        /// <param name="byteSize">deserialized byte size</param>
        /// <returns>value</returns>
        public override global::Gamelogic.Grids.PointListTileGridBuilder.MapType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// Fixed four bytes, matching GetLength.
			byteSize = 4;
			// Any integer, declared or not, casts to the enum.
			return (global::Gamelogic.Grids.PointListTileGridBuilder.MapType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
		}
	}

}

/*
 * Binary formatters and equality comparers for the Model enum types, in three patterns repeated
 * for each enum. A plain formatter writes the enum as a four-byte Int32 at the given offset. A
 * nullable formatter writes a one-byte has-value flag followed by that Int32, in a five-byte slot.
 * An IEqualityComparer compares and hashes each enum by its integer value. The formatters keep no
 * fields, and for each formatter Serialize, Deserialize and GetLength report the same constant
 * size, so callers can place fixed-size slots without reading the data; no Deserialize uses its
 * DirtyTracker argument.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a nullable MailStatus as one flag byte followed by a four-byte integer. The layout
    /// is the same whether or not a value is present, so a null still takes five bytes.
    /// </summary>
    public class NullableMailStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.MailStatus>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableMailStatusFormatter()
        {
        }

        /// <summary>
        /// Fixed size of 1 flag byte + 4 value bytes. It must match the constants returned by
        /// Serialize and assigned to byteSize in Deserialize, or neighbouring fields would be
        /// misplaced.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Writes the flag at offset and the value at offset + 1. For example, at offset 10 the
        /// flag is byte 10, the value is bytes 11 to 14, and the next field starts at 15.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.MailStatus> value)
        {
            // The flag is written first in both branches, so Deserialize can always decide from
            // byte offset alone whether to read the following four bytes.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The enum is cast to int, so the stored integer is the enum's numeric value, not
                // its name; renumbering enum members changes what old data decodes to.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No value bytes are written for null, but the buffer is still grown through
                // EnsureCapacity so that the five-byte slot accounted for below fits in the array.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns 5 in both branches, never the number of bytes actually written, so a null
            // and a non-null value advance the caller's offset by the same amount.
            return 5;
        }

        /// <summary>
        /// Reads the flag at offset and, only when it is true, the integer at offset + 1; the
        /// tracker argument is not used.
        /// </summary>
        public override global::System.Nullable<global::Model.MailStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is assigned before the null check because an out parameter must be set on
            // every return path, and the slot is five bytes either way.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // For a false flag the four bytes after it are not read at all, so whatever they
                // contain has no effect on the result.
                return null;
            }
            // Casting an int to an enum never fails in C#, so an integer that names no MailStatus
            // member still comes back as a MailStatus holding that number.
            return (global::Model.MailStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares MailStatus values by their numeric value. It has no fields, so one instance can be
    /// shared.
    /// </summary>
    public class MailStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.MailStatus>
    {
        public MailStatusEqualityComparer()
        {
        }

        public bool Equals(global::Model.MailStatus x, global::Model.MailStatus y)
        {
            // The == operator on enums compares underlying values, so two members declared with
            // the same number are equal here.
            return x == y;
        }

        public int GetHashCode(global::Model.MailStatus x)
        {
            // The hash is the enum's integer value itself, so equal values from Equals always give
            // equal hashes, as the IEqualityComparer contract requires.
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a non-nullable MailType as exactly four bytes holding its integer value, with no
    /// flag byte.
    /// </summary>
    public class MailTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.MailType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public MailTypeFormatter()
        {
        }

        /// <summary>
        /// Four bytes, one Int32; Deserialize reports the same count through byteSize.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.MailType value)
        {
            // Returns the count reported by WriteInt32 rather than a literal, so the offset the
            // caller advances by comes from the write itself.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the Int32 at offset; at offset 8 it reads bytes 8 to 11 and reports 4, so the next
        /// field starts at 12.
        /// </summary>
        public override global::Model.MailType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored integer is accepted by the cast, including numbers with no matching
            // MailType member.
            return (global::Model.MailType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable MailType in a five-byte slot: flag at offset, value at offset + 1.
    /// </summary>
    public class NullableMailTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.MailType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableMailTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.MailType> value)
        {
            // The has-value flag always takes the first byte of the slot.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Written one byte past offset, because the first byte holds the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // On null only capacity is ensured; the four value bytes are left as they were.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Constant 5 keeps null and non-null slots the same width, matching GetLength.
            return 5;
        }

        public override global::System.Nullable<global::Model.MailType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are consumed whether the result is null or not.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag yields null without reading the value bytes.
                return null;
            }
            // The value sits after the flag byte; the cast does not check that the integer is a
            // defined MailType.
            return (global::Model.MailType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hashing for MailType by integer value, for use as a dictionary or set comparer.
    /// </summary>
    public class MailTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.MailType>
    {
        public MailTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.MailType x, global::Model.MailType y)
        {
            // Equal exactly when the underlying numbers are equal.
            return x == y;
        }

        public int GetHashCode(global::Model.MailType x)
        {
            // Hash equals the integer value, so members 0, 1, 2 hash to 0, 1, 2.
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a MemberType as its four-byte integer value at the given offset.
    /// </summary>
    public class MemberTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.MemberType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public MemberTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // Fixed width; a caller can reserve four bytes for this field before any value is
            // known.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.MemberType value)
        {
            // The returned count is what the caller adds to offset to reach the next field.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.MemberType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Size is fixed, so byteSize is set without looking at the data.
            byteSize = 4;
            return (global::Model.MemberType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable MemberType as flag byte plus Int32, always five bytes.
    /// </summary>
    public class NullableMemberTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.MemberType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableMemberTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // 1 + 4 bytes, the same figure both Serialize branches return.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.MemberType> value)
        {
            // Writes true or false at offset before anything else.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value goes at offset + 1; with offset 0 it fills bytes 1 to 4.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null case: room for the slot is ensured instead of writing a value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.MemberType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before any early return, as required for an out parameter.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Null is decided from the flag byte alone.
                return null;
            }
            // Out-of-range integers are returned as MemberType values without error.
            return (global::Model.MemberType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares MemberType values numerically and uses the number as the hash.
    /// </summary>
    public class MemberTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.MemberType>
    {
        public MemberTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.MemberType x, global::Model.MemberType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.MemberType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a ModifierType as a four-byte integer with no null marker, so a null cannot be stored
    /// in this format.
    /// </summary>
    public class ModifierTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ModifierType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ModifierTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // Constant width of one Int32.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.ModifierType value)
        {
            // The enum is cast to int before writing, so only its numeric value reaches the
            // buffer.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.ModifierType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Four bytes are consumed regardless of the value read.
            byteSize = 4;
            return (global::Model.ModifierType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ModifierType stored as a flag byte followed by a four-byte integer.
    /// </summary>
    public class NullableModifierTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ModifierType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableModifierTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ModifierType> value)
        {
            // The flag leads the slot so the reader knows whether a value follows.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Offset + 1 skips the flag byte.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Reserves the slot's space when there is no value to write.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Same five bytes for both cases, as GetLength states.
            return 5;
        }

        public override global::System.Nullable<global::Model.ModifierType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag is read from the first byte of the slot.
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Reads the integer after the flag and casts it; undefined numbers pass through
            // unchanged.
            return (global::Model.ModifierType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// IEqualityComparer for ModifierType based on the numeric value.
    /// </summary>
    public class ModifierTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.ModifierType>
    {
        public ModifierTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.ModifierType x, global::Model.ModifierType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.ModifierType x)
        {
            // Identity hash on the integer value; distinct values never collide.
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats an OrderType as its four-byte integer value at offset.
    /// </summary>
    public class OrderTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.OrderType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public OrderTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.OrderType value)
        {
            // Returns the write's byte count, used by the caller to move past this field.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.OrderType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The integer read at offset becomes the OrderType directly, with no range check.
            return (global::Model.OrderType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable OrderType: five-byte slot with a presence flag in front.
    /// </summary>
    public class NullableOrderTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.OrderType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableOrderTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.OrderType> value)
        {
            // First byte: whether a value is present.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value bytes start right after the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No value to write, so only buffer capacity is ensured.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.OrderType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported size is five even when the result is null, keeping readers aligned.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Reads the four bytes after the flag and casts them to OrderType.
            return (global::Model.OrderType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares and hashes OrderType by its integer value.
    /// </summary>
    public class OrderTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.OrderType>
    {
        public OrderTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.OrderType x, global::Model.OrderType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.OrderType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a PlanetStatus as a fixed four-byte integer.
    /// </summary>
    public class PlanetStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.PlanetStatus>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PlanetStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.PlanetStatus value)
        {
            // The stored form is the enum's number, so the member's numeric value must stay stable
            // for stored data to keep its meaning.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.PlanetStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads four bytes at offset; undefined numbers still produce a PlanetStatus.
            return (global::Model.PlanetStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable PlanetStatus: one flag byte then a four-byte value, five bytes in all.
    /// </summary>
    public class NullablePlanetStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.PlanetStatus>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePlanetStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.PlanetStatus> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // At offset 20 the value occupies bytes 21 to 24 after the flag at 20.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null case grows the buffer without writing value bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.PlanetStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Null is returned as soon as the flag is false.
                return null;
            }
            // Value read from offset + 1 and cast without validation.
            return (global::Model.PlanetStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Numeric equality and hashing for PlanetStatus.
    /// </summary>
    public class PlanetStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.PlanetStatus>
    {
        public PlanetStatusEqualityComparer()
        {
        }

        public bool Equals(global::Model.PlanetStatus x, global::Model.PlanetStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.PlanetStatus x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a PosType as a four-byte integer at offset.
    /// </summary>
    public class PosTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.PosType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PosTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.PosType value)
        {
            // Writes the cast integer and passes on WriteInt32's byte count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.PosType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any integer, defined as a PosType member or not.
            return (global::Model.PosType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable PosType in a fixed five-byte slot.
    /// </summary>
    public class NullablePosTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.PosType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePosTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.PosType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Skips the flag byte at offset before writing the value.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only capacity is ensured for a null, so the slot width stays five.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.PosType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always five, matching Serialize's return and GetLength.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Value bytes follow the flag; the cast performs no range check.
            return (global::Model.PosType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// PosType comparer: equal when the numbers match, hash is the number.
    /// </summary>
    public class PosTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.PosType>
    {
        public PosTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.PosType x, global::Model.PosType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.PosType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a PurchaseStatus as its four-byte integer value.
    /// </summary>
    public class PurchaseStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.PurchaseStatus>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PurchaseStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.PurchaseStatus value)
        {
            // The caller advances offset by the returned count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.PurchaseStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the Int32 at offset and casts it to PurchaseStatus.
            return (global::Model.PurchaseStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable PurchaseStatus: flag byte, then a four-byte value.
    /// </summary>
    public class NullablePurchaseStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.PurchaseStatus>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePurchaseStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.PurchaseStatus> value)
        {
            // The flag comes first so Deserialize can stop after one byte on null.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null branch: space is ensured instead of writing the value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.PurchaseStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null; the value bytes are skipped.
                return null;
            }
            // Reads the value one byte past the flag.
            return (global::Model.PurchaseStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares PurchaseStatus by its underlying number.
    /// </summary>
    public class PurchaseStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.PurchaseStatus>
    {
        public PurchaseStatusEqualityComparer()
        {
        }

        public bool Equals(global::Model.PurchaseStatus x, global::Model.PurchaseStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.PurchaseStatus x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a QuestSetType as a fixed four-byte integer.
    /// </summary>
    public class QuestSetTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.QuestSetType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public QuestSetTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.QuestSetType value)
        {
            // Only the numeric value is stored; names play no part in the format.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.QuestSetType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Four bytes read and reported; no validation of the number.
            return (global::Model.QuestSetType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable QuestSetType in a five-byte slot: flag then value.
    /// </summary>
    public class NullableQuestSetTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.QuestSetType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableQuestSetTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.QuestSetType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value written after the one-byte flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // On null the buffer is only grown; the slot size is unchanged.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.QuestSetType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Integer after the flag, cast straight to QuestSetType.
            return (global::Model.QuestSetType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hash for QuestSetType by integer value.
    /// </summary>
    public class QuestSetTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.QuestSetType>
    {
        public QuestSetTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.QuestSetType x, global::Model.QuestSetType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.QuestSetType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a QuestType as a four-byte integer at offset.
    /// </summary>
    public class QuestTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.QuestType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public QuestTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.QuestType value)
        {
            // The returned byte count tells the caller where the next field begins.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.QuestType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The stored integer is cast back without checking it names a QuestType.
            return (global::Model.QuestType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable QuestType: presence flag plus four-byte value, five bytes total.
    /// </summary>
    public class NullableQuestTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.QuestType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableQuestTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.QuestType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value starts one byte after offset, behind the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No value bytes for null; capacity for the slot is still ensured.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.QuestType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Null is returned without reading the remaining four bytes.
                return null;
            }
            return (global::Model.QuestType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// QuestType comparer using the integer value for both equality and hash.
    /// </summary>
    public class QuestTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.QuestType>
    {
        public QuestTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.QuestType x, global::Model.QuestType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.QuestType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Formats a RankType as its four-byte integer value.
    /// </summary>
    public class RankTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.RankType>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public RankTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.RankType value)
        {
            // Cast to int and written at offset; the count from WriteInt32 is returned.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.RankType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads four bytes at offset; any number is accepted by the cast.
            return (global::Model.RankType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable RankType stored as a flag byte followed by an Int32.
    /// </summary>
    public class NullableRankTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.RankType>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableRankTypeFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.RankType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value at offset + 1, after the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null only capacity is ensured, and the same five bytes are reported.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Model.RankType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Reads the value after the flag and casts it to RankType unchecked.
            return (global::Model.RankType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares RankType values numerically; the hash is the number itself.
    /// </summary>
    public class RankTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.RankType>
    {
        public RankTypeEqualityComparer()
        {
        }

        public bool Equals(global::Model.RankType x, global::Model.RankType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.RankType x)
        {
            return (int)x;
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Writes a ServerStatus as a fixed four-byte integer at offset.
    /// </summary>
    public class ServerStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ServerStatus>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ServerStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.ServerStatus value)
        {
            // The stored form is the enum's number, returned with the write's byte count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.ServerStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the Int32 at offset to ServerStatus, so out-of-range numbers come back
            // unchanged.
            return (global::Model.ServerStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ServerStatus: one flag byte and a four-byte value in a five-byte slot.
    /// </summary>
    public class NullableServerStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ServerStatus>>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableServerStatusFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ServerStatus> value)
        {
            // The flag is written at offset in both the null and non-null cases.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value goes after the flag; at offset 0 it fills bytes 1 to 4.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null: no value is written, but capacity for the slot is ensured.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Five bytes either way, matching GetLength and Deserialize.
            return 5;
        }

        public override global::System.Nullable<global::Model.ServerStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the null check so every return path reports five bytes.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag returns null without reading the value bytes.
                return null;
            }
            // Reads the value one byte past the flag and casts it to ServerStatus without a range
            // check.
            return (global::Model.ServerStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

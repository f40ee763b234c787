/*
 * Binary formatters and equality comparers for a set of Model enum types, built on ZeroFormatter's
 * Formatter base class and its BinaryUtil helpers. Each plain enum formatter casts the value to
 * int and writes it through BinaryUtil.WriteInt32 at the given offset; it reads it back with
 * ReadInt32 and a cast, and reports a width of 4 from both GetLength and Deserialize. Each
 * Nullable formatter puts a one-byte HasValue flag in front of that int, giving a fixed 5-byte
 * slot whether or not a value is present. The comparers test equality with the enum's own == and
 * hash by the int value, so values that compare equal always hash equal. The classes share no
 * state and need no call order beyond what the Formatter base class asks for.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace ZeroFormatter.DynamicObjectSegments.Model
{
    /// <summary>
    /// Comparer for ServerStatus; equality uses the enum's == and hashing uses its numeric value
    /// cast to int.
    /// </summary>
    public class ServerStatusEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.ServerStatus>
    {
        public ServerStatusEqualityComparer()
        {
        }
        public bool Equals(global::Model.ServerStatus x, global::Model.ServerStatus y)
        {
            // Enum equality compares underlying numbers, so two member names that share one number
            // count as equal here.
            return x == y;
        }
        public int GetHashCode(global::Model.ServerStatus x)
        {
            // The hash is the value itself, e.g. a member whose value is 3 hashes to 3; equal
            // inputs therefore always give equal hashes, as IEqualityComparer requires.
            return (int)x;
        }
    }
    /// <summary>
    /// Writes a ShipStatus as a bare 4-byte int with no header; TTypeResolver only satisfies the
    /// Formatter base class constraint, and no member here reads it.
    /// </summary>
    public class ShipStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ShipStatus>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // The fixed width must stay equal to the 4 that Deserialize reports, or a caller
            // laying out fixed-size fields would place the next field wrongly.
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ShipStatus value)
        {
            // Whatever WriteInt32 returns is passed straight back as the byte count; bytes is
            // passed by ref, so the helper may replace the caller's array.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.ShipStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed before reading, so the caller advances by 4, e.g. from offset 20
            // to 24, whatever number is stored.
            byteSize = 4;
            // Converting an int to an enum does no range check, so a number with no named
            // ShipStatus member comes back unchanged; the tracker argument is not consulted.
            return (global::Model.ShipStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Layout for ShipStatus?: a flag byte at offset, then the 4-byte value at offset + 1, 5 bytes
    /// in total in both the null and the non-null case.
    /// </summary>
    public class NullableShipStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ShipStatus>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Five even for null, because Serialize and Deserialize below always cover the whole
            // slot.
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ShipStatus> value)
        {
            // The flag is written first in both branches, so Deserialize can decide from that
            // single byte whether the next four hold a value.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Worked example: offset 10 with a value puts the flag at 10 and the int at 11
                // through 14, so the next field starts at 15.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value only the flag byte is written, so this asks BinaryUtil for
                // capacity up to offset + 5; the caller still advances 5 bytes, and this keeps the
                // array from ending right after the flag.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // A constant rather than the helpers' return values, which keeps the null and non-null
            // cases the same width.
            return 5;
        }
        public override global::System.Nullable<global::Model.ShipStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are consumed whatever the flag says, matching Serialize, so a null entry
            // still moves the reader from offset 10 to 15.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag is false the four value bytes are never read, so their content has no
            // effect on the result.
            if (!hasValue)
            {
                // default of a Nullable is the empty value, so the caller sees HasValue as false.
                return default(global::System.Nullable<global::Model.ShipStatus>);
            }
            // Reads just past the flag byte; as in the plain formatter, the cast accepts any int.
            return (global::Model.ShipStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Same shape as the ServerStatus comparer, applied to ShipStatus.
    /// </summary>
    public class ShipStatusEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.ShipStatus>
    {
        public ShipStatusEqualityComparer()
        {
        }
        public bool Equals(global::Model.ShipStatus x, global::Model.ShipStatus y)
        {
            // Equal exactly when the underlying numbers match.
            return x == y;
        }
        public int GetHashCode(global::Model.ShipStatus x)
        {
            // The int value doubles as the hash, consistent with Equals above.
            return (int)x;
        }
    }
    /// <summary>
    /// SkillType gets the same treatment as ShipStatus: the int value written at offset with no
    /// flag or length prefix.
    /// </summary>
    public class SkillTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SkillType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Agrees with the byteSize of 4 set in Deserialize below.
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SkillType value)
        {
            // The enum is cast to int before writing, so only its numeric value reaches the
            // buffer.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.SkillType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set first so the caller's position moves by 4 even for a number with no SkillType
            // name.
            byteSize = 4;
            // Any int read here becomes a SkillType; unnamed numbers are not rejected.
            return (global::Model.SkillType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// SkillType? in the 5-byte layout: flag byte, then the int at offset + 1.
    /// </summary>
    public class NullableSkillTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.SkillType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.SkillType> value)
        {
            // The HasValue flag occupies the first byte in both branches.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value present: the int lands one byte after the flag, filling the slot to offset
                // + 5.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null: only capacity up to offset + 5 is requested, since only the flag has been
                // written.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Same width for null and non-null, matching GetLength.
            return 5;
        }
        public override global::System.Nullable<global::Model.SkillType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The reader always skips 5 bytes, flag included.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // A false flag yields a SkillType? with no value, without touching the following
                // four bytes.
                return default(global::System.Nullable<global::Model.SkillType>);
            }
            // The value is read from offset + 1, skipping the flag.
            return (global::Model.SkillType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// SkillType comparer: == for equality, the int value as hash.
    /// </summary>
    public class SkillTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.SkillType>
    {
        public SkillTypeEqualityComparer()
        {
        }
        public bool Equals(global::Model.SkillType x, global::Model.SkillType y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.SkillType x)
        {
            // Members with equal numbers collide on purpose, since Equals also treats them as
            // equal.
            return (int)x;
        }
    }
    /// <summary>
    /// SortType written as a 4-byte int at offset, read back by cast.
    /// </summary>
    public class SortTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SortType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Fixed size, the same 4 reported by Deserialize.
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SortType value)
        {
            // The count returned comes from WriteInt32 unchanged.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.SortType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The caller advances by 4 regardless of content.
            byteSize = 4;
            // No check that the number names a SortType member.
            return (global::Model.SortType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// SortType? uses the flag-then-int layout, e.g. offset 0 gives the flag at 0 and the value at
    /// 1 through 4.
    /// </summary>
    public class NullableSortTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.SortType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.SortType> value)
        {
            // Flag first, so one byte decides how the rest is read.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null case still reserves space up to offset + 5 so the slot matches the
                // non-null width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.SortType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported before the flag is read, so it does not depend on it.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Returns the empty SortType? and leaves the four value bytes unread.
                return default(global::System.Nullable<global::Model.SortType>);
            }
            return (global::Model.SortType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// SortType comparer, same rule as the others: == and int hash.
    /// </summary>
    public class SortTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.SortType>
    {
        public SortTypeEqualityComparer()
        {
        }
        public bool Equals(global::Model.SortType x, global::Model.SortType y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.SortType x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Star stored as its int value in 4 bytes.
    /// </summary>
    public class StarFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Star>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Star value)
        {
            // The by-ref array lets WriteInt32 hand back a larger buffer if needed.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.Star Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Width 4, consistent with GetLength above.
            byteSize = 4;
            // The cast restores the enum type without validation.
            return (global::Model.Star)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Star? stored as flag plus int, 5 bytes wide.
    /// </summary>
    public class NullableStarFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.Star>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.Star> value)
        {
            // A value present writes true here, absent writes false.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Cast to int so the stored form matches the plain Star formatter, one byte later.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Ensures the buffer reaches offset + 5 when nothing follows the flag.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.Star> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes consumed either way.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Model.Star>);
            }
            // Value read from the 4 bytes after the flag.
            return (global::Model.Star)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Star comparer: equality by ==, hash by int value.
    /// </summary>
    public class StarEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.Star>
    {
        public StarEqualityComparer()
        {
        }
        public bool Equals(global::Model.Star x, global::Model.Star y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.Star x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// StatusEffect as a bare 4-byte int.
    /// </summary>
    public class StatusEffectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.StatusEffect>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.StatusEffect value)
        {
            // Result of WriteInt32 returned as the bytes written.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.StatusEffect Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Caller advances 4 bytes past offset.
            byteSize = 4;
            // Any stored int becomes a StatusEffect, named or not.
            return (global::Model.StatusEffect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// StatusEffect? in the 5-byte flag-plus-int slot.
    /// </summary>
    public class NullableStatusEffectFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.StatusEffect>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.StatusEffect> value)
        {
            // The flag goes at offset before anything else.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No value: only space is ensured, up to offset + 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.StatusEffect> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always 5, so a run of nullable entries stays on a fixed stride.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Empty result when the flag is false.
                return default(global::System.Nullable<global::Model.StatusEffect>);
            }
            return (global::Model.StatusEffect)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// StatusEffect comparer with the shared == and int-hash rule.
    /// </summary>
    public class StatusEffectEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.StatusEffect>
    {
        public StatusEffectEqualityComparer()
        {
        }
        public bool Equals(global::Model.StatusEffect x, global::Model.StatusEffect y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.StatusEffect x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// StoryTrigger written as its int value at offset.
    /// </summary>
    public class StoryTriggerFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.StoryTrigger>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.StoryTrigger value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.StoryTrigger Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Read back by cast; the tracker plays no part.
            return (global::Model.StoryTrigger)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// StoryTrigger? uses one flag byte and a 4-byte int.
    /// </summary>
    public class NullableStoryTriggerFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.StoryTrigger>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.StoryTrigger> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Value starts at offset + 1, e.g. offset 40 gives bytes 41 through 44.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null still claims capacity through offset + 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.StoryTrigger> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Width fixed at 5 before the flag is examined.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // False flag gives an empty StoryTrigger?.
                return default(global::System.Nullable<global::Model.StoryTrigger>);
            }
            return (global::Model.StoryTrigger)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// StoryTrigger comparer: == for equality, the int value for hashing.
    /// </summary>
    public class StoryTriggerEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.StoryTrigger>
    {
        public StoryTriggerEqualityComparer()
        {
        }
        public bool Equals(global::Model.StoryTrigger x, global::Model.StoryTrigger y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.StoryTrigger x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// SubMapEvent stored as a plain 4-byte int.
    /// </summary>
    public class SubMapEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMapEvent>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMapEvent value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.SubMapEvent Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Unchecked cast back to SubMapEvent.
            return (global::Model.SubMapEvent)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// SubMapEvent? in the flag-then-int layout.
    /// </summary>
    public class NullableSubMapEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.SubMapEvent>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.SubMapEvent> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Present value written after the flag byte.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Absent value: buffer capacity ensured to the end of the 5-byte slot.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.SubMapEvent> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Only the flag decides whether a value is returned.
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Model.SubMapEvent>);
            }
            return (global::Model.SubMapEvent)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// SubMapEvent comparer, same == and int-hash rule.
    /// </summary>
    public class SubMapEventEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.SubMapEvent>
    {
        public SubMapEventEqualityComparer()
        {
        }
        public bool Equals(global::Model.SubMapEvent x, global::Model.SubMapEvent y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.SubMapEvent x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Tactic written as its int value, 4 bytes.
    /// </summary>
    public class TacticFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Tactic>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Tactic value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.Tactic Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any int read becomes a Tactic.
            return (global::Model.Tactic)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Tactic? stored as flag byte plus 4-byte int.
    /// </summary>
    public class NullableTacticFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.Tactic>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.Tactic> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null path requests capacity to offset + 5 after writing only the flag.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.Tactic> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reader always skips the full 5 bytes.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return default(global::System.Nullable<global::Model.Tactic>);
            }
            return (global::Model.Tactic)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Tactic comparer using == and the int value as hash.
    /// </summary>
    public class TacticEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.Tactic>
    {
        public TacticEqualityComparer()
        {
        }
        public bool Equals(global::Model.Tactic x, global::Model.Tactic y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.Tactic x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// Team stored as a 4-byte int.
    /// </summary>
    public class TeamFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Team>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Team value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.Team Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Cast back without a range check.
            return (global::Model.Team)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Team? as flag plus int, 5 bytes.
    /// </summary>
    public class NullableTeamFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.Team>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.Team> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Ensures capacity through offset + 5 when no value follows the flag.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.Team> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Empty Team? when the flag is false.
                return default(global::System.Nullable<global::Model.Team>);
            }
            return (global::Model.Team)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Team comparer, == and int hash.
    /// </summary>
    public class TeamEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.Team>
    {
        public TeamEqualityComparer()
        {
        }
        public bool Equals(global::Model.Team x, global::Model.Team y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.Team x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// ThingType written as its int value at offset.
    /// </summary>
    public class ThingTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ThingType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ThingType value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.ThingType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Unchecked cast back to ThingType.
            return (global::Model.ThingType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// ThingType? in the 5-byte flag-plus-int slot.
    /// </summary>
    public class NullableThingTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ThingType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ThingType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null keeps the slot width by ensuring capacity to offset + 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.ThingType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // False flag returns an empty ThingType?.
                return default(global::System.Nullable<global::Model.ThingType>);
            }
            return (global::Model.ThingType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// ThingType comparer: == and int hash.
    /// </summary>
    public class ThingTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.ThingType>
    {
        public ThingTypeEqualityComparer()
        {
        }
        public bool Equals(global::Model.ThingType x, global::Model.ThingType y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.ThingType x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// VarType stored as a 4-byte int.
    /// </summary>
    public class VarTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.VarType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.VarType value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.VarType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored number becomes a VarType.
            return (global::Model.VarType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// VarType? as flag byte plus int at offset + 1.
    /// </summary>
    public class NullableVarTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.VarType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.VarType> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Capacity through offset + 5 even when only the flag is written.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::Model.VarType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                // Empty VarType? when the flag is false.
                return default(global::System.Nullable<global::Model.VarType>);
            }
            return (global::Model.VarType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// VarType comparer, same rule as the rest.
    /// </summary>
    public class VarTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::Model.VarType>
    {
        public VarTypeEqualityComparer()
        {
        }
        public bool Equals(global::Model.VarType x, global::Model.VarType y)
        {
            return x == y;
        }
        public int GetHashCode(global::Model.VarType x)
        {
            return (int)x;
        }
    }
    /// <summary>
    /// FriendStatus written as a bare 4-byte int, following the same pattern as the other plain
    /// formatters.
    /// </summary>
    public class FriendStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.FriendStatus>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Model.FriendStatus value)
        {
            // The int cast is the whole encoding; WriteInt32's result is the byte count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::Model.FriendStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reader advances 4 bytes.
            byteSize = 4;
            // The cast accepts any int as a FriendStatus, named or not.
            return (global::Model.FriendStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

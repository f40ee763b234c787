/*
 * Converts a group of view-model enums to and from fixed-size binary slots for ZeroFormatter, and
 * compares and hashes them by their underlying int. A plain enum value is stored as its int in
 * four bytes. A nullable one takes five bytes: a has-value flag followed by the int, and the slot
 * keeps that width even when the value is null. Every GetLength here returns a constant, so the
 * caller can treat these values as fixed-width fields; GetLength, the count Serialize returns and
 * the byteSize Deserialize reports must agree, or anything placed after the value would be read
 * from the wrong offset. The classes hold no state and can be constructed freely.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

#pragma warning disable 618
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 108
#pragma warning disable 659

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Formatter for a nullable Side that uses a five-byte slot: one flag byte at offset, then the
    /// enum's int at offset+1. Null and non-null values take the same width, so a reader can step
    /// past the slot without looking at the flag.
    /// </summary>
    public class NullablePanelFleetMapVM_SideFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelFleetMapVM.Side>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelFleetMapVM_SideFormatter()
        {
        }

        /// <summary>
        /// A non-null result tells the caller the size is fixed. It must stay equal to the 5 that
        /// Serialize returns and the byteSize that Deserialize sets.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelFleetMapVM.Side> value)
        {
            // The flag is written first so that Deserialize can decide from the byte at offset
            // alone whether the next four bytes hold a value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Example: a Side whose int is 2, written at offset 10, puts true in byte 10 and
                // the int 2 in bytes 11 through 14.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag byte has been written on this path, but 5 is still reported, so
                // the buffer is grown to cover the whole slot. The four value bytes are not
                // written, and Deserialize does not read them when the flag is false.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Both branches return 5, matching GetLength, so the caller advances the same distance
            // whether or not a value was present.
            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelFleetMapVM.Side> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // This is set before the flag is read, so a null result still reports the full five
            // bytes and the caller stays aligned with what Serialize wrote.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            // A false flag returns null without reading bytes offset+1 through offset+4.
            if (!isNotNull) return null;
            // The cast does not check the int against the named members of Side, so any stored
            // number comes back as a Side value.
            return (global::ViewModel.PanelFleetMapVM.Side)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Compares Side values by their underlying int. Equals and GetHashCode agree, because equal
    /// ints give the same hash.
    /// </summary>
    public class PanelFleetMapVM_SideEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelFleetMapVM.Side>
    {
        public PanelFleetMapVM_SideEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelFleetMapVM.Side x, global::ViewModel.PanelFleetMapVM.Side y)
        {
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelFleetMapVM.Side x)
        {
            // The int is its own hash. For example, a value of 3 hashes to 3, so two values
            // collide only if their ints are equal.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores a Mode as its int in four bytes at offset. There is no null flag because the type
    /// cannot be null; the nullable formatter below puts a flag byte in front of this same
    /// encoding.
    /// </summary>
    public class PanelFleetMapVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetMapVM.Mode> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelFleetMapVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // This fixed size of 4 lets the caller reserve the slot in advance. It must match the
            // byteSize that Deserialize sets.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetMapVM.Mode value)
        {
            // The count that WriteInt32 returns is passed back unchanged as this method's length.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelFleetMapVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set to 4 without inspecting the data, because every value of this type
            // takes the same four bytes.
            byteSize = 4;
            // Reads the four bytes at offset as an int and casts it. A number that matches no
            // named Mode still converts without error.
            return (global::ViewModel.PanelFleetMapVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    public class NullablePanelFleetMapVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelFleetMapVM.Mode>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelFleetMapVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelFleetMapVM.Mode> value)
        {
            // The flag goes first because the reader branches on the first byte of the slot.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only one byte has been written on this path, yet 5 is reported, so the buffer is
                // grown here to span the full slot.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // A constant 5 is returned in both cases, so the layout does not depend on whether the
            // value is null.
            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelFleetMapVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed before the null check so that null and non-null reads move the
            // caller forward equally.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            // A false flag short-circuits to null, and the int bytes are skipped unread.
            if (!isNotNull) return null;
            return (global::ViewModel.PanelFleetMapVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Equality and hashing for this Mode are based only on the int that the formatters write.
    /// </summary>
    public class PanelFleetMapVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelFleetMapVM.Mode>
    {
        public PanelFleetMapVM_ModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelFleetMapVM.Mode x, global::ViewModel.PanelFleetMapVM.Mode y)
        {
            // Two values are equal exactly when their ints match, which is exactly when the
            // formatters would write the same four bytes for them.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelFleetMapVM.Mode x)
        {
            // Returning the int itself keeps the hash consistent with Equals: equal ints give
            // equal hashes.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Four-byte int encoding for this Mode, the same scheme as the other non-nullable formatters
    /// here, with no flag or header.
    /// </summary>
    public class PanelFleetVsVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetVsVM.Mode> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelFleetVsVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // This must equal the byteSize in Deserialize; a mismatch would shift every field that
            // follows.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetVsVM.Mode value)
        {
            // The result of WriteInt32 becomes the length reported to the caller.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelFleetVsVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed at 4 because the value occupies a constant-width slot whatever its content.
            byteSize = 4;
            // The enum cast accepts any int, including numbers with no named member.
            return (global::ViewModel.PanelFleetVsVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable wrapper for this Mode: a flag byte at offset and the int at offset+1, five bytes in
    /// total.
    /// </summary>
    public class NullablePanelFleetVsVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelFleetVsVM.Mode>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelFleetVsVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelFleetVsVM.Mode> value)
        {
            // The flag is written whether or not a value is present, so the first byte of the slot
            // is always defined.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null branch writes only the flag, so it grows the buffer to cover the slot
                // that the returned 5 claims.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            // Both branches report the same length, consistent with GetLength.
            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelFleetVsVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as 5 even for null, matching what Serialize returned.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            // When the flag is false the value bytes are ignored and null is returned.
            if (!isNotNull) return null;
            // The int is read one byte past the flag, the same position Serialize wrote it to.
            return (global::ViewModel.PanelFleetVsVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Compares values of this Mode by int only; the hash is the int itself.
    /// </summary>
    public class PanelFleetVsVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelFleetVsVM.Mode>
    {
        public PanelFleetVsVM_ModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelFleetVsVM.Mode x, global::ViewModel.PanelFleetVsVM.Mode y)
        {
            // Equal ints mean equal values. Any two values with the same number compare equal even
            // if declared under different names.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelFleetVsVM.Mode x)
        {
            // A value of 5, for example, hashes to 5, so the hash matches the int the formatters
            // write.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Writes a Tab as a bare four-byte int at offset and reads it back the same way.
    /// </summary>
    public class AttackEventEntryVM_TabFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.AttackEventEntryVM.Tab> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AttackEventEntryVM_TabFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.AttackEventEntryVM.Tab value)
        {
            // The length WriteInt32 returns is passed back directly to the caller.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.AttackEventEntryVM.Tab Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The four-byte size does not depend on the data, so it is set without reading.
            byteSize = 4;
            // An int outside the named members of Tab still casts without complaint.
            return (global::ViewModel.AttackEventEntryVM.Tab)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Five-byte nullable form of Tab: a has-value flag, then the int.
    /// </summary>
    public class NullableAttackEventEntryVM_TabFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.AttackEventEntryVM.Tab>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAttackEventEntryVM_TabFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.AttackEventEntryVM.Tab> value)
        {
            // The flag goes first so that the reader needs only one byte to tell null from a
            // value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer to span the five-byte slot, because only the flag was written
                // on the null path.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.AttackEventEntryVM.Tab> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 5 before the flag check so that every read of this slot advances the same
            // amount.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            // A false flag yields null; bytes offset+1 to offset+4 are not read.
            if (!isNotNull) return null;
            // The int is taken from offset+1, right after the flag.
            return (global::ViewModel.AttackEventEntryVM.Tab)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Compares and hashes Tab values through their underlying int.
    /// </summary>
    public class AttackEventEntryVM_TabEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.AttackEventEntryVM.Tab>
    {
        public AttackEventEntryVM_TabEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.AttackEventEntryVM.Tab x, global::ViewModel.AttackEventEntryVM.Tab y)
        {
            // Equal ints mean equal Tabs; nothing beyond the number is considered.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.AttackEventEntryVM.Tab x)
        {
            // The hash is the int itself, consistent with Equals.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores a ZoomMode as its int in four bytes, with no flag.
    /// </summary>
    public class FarmVM_ZoomModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.FarmVM.ZoomMode> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public FarmVM_ZoomModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FarmVM.ZoomMode value)
        {
            // The byte count from WriteInt32 is returned as the length of this value.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.FarmVM.ZoomMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The width is constant, so byteSize is set to 4 without reading the data.
            byteSize = 4;
            // Casting does not validate the number, so an unnamed int comes back as a ZoomMode.
            return (global::ViewModel.FarmVM.ZoomMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable ZoomMode in five bytes: a flag at offset and the int at offset+1.
    /// </summary>
    public class NullableFarmVM_ZoomModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.FarmVM.ZoomMode>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableFarmVM_ZoomModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.FarmVM.ZoomMode> value)
        {
            // Written before the int because Deserialize reads the flag first to choose its
            // branch.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // On the null path only one byte has been written, so the buffer is grown to cover
                // the five-byte slot that is reported.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.FarmVM.ZoomMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A fixed 5 for both outcomes keeps the caller aligned with Serialize.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            // A false flag returns null and leaves the value bytes unread.
            if (!isNotNull) return null;
            return (global::ViewModel.FarmVM.ZoomMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Treats two ZoomMode values as equal when their ints match, and hashes by that int.
    /// </summary>
    public class FarmVM_ZoomModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.FarmVM.ZoomMode>
    {
        public FarmVM_ZoomModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.FarmVM.ZoomMode x, global::ViewModel.FarmVM.ZoomMode y)
        {
            // Uses the same test the encoding preserves: the same int means the same bytes.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.FarmVM.ZoomMode x)
        {
            // Example: a value of 1 hashes to 1. Equal values therefore always share a hash.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Four-byte int encoding for a Tab of the attack events panel, with no null flag.
    /// </summary>
    public class PanelAttackEventsVM_TabFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelAttackEventsVM.Tab> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelAttackEventsVM_TabFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelAttackEventsVM.Tab value)
        {
            // The length reported to the caller is whatever WriteInt32 returns.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelAttackEventsVM.Tab Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the int at offset and casts it; numbers without a named member are not
            // rejected.
            return (global::ViewModel.PanelAttackEventsVM.Tab)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable form of this Tab: one flag byte, then four int bytes, always five in total.
    /// </summary>
    public class NullablePanelAttackEventsVM_TabFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelAttackEventsVM.Tab>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelAttackEventsVM_TabFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelAttackEventsVM.Tab> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The flag alone was written, so the buffer is grown to the full slot, keeping the
                // reported 5 covered.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelAttackEventsVM.Tab> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes for both null and non-null reads, matching the fixed GetLength.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            if (!isNotNull) return null;
            // The value follows the flag at offset+1, which is where Serialize placed it.
            return (global::ViewModel.PanelAttackEventsVM.Tab)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Equality for this Tab depends only on the underlying int.
    /// </summary>
    public class PanelAttackEventsVM_TabEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelAttackEventsVM.Tab>
    {
        public PanelAttackEventsVM_TabEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelAttackEventsVM.Tab x, global::ViewModel.PanelAttackEventsVM.Tab y)
        {
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelAttackEventsVM.Tab x)
        {
            // Hashing by the int itself keeps the hash consistent with the int comparison in
            // Equals.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Writes a PanelInventoryVM Mode as a four-byte int and reads it back the same way.
    /// </summary>
    public class PanelInventoryVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelInventoryVM.Mode> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelInventoryVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelInventoryVM.Mode value)
        {
            // WriteInt32's result becomes this method's reported length.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelInventoryVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is fixed at 4 above; the cast accepts any int read here.
            return (global::ViewModel.PanelInventoryVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable Mode stored as a flag byte plus the int, in a fixed five-byte slot.
    /// </summary>
    public class NullablePanelInventoryVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelInventoryVM.Mode>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelInventoryVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelInventoryVM.Mode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag was written on this path, so the buffer is grown to cover all five
                // reported bytes.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelInventoryVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed at 5 so that a null read advances exactly as far as a non-null one.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            if (!isNotNull) return null;
            return (global::ViewModel.PanelInventoryVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Compares this Mode by its underlying int and uses that int as the hash.
    /// </summary>
    public class PanelInventoryVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelInventoryVM.Mode>
    {
        public PanelInventoryVM_ModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelInventoryVM.Mode x, global::ViewModel.PanelInventoryVM.Mode y)
        {
            // The same int means equal values, mirroring how the formatters encode them.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelInventoryVM.Mode x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Four-byte int encoding for a PanelQuestsVM Mode, with no flag.
    /// </summary>
    public class PanelQuestsVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelQuestsVM.Mode> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelQuestsVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelQuestsVM.Mode value)
        {
            // The length returned is whatever WriteInt32 reports for the int.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelQuestsVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the int at offset; the enum cast performs no range check.
            return (global::ViewModel.PanelQuestsVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable form of this Mode: a flag at offset and the int at offset+1, five bytes whether or
    /// not a value is present.
    /// </summary>
    public class NullablePanelQuestsVM_ModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelQuestsVM.Mode>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelQuestsVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelQuestsVM.Mode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer so that the five bytes reported to the caller are covered even
                // though only the flag was written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelQuestsVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            if (!isNotNull) return null;
            // Reached only when the flag is true; the int sits directly after the flag.
            return (global::ViewModel.PanelQuestsVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Equality and hashing for this Mode come solely from its int.
    /// </summary>
    public class PanelQuestsVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelQuestsVM.Mode>
    {
        public PanelQuestsVM_ModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelQuestsVM.Mode x, global::ViewModel.PanelQuestsVM.Mode y)
        {
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelQuestsVM.Mode x)
        {
            // The int is used unchanged as the hash, so equal values hash alike.
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores a PanelType as its int in four bytes at offset.
    /// </summary>
    public class PanelShipsVM_PanelTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelShipsVM.PanelType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PanelShipsVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelShipsVM.PanelType value)
        {
            // The count from WriteInt32 is passed back as this value's length.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelShipsVM.PanelType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // byteSize is fixed at 4 above; an int with no named PanelType member still casts
            // successfully.
            return (global::ViewModel.PanelShipsVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable PanelType: a flag byte followed by the int, reserving five bytes even for null.
    /// </summary>
    public class NullablePanelShipsVM_PanelTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelShipsVM.PanelType>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullablePanelShipsVM_PanelTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelShipsVM.PanelType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path wrote one byte, so the buffer is grown to span the slot whose
                // length is returned as 5.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.PanelShipsVM.PanelType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the flag check so that both outcomes report the same fixed width.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            if (!isNotNull) return null;
            return (global::ViewModel.PanelShipsVM.PanelType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Compares PanelType values by their int and hashes by the same int.
    /// </summary>
    public class PanelShipsVM_PanelTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelShipsVM.PanelType>
    {
        public PanelShipsVM_PanelTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.PanelShipsVM.PanelType x, global::ViewModel.PanelShipsVM.PanelType y)
        {
            // Two PanelTypes are equal exactly when their ints match, which is exactly when they
            // serialize to the same bytes.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.PanelShipsVM.PanelType x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Writes an AccelerateRowVM State as its int in four bytes and reads it back the same way.
    /// </summary>
    public class AccelerateRowVM_StateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.AccelerateRowVM.State> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AccelerateRowVM_StateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.AccelerateRowVM.State value)
        {
            // Returns the byte count from WriteInt32 as the length written.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.AccelerateRowVM.State Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast from the stored int does not check it against the named States.
            return (global::ViewModel.AccelerateRowVM.State)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Nullable State in a fixed five-byte slot: a has-value flag, then the int.
    /// </summary>
    public class NullableAccelerateRowVM_StateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.AccelerateRowVM.State>> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAccelerateRowVM_StateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.AccelerateRowVM.State> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only the flag has been written here, so the buffer is grown to the full slot to
                // match the 5 returned below.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override global::System.Nullable<global::ViewModel.AccelerateRowVM.State> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A fixed 5 keeps the caller's position the same for null and non-null reads.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset + 0);
            if (!isNotNull) return null;
            // The int is read from offset+1, after the flag, matching Serialize.
            return (global::ViewModel.AccelerateRowVM.State)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Equality and hashing for State rest only on the underlying int.
    /// </summary>
    public class AccelerateRowVM_StateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.AccelerateRowVM.State>
    {
        public AccelerateRowVM_StateEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.AccelerateRowVM.State x, global::ViewModel.AccelerateRowVM.State y)
        {
            // Matching ints mean equal States, the same distinction the formatters preserve.
            return (int)x == (int)y;
        }

        public int GetHashCode(global::ViewModel.AccelerateRowVM.State x)
        {
            // The int serves directly as the hash. For example, 4 hashes to 4, which keeps the
            // hash consistent with Equals.
            return (int)x;
        }
    }
}

#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Formatter for ActionPos as a bare Int32. Because there is no flag or tag, every bit pattern
    /// in the 4 bytes reads back as some ActionPos value.
    /// </summary>
    public class ActionPosFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ActionPos>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public ActionPosFormatter()
        {
        }

        public override int? GetLength()
        {
            // The fixed length 4 lets a containing structure place the next field at offset+4
            // without calling Serialize first.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.ActionPos value)
        {
            // The cast to int takes the enum's numeric value. The returned count comes from
            // WriteInt32, which the other members assume is 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.ActionPos Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // There is no check that the Int32 names a defined ActionPos; an unknown number is
            // returned as is.
            return (global::Model.ActionPos)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ActionPos in 5 bytes: a presence flag at offset, then the Int32 at offset+1 to
    /// offset+4.
    /// </summary>
    public class NullableActionPosFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ActionPos>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableActionPosFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ActionPos> value)
        {
            // Writing the flag before the branch means null and non-null slots both start with a
            // readable flag byte.
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // Example: value 7 at offset 20 writes true at byte 20 and 7 in bytes 21 to 24,
                // and the method then returns 5.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            // Both branches return 5, so null values still take up the full slot and later offsets
            // do not shift.
            return 5;
        }

        public override global::System.Nullable<global::Model.ActionPos> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag yields null without reading the Int32 area; byteSize stays 5 in both
            // outcomes.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::Model.ActionPos)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class ActionPosEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.ActionPos>
    {
        public ActionPosEqualityComparer()
        {
        }

        public new bool Equals(global::Model.ActionPos x, global::Model.ActionPos y)
        {
            // Equality is on the enum value, in step with GetHashCode below.
            return x == y;
        }

        public int GetHashCode(global::Model.ActionPos x)
        {
            // The hash is the underlying integer, so equal values share a hash and no extra
            // hashing is done.
            return (int)x;
        }
    }

    /// <summary>
    /// ActivityType uses the same 4-byte Int32 layout as ActionPos above.
    /// </summary>
    public class ActivityTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ActivityType>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public ActivityTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.ActivityType value)
        {
            // Writes the numeric value of the enum at offset and passes on the byte count from
            // WriteInt32.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.ActivityType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Always reports 4 bytes consumed, then casts the Int32 at offset to ActivityType.
            return (global::Model.ActivityType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ActivityType, laid out as a flag byte plus an Int32 slot, for 5 bytes every time.
    /// </summary>
    public class NullableActivityTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.ActivityType>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableActivityTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.ActivityType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // The explicit cast unwraps the nullable; it is reached only after HasValue is
                // true, so it cannot throw here.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::Model.ActivityType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag alone decides between null and reading the Int32 at offset+1.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::Model.ActivityType)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class ActivityTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.ActivityType>
    {
        public ActivityTypeEqualityComparer()
        {
        }

        public new bool Equals(global::Model.ActivityType x, global::Model.ActivityType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.ActivityType x)
        {
            // Uses the integer value as the hash, matching the value comparison in Equals.
            return (int)x;
        }
    }

    /// <summary>
    /// AlliancePosition is stored as one untagged Int32, 4 bytes.
    /// </summary>
    public class AlliancePositionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.AlliancePosition>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public AlliancePositionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.AlliancePosition value)
        {
            // The return value is WriteInt32's count, expected to equal the 4 that GetLength
            // declares.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.AlliancePosition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any Int32, named or not, is cast to AlliancePosition; byteSize is fixed at 4.
            return (global::Model.AlliancePosition)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable AlliancePosition: 5 bytes, with the flag at offset and the Int32 following.
    /// </summary>
    public class NullableAlliancePositionFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.AlliancePosition>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableAlliancePositionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.AlliancePosition> value)
        {
            // Example: null at offset 8 writes false at byte 8; Deserialize at offset 8 then
            // returns null and reports 5, so the next read starts at 13.
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::Model.AlliancePosition> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Returns null on a false flag before touching bytes offset+1 onward.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::Model.AlliancePosition)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class AlliancePositionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.AlliancePosition>
    {
        public AlliancePositionEqualityComparer()
        {
        }

        public new bool Equals(global::Model.AlliancePosition x, global::Model.AlliancePosition y)
        {
            // Compares the enum values directly, agreeing with GetHashCode so equal values hash
            // alike.
            return x == y;
        }

        public int GetHashCode(global::Model.AlliancePosition x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// BattleTrigger is formatted as a bare 4-byte Int32, like the plain formatters above.
    /// </summary>
    public class BattleTriggerFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.BattleTrigger>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public BattleTriggerFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.BattleTrigger value)
        {
            // Casts BattleTrigger to its int value and writes it at offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.BattleTrigger Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads 4 bytes at offset and casts them back; no range check is applied.
            return (global::Model.BattleTrigger)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable BattleTrigger in a fixed 5-byte slot of flag then Int32.
    /// </summary>
    public class NullableBattleTriggerFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.BattleTrigger>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableBattleTriggerFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.BattleTrigger> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // The Int32 goes at offset+1 because byte offset is taken by the presence flag.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::Model.BattleTrigger> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A true flag leads to reading the Int32 at offset+1; a false flag returns null, and
            // byteSize is 5 either way.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::Model.BattleTrigger)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class BattleTriggerEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.BattleTrigger>
    {
        public BattleTriggerEqualityComparer()
        {
        }

        public new bool Equals(global::Model.BattleTrigger x, global::Model.BattleTrigger y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.BattleTrigger x)
        {
            // The hash is the numeric enum value, consistent with Equals.
            return (int)x;
        }
    }

    /// <summary>
    /// BuffTreeType is serialized as one Int32 with a declared fixed length of 4.
    /// </summary>
    public class BuffTreeTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.BuffTreeType>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public BuffTreeTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.BuffTreeType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.BuffTreeType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Deserialize reports 4 bytes and returns the Int32 at offset cast to BuffTreeType.
            return (global::Model.BuffTreeType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable BuffTreeType: a presence flag and an Int32, 5 bytes whether or not a value is set.
    /// </summary>
    public class NullableBuffTreeTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Model.BuffTreeType>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableBuffTreeTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Model.BuffTreeType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // Runs only for a present value; for null, the branch below leaves the Int32 bytes
                // unwritten but still counts them.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::Model.BuffTreeType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            // Reached only when the flag was true; any Int32 found there becomes a BuffTreeType.
            return (global::Model.BuffTreeType)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class BuffTreeTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Model.BuffTreeType>
    {
        public BuffTreeTypeEqualityComparer()
        {
        }

        public new bool Equals(global::Model.BuffTreeType x, global::Model.BuffTreeType y)
        {
            return x == y;
        }

        public int GetHashCode(global::Model.BuffTreeType x)
        {
            // Hashes by the underlying integer, so values that Equals treats as equal get equal
            // hashes.
            return (int)x;
        }
    }

    /// <summary>
    /// BuildingStatus is written as one Int32 at offset, taking 4 bytes; no nullable formatter or
    /// comparer follows it here.
    /// </summary>
    public class BuildingStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.BuildingStatus>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public BuildingStatusFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.BuildingStatus value)
        {
            // Returns WriteInt32's byte count, which GetLength and Deserialize treat as 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.BuildingStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts the Int32 read at offset directly to BuildingStatus, without checking it
            // against the named members.
            return (global::Model.BuildingStatus)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi.SavedGame
{
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Stores a ConflictResolutionStrategy as a bare Int32. The 4 bytes carry no type tag, so they
    /// must be read back with a formatter that uses the same layout, at the same offset.
    /// </summary>
    public class ConflictResolutionStrategyFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public ConflictResolutionStrategyFormatter()
        {
        }

        public override int? GetLength()
        {
            // A non-null length marks the value as fixed-size; 4 is the size of the one Int32 and
            // matches the byteSize that Deserialize sets.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy value)
        {
            // The enum is cast to int and written at offset. The byte count returned comes from
            // WriteInt32 rather than from a constant.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is always 4, whatever the bytes hold. An integer outside the enum's named
            // members still casts through unchanged.
            byteSize = 4;
            return (global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable counterpart for ConflictResolutionStrategy. Byte offset holds the presence flag and
    /// bytes offset+1 to offset+4 hold the Int32, 5 bytes in all whether or not a value is present.
    /// </summary>
    public class NullableConflictResolutionStrategyFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableConflictResolutionStrategyFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy> value)
        {
            // Example: null at offset 0 writes only a false flag at byte 0 and returns 5; a value
            // of 2 at offset 0 writes true at byte 0 and 2 in bytes 1 to 4.
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            // The same 5 is returned for null and non-null, so offsets computed from GetLength
            // stay valid in both cases.
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag decides the result before the Int32 is touched, so the trailing bytes of a
            // null slot are never interpreted.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class ConflictResolutionStrategyEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy>
    {
        public ConflictResolutionStrategyEqualityComparer()
        {
        }

        public new bool Equals(global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy x, global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy y)
        {
            // Compares the enum values directly, in line with GetHashCode, which hashes the same
            // underlying integer.
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// SavedGameRequestStatus uses the same bare 4-byte Int32 layout as ConflictResolutionStrategy
    /// above.
    /// </summary>
    public class SavedGameRequestStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public SavedGameRequestStatusFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus value)
        {
            // Returns whatever WriteInt32 reports; callers that rely on GetLength expect this to
            // be 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the Int32 at offset and casts it back without a range check, so unnamed
            // numbers pass through.
            return (global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable SavedGameRequestStatus in a fixed 5-byte slot: the flag at offset, the Int32 at
    /// offset+1.
    /// </summary>
    public class NullableSavedGameRequestStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableSavedGameRequestStatusFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // The Int32 is written only when a value exists; the cast on the nullable is safe
                // here because HasValue was checked.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Returns null as soon as the flag reads false, while byteSize still reports the full
            // 5 bytes.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class SavedGameRequestStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus>
    {
        public SavedGameRequestStatusEqualityComparer()
        {
        }

        public new bool Equals(global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus x, global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus x)
        {
            // Hashes by the underlying integer, so two values that compare equal always land in
            // the same bucket.
            return (int)x;
        }
    }

    /// <summary>
    /// SelectUIStatus is written as one Int32 in 4 bytes, the same as the other plain formatters
    /// here.
    /// </summary>
    public class SelectUIStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public SelectUIStatusFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Deserialize reports 4 bytes and casts the Int32 read at offset straight to
            // SelectUIStatus.
            return (global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable SelectUIStatus: a presence flag plus the Int32, 5 bytes whether or not a value is
    /// present.
    /// </summary>
    public class NullableSelectUIStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableSelectUIStatusFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A true flag means the Int32 at offset+1 is read; a false flag returns null and
            // leaves those four bytes unread.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class SelectUIStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus>
    {
        public SelectUIStatusEqualityComparer()
        {
        }

        public new bool Equals(global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus x, global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.SavedGame.SelectUIStatus x)
        {
            // The hash is the enum's integer value, consistent with Equals comparing the values
            // directly.
            return (int)x;
        }
    }
}

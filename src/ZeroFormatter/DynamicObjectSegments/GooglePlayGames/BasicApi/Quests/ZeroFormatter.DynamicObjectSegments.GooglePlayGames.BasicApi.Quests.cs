#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi.Quests
{
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Formatter for a nullable QuestClaimMilestoneStatus. A slot is always 5 bytes, one flag byte
    /// then four bytes for the Int32, whether or not a value is present.
    /// </summary>
    public class NullableQuestClaimMilestoneStatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableQuestClaimMilestoneStatusFormatter()
        {
        }

        /// <summary>
        /// The fixed length 5 matches both the Serialize return value and the byteSize that
        /// Deserialize reports, so a caller can advance by it without reading the data.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus> value)
        {
            // The flag is written first even for null, so Deserialize can tell from that one byte
            // whether an Int32 follows.
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                // The cast unwraps the nullable and would throw on an empty one, which the
                // HasValue test rules out. Example: a value of 3 at offset 10 puts true at byte 10
                // and 3 in bytes 11 to 14, and the method returns 5.
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            // The null branch writes no Int32 and only calls EnsureCapacity, yet both branches
            // return 5, so the next value always starts at offset+5.
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag returns null without reading the Int32 bytes. byteSize is already 5, so
            // the caller still skips the whole slot.
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            // Any Int32 casts to the enum, including numbers with no named member, so an unknown
            // number comes back as is rather than being rejected.
            return (global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    public class QuestClaimMilestoneStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus>
    {
        public QuestClaimMilestoneStatusEqualityComparer()
        {
        }

        public new bool Equals(global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus x, global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus x)
        {
            // The hash is the underlying integer, so values that compare equal in Equals always
            // hash alike.
            return (int)x;
        }
    }

    /// <summary>
    /// Non-nullable QuestUiResult formatter. The value is only its Int32, 4 bytes with no flag, so
    /// absence cannot be encoded here.
    /// </summary>
    public class QuestUiResultFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.QuestUiResult>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public QuestUiResultFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.QuestUiResult value)
        {
            // Returns the count that WriteInt32 reports, which GetLength and Deserialize take to
            // be 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GooglePlayGames.BasicApi.Quests.QuestUiResult Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::GooglePlayGames.BasicApi.Quests.QuestUiResult)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Uses the same 5-byte flag-plus-Int32 layout as the nullable QuestClaimMilestoneStatus
    /// formatter above, applied to QuestUiResult.
    /// </summary>
    public class NullableQuestUiResultFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestUiResult>>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableQuestUiResultFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestUiResult> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset,value.HasValue);
            if (value.HasValue) { 
                BinaryUtil.WriteInt32(ref bytes, offset+1,(int)value); 
            }
            else{ BinaryUtil.EnsureCapacity(ref bytes, offset, offset+5); }
            return 5;
        }

        public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestUiResult> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset); if (!hasValue) { return null; }
            return (global::GooglePlayGames.BasicApi.Quests.QuestUiResult)BinaryUtil.ReadInt32(ref bytes, offset+1);
        }
    }

    /// <summary>
    /// Compares and hashes by the underlying integer, in the same way as
    /// QuestClaimMilestoneStatusEqualityComparer.
    /// </summary>
    public class QuestUiResultEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.QuestUiResult>
    {
        public QuestUiResultEqualityComparer()
        {
        }

        public new bool Equals(global::GooglePlayGames.BasicApi.Quests.QuestUiResult x, global::GooglePlayGames.BasicApi.Quests.QuestUiResult y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.QuestUiResult x)
        {
            return (int)x;
        }
    }
}

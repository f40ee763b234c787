/*
 * Converts eight nested enum types from the UTNotifications, View and ViewModel namespaces to and
 * from ZeroFormatter byte arrays, and supplies an equality comparer for each. Every enum gets the
 * same three classes. A formatter stores the value as a bare 4-byte int32. A nullable formatter
 * stores a presence flag at the offset and the int32 at offset + 1, for a fixed 5 bytes. A
 * comparer matches values with == and hashes them by their int value. The formatters keep no
 * state, and their fixed lengths let callers place the next data without looking at the value.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using System.Collections.Generic;

namespace ZeroFormatter.DynamicObjectSegments.UTNotifications
{
    /// <summary>
    /// Handles a nullable ShowNotifications in 5 bytes whether or not a value is present, so the
    /// position of anything after it never depends on nullness.
    /// </summary>
    public class NullableSettings_ShowNotificationsFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTNotifications.Settings.ShowNotifications>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableSettings_ShowNotificationsFormatter()
        {
        }

        /// <summary>
        /// One flag at offset plus four int32 bytes starting at offset + 1 gives 5; returning a
        /// number instead of null tells the caller every instance has this size.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Example: a value whose int is 2 writes true at offset and 2 across offset + 1 to offset
        /// + 4, while null writes false at offset and no int32. Both paths return 5. Because bytes
        /// is passed by ref, the caller must take the array back from it, since a write can replace
        /// it with a larger one.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTNotifications.Settings.ShowNotifications> value)
        {
            // The flag goes first because Deserialize reads it to decide whether the four bytes
            // after it hold a value.
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The explicit (int) conversion unwraps the nullable and would throw if it were empty,
            // so it runs only in this branch. The null branch writes no int32 but still calls
            // EnsureCapacity with offset + 5, so the array covers at least the 5 bytes this call
            // reports.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            // A constant rather than the writers' return values, so both branches agree with
            // GetLength and with the byteSize Deserialize reports.
            return 5;
        }

        public override Nullable<global::UTNotifications.Settings.ShowNotifications> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 5 even when the result is null, so the caller steps over the unused int32
            // slot as well as the flag.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null without reading offset + 1, so whatever bytes sit there
            // after a null write never matter.
            if (!hasValue)
                return null;

            // The int32 is cast with no range check, so a number that matches no named member,
            // such as 99, comes back as (ShowNotifications)99 rather than failing.
            return (global::UTNotifications.Settings.ShowNotifications)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares ShowNotifications values by their underlying value, for collections that take an
    /// IEqualityComparer.
    /// </summary>
    public class Settings_ShowNotificationsEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UTNotifications.Settings.ShowNotifications>
    {
        public Settings_ShowNotificationsEqualityComparer()
        {
        }

        public bool Equals(global::UTNotifications.Settings.ShowNotifications x, global::UTNotifications.Settings.ShowNotifications y)
        {
            return x == y;
        }

        /// <summary>
        /// The hash is the int value itself, so values that == calls equal always hash equally; a
        /// member with value 3 hashes to 3.
        /// </summary>
        public int GetHashCode(global::UTNotifications.Settings.ShowNotifications x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Stores a non-nullable TokenEncoding as a bare int32 with no flag, since a value is always
    /// present.
    /// </summary>
    public class Settings_TokenEncodingFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTNotifications.Settings.TokenEncoding>
        where TTypeResolver : ITypeResolver, new()
    {
        public Settings_TokenEncodingFormatter()
        {
        }

        /// <summary>
        /// Four bytes for the int32 alone, against 5 in the nullable formatter that adds the flag.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::UTNotifications.Settings.TokenEncoding value)
        {
            // Passes through the count WriteInt32 reports; GetLength and Deserialize both take
            // that count to be 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTNotifications.Settings.TokenEncoding Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Matches GetLength so a caller reading a sequence advances by exactly one int32.
            byteSize = 4;
            // Values outside the named members pass through the cast unchanged.
            return (global::UTNotifications.Settings.TokenEncoding)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Uses the same 5-byte layout as the ShowNotifications nullable formatter, with the
    /// TokenEncoding flag at offset and the int32 at offset + 1.
    /// </summary>
    public class NullableSettings_TokenEncodingFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTNotifications.Settings.TokenEncoding>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableSettings_TokenEncodingFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTNotifications.Settings.TokenEncoding> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The cast unwraps the nullable, so it runs only for a value; the else branch still
            // makes sure the array reaches offset + 5.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::UTNotifications.Settings.TokenEncoding> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always 5, null included, to match what Serialize returned.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // On false, nothing is read past offset.
            if (!hasValue)
                return null;

            return (global::UTNotifications.Settings.TokenEncoding)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hash both come straight from the TokenEncoding value, so they always agree.
    /// </summary>
    public class Settings_TokenEncodingEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UTNotifications.Settings.TokenEncoding>
    {
        public Settings_TokenEncodingEqualityComparer()
        {
        }

        public bool Equals(global::UTNotifications.Settings.TokenEncoding x, global::UTNotifications.Settings.TokenEncoding y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTNotifications.Settings.TokenEncoding x)
        {
            // Equal values give equal ints, so a dictionary keyed by TokenEncoding finds its
            // entries.
            return (int)x;
        }
    }

    /// <summary>
    /// Stores NotificationsGroupingMode as a 4-byte int32, in the same pattern as TokenEncoding
    /// above.
    /// </summary>
    public class Settings_NotificationsGroupingModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UTNotifications.Settings.NotificationsGroupingMode>
        where TTypeResolver : ITypeResolver, new()
    {
        public Settings_NotificationsGroupingModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // A fixed size lets the caller lay out later fields without serializing this one
            // first.
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::UTNotifications.Settings.NotificationsGroupingMode value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UTNotifications.Settings.NotificationsGroupingMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads exactly the 4 bytes Serialize wrote at the same offset; an unnamed int32 still
            // casts through.
            return (global::UTNotifications.Settings.NotificationsGroupingMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Wraps NotificationsGroupingMode in the flag-plus-int32 layout, so reads and writes at one
    /// offset always cover 5 bytes.
    /// </summary>
    public class NullableSettings_NotificationsGroupingModeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::UTNotifications.Settings.NotificationsGroupingMode>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableSettings_NotificationsGroupingModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::UTNotifications.Settings.NotificationsGroupingMode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // Example: a value of 1 gives true at offset and 1 at offset + 1; null gives false and
            // only the capacity check for the rest.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::UTNotifications.Settings.NotificationsGroupingMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Counted as 5 whether or not the int32 is present.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
                return null;

            return (global::UTNotifications.Settings.NotificationsGroupingMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Any two NotificationsGroupingMode values with the same underlying int are equal and share a
    /// hash.
    /// </summary>
    public class Settings_NotificationsGroupingModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UTNotifications.Settings.NotificationsGroupingMode>
    {
        public Settings_NotificationsGroupingModeEqualityComparer()
        {
        }

        public bool Equals(global::UTNotifications.Settings.NotificationsGroupingMode x, global::UTNotifications.Settings.NotificationsGroupingMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::UTNotifications.Settings.NotificationsGroupingMode x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores ChatMessageVM.ChatMessageType as its int32 value in exactly 4 bytes.
    /// </summary>
    public class ChatMessageVM_ChatMessageTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.ChatMessageVM.ChatMessageType>
        where TTypeResolver : ITypeResolver, new()
    {
        public ChatMessageVM_ChatMessageTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.ChatMessageVM.ChatMessageType value)
        {
            // The result of the write becomes this call's byte count, in step with GetLength
            // returning 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.ChatMessageVM.ChatMessageType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // A ChatMessageType read back is whatever int32 sits at offset, named member or not.
            return (global::ViewModel.ChatMessageVM.ChatMessageType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ChatMessageType uses the flag at offset and the int32 at offset + 1, 5 bytes in
    /// all.
    /// </summary>
    public class NullableChatMessageVM_ChatMessageTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::ViewModel.ChatMessageVM.ChatMessageType>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableChatMessageVM_ChatMessageTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::ViewModel.ChatMessageVM.ChatMessageType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The flag was written first, and the int32 follows only when there is a value.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::ViewModel.ChatMessageVM.ChatMessageType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A null result never reads offset + 1, though byteSize above still counts those
            // bytes.
            if (!hasValue)
                return null;

            return (global::ViewModel.ChatMessageVM.ChatMessageType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Hashing by the int value keeps GetHashCode consistent with the == used in Equals.
    /// </summary>
    public class ChatMessageVM_ChatMessageTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.ChatMessageVM.ChatMessageType>
    {
        public ChatMessageVM_ChatMessageTypeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.ChatMessageVM.ChatMessageType x, global::ViewModel.ChatMessageVM.ChatMessageType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.ChatMessageVM.ChatMessageType x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.View
{
    /// <summary>
    /// Handles the ProjectileType nested in BattleCharView.Projectile as a fixed 4-byte int32.
    /// </summary>
    public class BattleCharView_Projectile_ProjectileTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::View.BattleCharView.Projectile.ProjectileType>
        where TTypeResolver : ITypeResolver, new()
    {
        public BattleCharView_Projectile_ProjectileTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::View.BattleCharView.Projectile.ProjectileType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::View.BattleCharView.Projectile.ProjectileType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any int32 is accepted and cast, so the caller gets an unnamed ProjectileType if the
            // bytes hold one.
            return (global::View.BattleCharView.Projectile.ProjectileType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ProjectileType keeps the 5-byte layout, so arrays of them can be indexed by
    /// multiples of 5.
    /// </summary>
    public class NullableBattleCharView_Projectile_ProjectileTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::View.BattleCharView.Projectile.ProjectileType>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableBattleCharView_Projectile_ProjectileTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::View.BattleCharView.Projectile.ProjectileType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // Empty values skip the conversion, which would throw on null, and only ensure the
            // array reaches offset + 5.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::View.BattleCharView.Projectile.ProjectileType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // 5 for both outcomes, mirroring Serialize.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
                return null;

            return (global::View.BattleCharView.Projectile.ProjectileType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// ProjectileType values are equal exactly when == says so, and the hash is their int.
    /// </summary>
    public class BattleCharView_Projectile_ProjectileTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::View.BattleCharView.Projectile.ProjectileType>
    {
        public BattleCharView_Projectile_ProjectileTypeEqualityComparer()
        {
        }

        public bool Equals(global::View.BattleCharView.Projectile.ProjectileType x, global::View.BattleCharView.Projectile.ProjectileType y)
        {
            return x == y;
        }

        public int GetHashCode(global::View.BattleCharView.Projectile.ProjectileType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Stores ShipCameraView.FollowMode as a 4-byte int32 with no presence flag.
    /// </summary>
    public class ShipCameraView_FollowModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::View.ShipCameraView.FollowMode>
        where TTypeResolver : ITypeResolver, new()
    {
        public ShipCameraView_FollowModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::View.ShipCameraView.FollowMode value)
        {
            // Returns the count from WriteInt32, which GetLength fixes at 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::View.ShipCameraView.FollowMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Out-of-range ints come back as unnamed FollowMode values with no error.
            return (global::View.ShipCameraView.FollowMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable FollowMode takes 5 bytes: the flag first, then the int32.
    /// </summary>
    public class NullableShipCameraView_FollowModeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::View.ShipCameraView.FollowMode>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableShipCameraView_FollowModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::View.ShipCameraView.FollowMode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // Example: null writes false at offset and returns 5 without writing an int32; a
            // FollowMode of 0 writes true and then 0.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::View.ShipCameraView.FollowMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // The flag alone decides the result, and the int32 slot is read only when the flag is
            // true.
            if (!hasValue)
                return null;

            return (global::View.ShipCameraView.FollowMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equal FollowMode values share an int, so they also share a hash.
    /// </summary>
    public class ShipCameraView_FollowModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::View.ShipCameraView.FollowMode>
    {
        public ShipCameraView_FollowModeEqualityComparer()
        {
        }

        public bool Equals(global::View.ShipCameraView.FollowMode x, global::View.ShipCameraView.FollowMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::View.ShipCameraView.FollowMode x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.View
{
    /// <summary>
    /// Stores MessageView.BtnConfig.BtnColor as a 4-byte int32.
    /// </summary>
    public class MessageView_BtnConfig_BtnColorFormatter<TTypeResolver> : Formatter<TTypeResolver, global::View.MessageView.BtnConfig.BtnColor>
        where TTypeResolver : ITypeResolver, new()
    {
        public MessageView_BtnConfig_BtnColorFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::View.MessageView.BtnConfig.BtnColor value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::View.MessageView.BtnConfig.BtnColor Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the int32 at offset without checking it against the named colors.
            return (global::View.MessageView.BtnConfig.BtnColor)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable BtnColor always spans 5 bytes from offset, whether or not a value is present.
    /// </summary>
    public class NullableMessageView_BtnConfig_BtnColorFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::View.MessageView.BtnConfig.BtnColor>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableMessageView_BtnConfig_BtnColorFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::View.MessageView.BtnConfig.BtnColor> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The conversion runs only when a value is present; otherwise the array is still
            // extended to cover offset + 5.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::View.MessageView.BtnConfig.BtnColor> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // False returns null, and the four bytes after the flag are left unread.
            if (!hasValue)
                return null;

            return (global::View.MessageView.BtnConfig.BtnColor)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Compares BtnColor by its value and hashes it by its int.
    /// </summary>
    public class MessageView_BtnConfig_BtnColorEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::View.MessageView.BtnConfig.BtnColor>
    {
        public MessageView_BtnConfig_BtnColorEqualityComparer()
        {
        }

        public bool Equals(global::View.MessageView.BtnConfig.BtnColor x, global::View.MessageView.BtnConfig.BtnColor y)
        {
            return x == y;
        }

        public int GetHashCode(global::View.MessageView.BtnConfig.BtnColor x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores CharVM.EngineState as a 4-byte int32.
    /// </summary>
    public class CharVM_EngineStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.CharVM.EngineState>
        where TTypeResolver : ITypeResolver, new()
    {
        public CharVM_EngineStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.CharVM.EngineState value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.CharVM.EngineState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Casts whatever int32 is stored, including values that name no EngineState member.
            return (global::ViewModel.CharVM.EngineState)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable EngineState stores a flag and then the int32, always 5 bytes.
    /// </summary>
    public class NullableCharVM_EngineStateFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::ViewModel.CharVM.EngineState>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableCharVM_EngineStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::ViewModel.CharVM.EngineState> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The int32 is written only for a present value, and null still gets capacity up to
            // offset + 5.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::ViewModel.CharVM.EngineState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // Returns null as soon as the flag reads false.
            if (!hasValue)
                return null;

            return (global::ViewModel.CharVM.EngineState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Equality and hash both use the underlying value, so they stay consistent.
    /// </summary>
    public class CharVM_EngineStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.CharVM.EngineState>
    {
        public CharVM_EngineStateEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.CharVM.EngineState x, global::ViewModel.CharVM.EngineState y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.CharVM.EngineState x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores ChatVM.ChatMessageState as a 4-byte int32.
    /// </summary>
    public class ChatVM_ChatMessageStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.ChatVM.ChatMessageState>
        where TTypeResolver : ITypeResolver, new()
    {
        public ChatVM_ChatMessageStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.ChatVM.ChatMessageState value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.ChatVM.ChatMessageState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No range check: the stored int32 is returned as a ChatMessageState unchanged.
            return (global::ViewModel.ChatVM.ChatMessageState)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable ChatMessageState occupies a fixed 5 bytes: a flag at offset and the int32 at offset
    /// + 1.
    /// </summary>
    public class NullableChatVM_ChatMessageStateFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::ViewModel.ChatVM.ChatMessageState>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableChatVM_ChatMessageStateFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::ViewModel.ChatVM.ChatMessageState> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // The cast runs only for a present value, since unwrapping null would throw.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::ViewModel.ChatVM.ChatMessageState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag is false, the int32 slot is not read.
            if (!hasValue)
                return null;

            return (global::ViewModel.ChatVM.ChatMessageState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// The hash is the int value, so values equal under == land in the same bucket.
    /// </summary>
    public class ChatVM_ChatMessageStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.ChatVM.ChatMessageState>
    {
        public ChatVM_ChatMessageStateEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.ChatVM.ChatMessageState x, global::ViewModel.ChatVM.ChatMessageState y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.ChatVM.ChatMessageState x)
        {
            return (int)x;
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    /// <summary>
    /// Stores BattleSceneVM.Mode as a 4-byte int32, following the same layout as every other enum
    /// formatter in this namespace.
    /// </summary>
    public class BattleSceneVM_ModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.BattleSceneVM.Mode>
        where TTypeResolver : ITypeResolver, new()
    {
        public BattleSceneVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.BattleSceneVM.Mode value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.BattleSceneVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any int32 at offset, named or not, becomes a Mode.
            return (global::ViewModel.BattleSceneVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// Nullable Mode has the fixed 5-byte layout, one flag followed by the int32.
    /// </summary>
    public class NullableBattleSceneVM_ModeFormatter<TTypeResolver> : Formatter<TTypeResolver, Nullable<global::ViewModel.BattleSceneVM.Mode>>
        where TTypeResolver : ITypeResolver, new()
    {
        public NullableBattleSceneVM_ModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, Nullable<global::ViewModel.BattleSceneVM.Mode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            // Example: a Mode of 2 writes true and then 2 at offset + 1; null writes false and
            // only extends the array to offset + 5.
            if (value != null)
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            else
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);

            return 5;
        }

        public override Nullable<global::ViewModel.BattleSceneVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag yields null, and byteSize still reports all 5 bytes.
            if (!hasValue)
                return null;

            return (global::ViewModel.BattleSceneVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    /// <summary>
    /// Two Mode values are equal when == matches them, and each hashes to its int, such as 0 for a
    /// member with value 0.
    /// </summary>
    public class BattleSceneVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.BattleSceneVM.Mode>
    {
        public BattleSceneVM_ModeEqualityComparer()
        {
        }

        public bool Equals(global::ViewModel.BattleSceneVM.Mode x, global::ViewModel.BattleSceneVM.Mode y)
        {
            return x == y;
        }

        public int GetHashCode(global::ViewModel.BattleSceneVM.Mode x)
        {
            return (int)x;
        }
    }
}

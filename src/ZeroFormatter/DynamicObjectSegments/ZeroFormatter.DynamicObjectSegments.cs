/*
 * Converts several enum types to and from a fixed-width binary form and compares their values for
 * equality. Each plain formatter stores the enum's value cast to a 32-bit integer in a 4-byte
 * slot. Each nullable formatter stores a 5-byte slot: one boolean presence flag at the offset,
 * then that 32-bit integer at offset + 1. GetLength, Serialize and Deserialize in every formatter
 * agree on the same fixed width, so a reader can step over a field without decoding it. The
 * equality comparers are independent of the formatters and work directly on the enum's integer
 * value.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;


    namespace GooglePlayGames.BasicApi
    {
        /// <summary>
        /// Serializes an optional overlay state as a presence flag plus a 4-byte integer, using 5
        /// bytes whether or not a value is present. The resolver type parameter is only passed on
        /// to the base class; no member here uses it.
        /// </summary>
        public class NullableVideoCaptureOverlayStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.VideoCaptureOverlayState>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableVideoCaptureOverlayStateFormatter()
            {
            }

            /// <summary>
            /// Reports the fixed size of 5 bytes (1 flag byte + 4 integer bytes). This must stay
            /// equal to what Serialize returns and what Deserialize sets in byteSize, or field
            /// positions computed from it drift.
            /// </summary>
            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.VideoCaptureOverlayState> value)
            {
                // The flag goes first, at the slot's first byte, so Deserialize can decide from
                // that byte alone whether the integer that follows has meaning.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    // The integer starts one byte past the flag. For example, a value whose
                    // underlying number is 2 at offset 10 puts the flag at byte 10 and the integer
                    // 2 in bytes 11 through 14.
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    // No integer is written for an absent value, but the call still covers the
                    // slot up to offset + 5 and can replace the array through ref. The null case
                    // therefore keeps the same 5-byte width as the present case.
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                // Returns the constant 5 rather than a sum of the write results, so the reported
                // size is the same on both branches.
                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.VideoCaptureOverlayState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // Set before the flag is read so that a null slot also advances the caller by the
                // full 5 bytes, skipping the 4 unused integer bytes.
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    // A false flag ends the read here; the 4 bytes after the flag are never looked
                    // at in this case, whatever they contain.
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.VideoCaptureOverlayState>);
                }

                // The cast does not check that the number names a declared member of the enum. Any
                // integer read back is returned as it stands.
                return (global::GooglePlayGames.BasicApi.VideoCaptureOverlayState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Gives value equality and hashing for overlay states, so they can be used as keys in
        /// hashed collections without boxing through the default comparer.
        /// </summary>
        public class VideoCaptureOverlayStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.VideoCaptureOverlayState>
        {
            public VideoCaptureOverlayStateEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.VideoCaptureOverlayState x, global::GooglePlayGames.BasicApi.VideoCaptureOverlayState y)
            {
                // Compares the underlying values, so two values are equal exactly when their
                // numbers match, including numbers that are not declared members.
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.VideoCaptureOverlayState x)
            {
                // The hash is the integer value itself. Equal values therefore always get equal
                // hashes, which keeps this consistent with Equals.
                return (int)x;
            }
        }
        /// <summary>
        /// Writes a gravity value as its 4-byte integer with no presence flag. Use the nullable
        /// variant when the value can be absent.
        /// </summary>
        public class GravityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Gravity>
           where TTypeResolver : ITypeResolver,new()
        {
            public GravityFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Gravity value)
            {
                // Returns whatever the integer write reports as its byte count. This is expected
                // to match the 4 from GetLength.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Gravity Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Reads the same 4 bytes at the offset that Serialize wrote and casts them back.
                // An undeclared number still round-trips unchanged.
                return (global::GooglePlayGames.BasicApi.Gravity)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Nullable counterpart of the gravity formatter. It uses the flag-plus-integer layout and
        /// always occupies 5 bytes.
        /// </summary>
        public class NullableGravityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Gravity>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableGravityFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Gravity> value)
            {
                // The flag byte records whether a value is present. Deserialize checks it before
                // touching the integer at offset + 1.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    // On the absent path, still covers through offset + 5 so the buffer is sized
                    // for the whole slot even though only the flag was written.
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Gravity> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // Fixed at 5 for both outcomes, matching GetLength; this lets consecutive fields
                // be read at predictable offsets.
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Gravity>);
                }

                return (global::GooglePlayGames.BasicApi.Gravity)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Compares gravity values by their underlying number; it keeps no state, so one instance
        /// can be reused.
        /// </summary>
        public class GravityEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Gravity>
        {
            public GravityEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Gravity x, global::GooglePlayGames.BasicApi.Gravity y)
            {
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Gravity x)
            {
                // Uses the integer value as the hash: for example, a value with underlying number
                // 4 hashes to 4.
                return (int)x;
            }
        }
    }

    namespace GooglePlayGames.BasicApi.Events
    {
        /// <summary>
        /// Stores an event visibility value as a bare 4-byte integer at the given offset.
        /// </summary>
        public class EventVisibilityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Events.EventVisibility>
           where TTypeResolver : ITypeResolver,new()
        {
            public EventVisibilityFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Events.EventVisibility value)
            {
                // The enum is cast to int before writing, so the stored bytes are its numeric
                // value and not its name. Renumbering members would change how older data is read.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Events.EventVisibility Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // The reported size is a constant 4, independent of the bytes read. A buffer with
                // fewer than 4 bytes after the offset is not checked here.
                byteSize = 4;
                return (global::GooglePlayGames.BasicApi.Events.EventVisibility)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Optional event visibility: a presence byte followed by the integer, 5 bytes in total in
        /// every case.
        /// </summary>
        public class NullableEventVisibilityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Events.EventVisibility>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableEventVisibilityFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Events.EventVisibility> value)
            {
                // Writes true or false from HasValue. This byte alone decides how Deserialize
                // treats the rest of the slot.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    // When there is no value, the only effect besides the flag is making sure the
                    // buffer reaches offset + 5. The 4 integer bytes are left as they are.
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Events.EventVisibility> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // Always 5, including for a null result, so the caller's offset moves past the
                // unused integer bytes.
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    // Returns a null Nullable instead of casting whatever bytes follow the false
                    // flag.
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Events.EventVisibility>);
                }

                return (global::GooglePlayGames.BasicApi.Events.EventVisibility)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Equality and hashing for event visibility based purely on the numeric value.
        /// </summary>
        public class EventVisibilityEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Events.EventVisibility>
        {
            public EventVisibilityEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Events.EventVisibility x, global::GooglePlayGames.BasicApi.Events.EventVisibility y)
            {
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Events.EventVisibility x)
            {
                // The identity hash spreads distinct declared values apart as long as their
                // numbers differ.
                return (int)x;
            }
        }
    }

    namespace GooglePlayGames.BasicApi.Nearby
    {
        /// <summary>
        /// Formats the nested connection response status enum as a 4-byte integer. The class name
        /// joins the outer and inner type names with an underscore.
        /// </summary>
        public class ConnectionResponse_StatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status>
           where TTypeResolver : ITypeResolver,new()
        {
            public ConnectionResponse_StatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status value)
            {
                // The integer write both stores the value and supplies the byte count that
                // Serialize returns.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Casts the integer back to the nested status type without validation; numbers
                // outside the declared set are kept.
                return (global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Optional form of the nested status. The flag is at the offset and the integer at offset
        /// + 1, for a fixed total of 5 bytes.
        /// </summary>
        public class NullableConnectionResponse_StatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableConnectionResponse_StatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status> value)
            {
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    // Written only when HasValue is true. The + 1 skips the flag byte so the two
                    // fields never overlap.
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                // Both branches fall through to this constant, so Serialize never reports 1 byte
                // for a null value.
                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status>);
                }

                // Reached only after a true flag; it reads the 4 bytes starting right after that
                // flag.
                return (global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Compares nested status values numerically and uses the number as the hash.
        /// </summary>
        public class ConnectionResponse_StatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status>
        {
            public ConnectionResponse_StatusEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status x, global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status y)
            {
                // The == on enum values compares their underlying integers, so this matches
                // exactly the values that serialize to the same bytes.
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Nearby.ConnectionResponse.Status x)
            {
                return (int)x;
            }
        }
        /// <summary>
        /// Writes an initialization status as a fixed 4-byte integer.
        /// </summary>
        public class InitializationStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Nearby.InitializationStatus>
           where TTypeResolver : ITypeResolver,new()
        {
            public InitializationStatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Nearby.InitializationStatus value)
            {
                // The int cast makes the stored form independent of the enum's declared member
                // names.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Nearby.InitializationStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Reads from the same offset Serialize wrote to, with no flag byte in front.
                return (global::GooglePlayGames.BasicApi.Nearby.InitializationStatus)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Nullable initialization status using the same 5-byte layout as the other nullable
        /// formatters here.
        /// </summary>
        public class NullableInitializationStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.InitializationStatus>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableInitializationStatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.InitializationStatus> value)
            {
                // The presence byte is written even for null, so a null value still produces a
                // readable slot.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    // This covers the 5-byte slot on the null path; with a present value the
                    // integer write at offset + 1 reaches the same end.
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.InitializationStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // byteSize is set before the flag is inspected, so both return paths report the
                // same width.
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Nearby.InitializationStatus>);
                }

                return (global::GooglePlayGames.BasicApi.Nearby.InitializationStatus)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Lets initialization status values serve as dictionary or set keys with numeric equality.
        /// </summary>
        public class InitializationStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Nearby.InitializationStatus>
        {
            public InitializationStatusEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Nearby.InitializationStatus x, global::GooglePlayGames.BasicApi.Nearby.InitializationStatus y)
            {
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Nearby.InitializationStatus x)
            {
                // Returns the value's number directly as the hash code.
                return (int)x;
            }
        }
    }

    namespace GooglePlayGames.BasicApi.Quests
    {
        /// <summary>
        /// Serializes a quest state as its 32-bit integer value in 4 bytes.
        /// </summary>
        public class QuestStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.QuestState>
           where TTypeResolver : ITypeResolver,new()
        {
            public QuestStateFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.QuestState value)
            {
                // The count returned by the integer write becomes this method's result; it is
                // expected to equal GetLength's 4.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Quests.QuestState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // The number is cast back without a range check, so data written with other
                // numbering is returned as those raw numbers.
                return (global::GooglePlayGames.BasicApi.Quests.QuestState)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Optional quest state: 1 flag byte followed by 4 value bytes.
        /// </summary>
        public class NullableQuestStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestState>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableQuestStateFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestState> value)
            {
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    // The value lands at offset + 1; with offset 0, it occupies bytes 1 through 4
                    // after the flag at byte 0.
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                // The fixed 5 lets a caller lay out the next field at offset + 5 whether or not
                // this one held a value.
                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 5;
                // The flag is read first; a false flag means the integer bytes are ignored.
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestState>);
                }

                return (global::GooglePlayGames.BasicApi.Quests.QuestState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Numeric equality and hashing for quest states.
        /// </summary>
        public class QuestStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.QuestState>
        {
            public QuestStateEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Quests.QuestState x, global::GooglePlayGames.BasicApi.Quests.QuestState y)
            {
                // Two quest states are equal exactly when their underlying numbers match.
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.QuestState x)
            {
                return (int)x;
            }
        }
        /// <summary>
        /// Writes a milestone state as a 4-byte integer with no presence information.
        /// </summary>
        public class MilestoneStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.MilestoneState>
           where TTypeResolver : ITypeResolver,new()
        {
            public MilestoneStateFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.MilestoneState value)
            {
                // Casts to int so the bytes hold the numeric value; the same cast in reverse
                // recovers it on read.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Quests.MilestoneState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Always reports 4 consumed bytes, matching both GetLength and the write.
                return (global::GooglePlayGames.BasicApi.Quests.MilestoneState)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Nullable milestone state laid out as a presence flag and an integer, 5 bytes.
        /// </summary>
        public class NullableMilestoneStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.MilestoneState>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableMilestoneStateFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.MilestoneState> value)
            {
                // HasValue is stored so that null can be told apart from a present value whose
                // number is 0.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                // Returns 5 on both branches, consistent with GetLength and with the byteSize set
                // on read.
                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.MilestoneState> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 5;
                // Only the flag is needed to decide between null and a value; the integer is read
                // only when it is true.
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.MilestoneState>);
                }

                return (global::GooglePlayGames.BasicApi.Quests.MilestoneState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Equality comparer for milestone states that works on their numeric values.
        /// </summary>
        public class MilestoneStateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.MilestoneState>
        {
            public MilestoneStateEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Quests.MilestoneState x, global::GooglePlayGames.BasicApi.Quests.MilestoneState y)
            {
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.MilestoneState x)
            {
                // Equal states give equal hashes because the hash is the number itself.
                return (int)x;
            }
        }
        /// <summary>
        /// Formats quest fetch flags as a 4-byte integer. Because the whole number is stored, any
        /// combination of flag bits round-trips as written.
        /// </summary>
        public class QuestFetchFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags>
           where TTypeResolver : ITypeResolver,new()
        {
            public QuestFetchFlagsFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags value)
            {
                // A combined value, such as two bits ORed together, is cast to one int and written
                // as that single number.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // The cast restores every set bit, including combinations that match no single
                // declared member.
                return (global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Optional quest fetch flags. The presence byte keeps null separate from a value with no
        /// bits set, which is stored as 0.
        /// </summary>
        public class NullableQuestFetchFlagsFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableQuestFetchFlagsFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags> value)
            {
                // Written first, at the offset, so the flag and the bit pattern after it stay in
                // fixed positions.
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    // The null path stores no bits but still covers the slot to offset + 5,
                    // keeping it 5 bytes wide.
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                // Constant size for both null and present values, as GetLength reports.
                byteSize = 5;
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags>);
                }

                return (global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Compares flag values by their full bit pattern: two values are equal only if exactly the
        /// same bits are set.
        /// </summary>
        public class QuestFetchFlagsEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags>
        {
            public QuestFetchFlagsEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags x, global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags y)
            {
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.QuestFetchFlags x)
            {
                // Hashes the complete bit pattern as an int, so different combinations usually get
                // different hashes.
                return (int)x;
            }
        }
        /// <summary>
        /// Stores a quest accept status as a plain 4-byte integer.
        /// </summary>
        public class QuestAcceptStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus>
           where TTypeResolver : ITypeResolver,new()
        {
            public QuestAcceptStatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus value)
            {
                // The numeric value is what is persisted, so reordering or renumbering the enum's
                // members changes how stored bytes are read.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Reads 4 bytes at the offset and casts them; byteSize is fixed at 4.
                return (global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }


        /// <summary>
        /// Optional quest accept status, 5 bytes: a flag and then the integer.
        /// </summary>
        public class NullableQuestAcceptStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus>>
           where TTypeResolver : ITypeResolver,new()
        {
            public NullableQuestAcceptStatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 5;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus> value)
            {
                BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
                if (value.HasValue)
                {
                    // Only a present value writes the integer, one byte after the flag.
                    BinaryUtil.WriteInt32(ref bytes, offset + 1, ((int)value.Value));
                }
                else
                {
                    BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
                }

                // The slot width does not depend on the branch taken; it is always 5.
                return 5;
            }

            public override global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 5;
                // A false flag returns null; a true flag goes on to read the integer at offset +
                // 1.
                var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
                if (!hasValue)
                {
                    return default(global::System.Nullable<global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus>);
                }

                return (global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }


        /// <summary>
        /// Equality and hashing for quest accept status values by number.
        /// </summary>
        public class QuestAcceptStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus>
        {
            public QuestAcceptStatusEqualityComparer()
            {
            }

            public bool Equals(global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus x, global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus y)
            {
                // Uses == on the enum values, which compares their underlying integers.
                return x == y;
            }

            public int GetHashCode(global::GooglePlayGames.BasicApi.Quests.QuestAcceptStatus x)
            {
                return (int)x;
            }
        }
        /// <summary>
        /// Writes a quest claim milestone status as its 4-byte integer value, like the other plain
        /// enum formatters here.
        /// </summary>
        public class QuestClaimMilestoneStatusFormatter<TTypeResolver> : Formatter<TTypeResolver, global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus>
           where TTypeResolver : ITypeResolver,new()
        {
            public QuestClaimMilestoneStatusFormatter()
            {
            }

            public override global::System.Nullable<int> GetLength()
            {
                return 4;
            }

            public override int Serialize(ref byte[] bytes, int offset, global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus value)
            {
                // The result of the integer write is passed through as the byte count, expected to
                // be 4.
                return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
            }

            public override global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
            {
                byteSize = 4;
                // Casts the 4 bytes read at the offset back to the status type. Undeclared numbers
                // are kept as they are.
                return (global::GooglePlayGames.BasicApi.Quests.QuestClaimMilestoneStatus)BinaryUtil.ReadInt32(ref bytes, offset);
            }
        }
    }
}

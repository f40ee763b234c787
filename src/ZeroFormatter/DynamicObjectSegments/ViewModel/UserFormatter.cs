/*
 * Converts a set of nested view-model enums to and from ZeroFormatter's binary layout, and
 * supplies equality comparers for them. Each enum is stored as its underlying 32-bit integer. The
 * plain formatter writes a fixed 4-byte field. The nullable formatter writes a 5-byte field: a
 * one-byte presence flag followed by that integer. Serialize and Deserialize of each formatter
 * must agree on this layout, and GetLength reports the same fixed size so a caller can lay out
 * fields without reading them. The comparers test equality and compute hashes on the raw integer
 * value, and PanelFleetMapVM.Side at the end gets only the non-nullable formatter.
 */
namespace ZeroFormatter.DynamicObjectSegments.ViewModel
{
    // Enum : ViewModel.ChatVM+ShowLog int
    public class ChatVM_ShowLogFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.ChatVM.ShowLog> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Formatter for ChatVM.ShowLog as a bare int. The constructor only runs the base
        /// constructor, and the new() constraint means TTypeResolver must have a public
        /// parameterless constructor.
        /// </summary>
        public ChatVM_ShowLogFormatter()
            : base()
        {
        }
        
        /// <summary>
        /// A non-null result marks the encoding as fixed-size. The 4 is the width of the int the
        /// enum is cast to, and it must equal both the byteSize Deserialize reports and the bytes
        /// Serialize writes, or fields laid out after this one would be read from the wrong offset.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }
        
        /// <summary>
        /// Casts the enum to its underlying int and writes it at offset. The return value is the
        /// byte count WriteInt32 reports, which callers add to offset to find the next field. The
        /// ref parameter allows a different, larger array to come back, so callers must keep using
        /// the array they hold after the call.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.ChatVM.ShowLog value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        /// <summary>
        /// Reads four bytes at offset and casts them back. The cast does not check for a named
        /// member, so a stored 7 with no matching member comes back as an enum holding 7.
        /// </summary>
        public override global::ViewModel.ChatVM.ShowLog Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Fixed at 4 whatever the data holds, so a reader can step past this field without
            // examining it.
            byteSize = 4;
            return (global::ViewModel.ChatVM.ShowLog)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.ChatVM+ShowLog? int?
    public class NullableChatVM_ShowLogFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.ChatVM.ShowLog?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable counterpart for ChatVM.ShowLog?. It adds a leading flag byte so that null can
        /// be told apart from every integer, including 0.
        /// </summary>
        public NullableChatVM_ShowLogFormatter()
            : base()
        {
        }
        
        /// <summary>
        /// 5 is one flag byte plus four value bytes. A null value takes the same 5 bytes as a
        /// present one, so the size never depends on the data.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.ChatVM.ShowLog? value)
        {
            // The flag goes first, at offset. Deserialize reads it before anything else to decide
            // whether the next four bytes carry a value.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // value.Value is read only inside this check, since reading it on null would throw
                // InvalidOperationException. The int starts at offset + 1, right after the flag:
                // with offset 10, the flag sits at 10 and the int at 11 through 14.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, nothing is written after the flag. The buffer is only grown through
                // EnsureCapacity, so the reported 5-byte slot lies within the array, and the four
                // bytes after the flag carry no value.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Returns 5 rather than the counts from the writes, keeping both branches in step with
            // GetLength. The caller advances offset by this amount, for example from 10 to 15.
            return 5;
        }
        
        public override global::ViewModel.ChatVM.ShowLog? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the flag is read so that it is also 5 on the null path, which
            // lets a reader skip the whole slot either way.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null without touching offset + 1, so whatever lies in those
            // four bytes is ignored.
            if (!h) return null;
            // Reads the int from offset + 1, past the flag, casts it to the enum and then wraps it
            // in the nullable type.
            return (global::ViewModel.ChatVM.ShowLog?)(global::ViewModel.ChatVM.ShowLog)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class ChatVM_ShowLogEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.ChatVM.ShowLog>
    {
        /// <summary>
        /// Comparer for ChatVM.ShowLog that works on the enum directly. It can be used wherever an
        /// IEqualityComparer of this type is accepted, such as a dictionary keyed by it.
        /// </summary>
        public ChatVM_ShowLogEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.ChatVM.ShowLog x, global::ViewModel.ChatVM.ShowLog y)
        {
            // Compares underlying values, so two values with the same int are equal even when
            // neither matches a named member.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.ChatVM.ShowLog x)
        {
            // The hash is the underlying int itself, so equal values always hash the same, as
            // Equals requires. A value of 2 hashes to 2.
            return (int)x;
        }
    }

    // Enum : ViewModel.CapitalCellVM+Status int
    public class CapitalCellVM_StatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.CapitalCellVM.Status> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Same 4-byte int encoding, here for CapitalCellVM.Status.
        /// </summary>
        public CapitalCellVM_StatusFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Fixed size. It must match the byteSize of 4 that Deserialize reports, so that the
            // offset of any following field comes out right.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.CapitalCellVM.Status value)
        {
            // Writes (int)value at offset and passes on WriteInt32's byte count. Through the ref
            // parameter, the caller may receive a different array than the one it passed in.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.CapitalCellVM.Status Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Set unconditionally: the field is four bytes whether or not the stored int names a
            // defined Status member.
            byteSize = 4;
            // A cast from int to an enum never fails, so out-of-range stored numbers pass straight
            // through as Status values.
            return (global::ViewModel.CapitalCellVM.Status)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.CapitalCellVM+Status? int?
    public class NullableCapitalCellVM_StatusFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.CapitalCellVM.Status?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Presence flag plus int for CapitalCellVM.Status?, so a missing status and a status of 0
        /// are encoded differently.
        /// </summary>
        public NullableCapitalCellVM_StatusFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Reports 5 for null and non-null alike.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.CapitalCellVM.Status? value)
        {
            // Flag byte at offset: true when a value is present, false for null.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The value goes to offset + 1 through offset + 4. With offset 0, the whole slot
                // spans bytes 0 to 4.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path writes no integer and only makes sure the buffer has room, so the
                // slot stays the same size as in the non-null case.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // A constant length, matching GetLength and the byteSize from Deserialize.
            return 5;
        }
        
        public override global::ViewModel.CapitalCellVM.Status? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are consumed even for null, because the slot has a fixed size.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Stops at the flag when it is false and returns null.
            if (!h) return null;
            // Reads the integer after the flag and converts it through the enum to the nullable
            // type.
            return (global::ViewModel.CapitalCellVM.Status?)(global::ViewModel.CapitalCellVM.Status)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class CapitalCellVM_StatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.CapitalCellVM.Status>
    {
        /// <summary>
        /// Compares and hashes CapitalCellVM.Status by its integer value.
        /// </summary>
        public CapitalCellVM_StatusEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.CapitalCellVM.Status x, global::ViewModel.CapitalCellVM.Status y)
        {
            // Plain == on the enum compares the underlying ints.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.CapitalCellVM.Status x)
        {
            // Hashing by the raw int keeps hashes consistent with Equals; distinct values give
            // distinct hashes.
            return (int)x;
        }
    }

    // Enum : ViewModel.StageTestVM+State int
    public class StageTestVM_StateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.StageTestVM.State> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Int-backed 4-byte encoding for StageTestVM.State.
        /// </summary>
        public StageTestVM_StateFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // 4 bytes, the size of the underlying int.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.StageTestVM.State value)
        {
            // Returns how many bytes were written so the caller can move its offset forward.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.StageTestVM.State Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Fixed width. The reader does not inspect the bytes to decide the size.
            byteSize = 4;
            // No range check is made, so the result may be a State with no named member.
            return (global::ViewModel.StageTestVM.State)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.StageTestVM+State? int?
    public class NullableStageTestVM_StateFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.StageTestVM.State?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable StageTestVM.State? using the same flag-then-int slot as the other nullable
        /// formatters here.
        /// </summary>
        public NullableStageTestVM_StateFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Fixed at 5: a 1-byte flag and a 4-byte int.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.StageTestVM.State? value)
        {
            // value != null sets the flag, and the same condition picks the branch below, so the
            // flag and what follows it cannot disagree.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Writes the integer after the flag, at offset + 1.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null leaves the four value bytes unwritten; only buffer capacity is ensured.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Returns the fixed count in both branches.
            return 5;
        }
        
        public override global::ViewModel.StageTestVM.State? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Assigned first so that the early null return still reports the full slot.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag means the value bytes are not read at all.
            if (!h) return null;
            // Casts the stored int to State, then to State?.
            return (global::ViewModel.StageTestVM.State?)(global::ViewModel.StageTestVM.State)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class StageTestVM_StateEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.StageTestVM.State>
    {
        /// <summary>
        /// Equality comparer for StageTestVM.State based on the underlying int.
        /// </summary>
        public StageTestVM_StateEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.StageTestVM.State x, global::ViewModel.StageTestVM.State y)
        {
            // Equal exactly when the underlying ints are equal.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.StageTestVM.State x)
        {
            // The underlying int is used as the hash; for example, 5 hashes to 5.
            return (int)x;
        }
    }

    // Enum : ViewModel.PanelAllianceLeaderboardVM+LeaderBoardType int
    public class PanelAllianceLeaderboardVM_LeaderBoardTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Encodes PanelAllianceLeaderboardVM.LeaderBoardType as a 4-byte int.
        /// </summary>
        public PanelAllianceLeaderboardVM_LeaderBoardTypeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Same fixed width as the int written by Serialize.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType value)
        {
            // The enum is cast to int before writing, so only its numeric value is stored, never
            // its name.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Always 4, matching GetLength.
            byteSize = 4;
            // Reads four bytes and reinterprets them as LeaderBoardType, with no check on the
            // value.
            return (global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.PanelAllianceLeaderboardVM+LeaderBoardType? int?
    public class NullablePanelAllianceLeaderboardVM_LeaderBoardTypeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable LeaderBoardType? formatter with a flag byte in front of the int.
        /// </summary>
        public NullablePanelAllianceLeaderboardVM_LeaderBoardTypeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // 1 + 4 = 5 bytes per value, null included.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType? value)
        {
            // Writes true when a value is present, false otherwise.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Value bytes start one past offset; offset 20 puts them at 21 through 24.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Keeps the buffer large enough for the slot even though no value is written.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // The same 5 is returned whichever branch ran.
            return 5;
        }
        
        public override global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Reported as 5 before branching on the flag.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Null is returned as soon as the flag reads false.
            if (!h) return null;
            // Non-null path: read at offset + 1, cast to the enum, then wrap it as nullable.
            return (global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType?)(global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class PanelAllianceLeaderboardVM_LeaderBoardTypeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType>
    {
        /// <summary>
        /// Compares LeaderBoardType values by their integer form.
        /// </summary>
        public PanelAllianceLeaderboardVM_LeaderBoardTypeEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType x, global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType y)
        {
            // Uses the enum's == operator on the underlying values.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelAllianceLeaderboardVM.LeaderBoardType x)
        {
            // The hash is the underlying int, consistent with Equals.
            return (int)x;
        }
    }

    // Enum : ViewModel.FleetItemVM+Mode int
    public class FleetItemVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.FleetItemVM.Mode> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// 4-byte int encoding for FleetItemVM.Mode, which is a different type from
        /// FleetModelVM.Mode below even though the names match.
        /// </summary>
        public FleetItemVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Fixed length of one int.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FleetItemVM.Mode value)
        {
            // Writes the Mode's int value at offset and returns the written length.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.FleetItemVM.Mode Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The size is fixed regardless of the value read.
            byteSize = 4;
            // Converts the stored int back to Mode unchecked.
            return (global::ViewModel.FleetItemVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.FleetItemVM+Mode? int?
    public class NullableFleetItemVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.FleetItemVM.Mode?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable FleetItemVM.Mode? formatter using the flag-then-int slot.
        /// </summary>
        public NullableFleetItemVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Flag plus int, 5 bytes in all.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FleetItemVM.Mode? value)
        {
            // Flag at offset marks whether a Mode follows.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Mode value at offset + 1, only when present.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null: capacity only, with no value bytes written.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // The fixed size is returned for both outcomes.
            return 5;
        }
        
        public override global::ViewModel.FleetItemVM.Mode? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // 5 consumed for null or value.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // No value follows a false flag.
            if (!h) return null;
            // Reads the Mode after the flag and wraps it as nullable.
            return (global::ViewModel.FleetItemVM.Mode?)(global::ViewModel.FleetItemVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class FleetItemVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.FleetItemVM.Mode>
    {
        /// <summary>
        /// Comparer for FleetItemVM.Mode by integer value.
        /// </summary>
        public FleetItemVM_ModeEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.FleetItemVM.Mode x, global::ViewModel.FleetItemVM.Mode y)
        {
            // Equal when the underlying ints match.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.FleetItemVM.Mode x)
        {
            // Hashes to the underlying int.
            return (int)x;
        }
    }

    // Enum : ViewModel.FleetModelVM+Mode int
    public class FleetModelVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.FleetModelVM.Mode> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Same int encoding for FleetModelVM.Mode; the on-wire bytes look identical to
        /// FleetItemVM.Mode, so the resolver's choice of formatter alone tells the two apart.
        /// </summary>
        public FleetModelVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Width of a 32-bit int.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FleetModelVM.Mode value)
        {
            // Cast and write; the return value gives the caller the advance for its offset.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.FleetModelVM.Mode Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Fixed, not derived from the bytes.
            byteSize = 4;
            // The stored integer becomes a FleetModelVM.Mode without validation.
            return (global::ViewModel.FleetModelVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.FleetModelVM+Mode? int?
    public class NullableFleetModelVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.FleetModelVM.Mode?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable FleetModelVM.Mode? formatter.
        /// </summary>
        public NullableFleetModelVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // 5-byte slot.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.FleetModelVM.Mode? value)
        {
            // The presence flag comes first.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // The integer follows the flag.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer on the null path without writing the integer.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Constant 5 so that offsets after this field do not depend on nullness.
            return 5;
        }
        
        public override global::ViewModel.FleetModelVM.Mode? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Full slot size reported up front.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Null when the flag is false.
            if (!h) return null;
            // Otherwise the int at offset + 1, as a nullable Mode.
            return (global::ViewModel.FleetModelVM.Mode?)(global::ViewModel.FleetModelVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class FleetModelVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.FleetModelVM.Mode>
    {
        /// <summary>
        /// Comparer for FleetModelVM.Mode.
        /// </summary>
        public FleetModelVM_ModeEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.FleetModelVM.Mode x, global::ViewModel.FleetModelVM.Mode y)
        {
            // Integer equality of the two Modes.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.FleetModelVM.Mode x)
        {
            // The underlying int serves as the hash.
            return (int)x;
        }
    }

    // Enum : ViewModel.PanelEnemyEncounteredVM+Alignment int
    public class PanelEnemyEncounteredVM_AlignmentFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelEnemyEncounteredVM.Alignment> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// 4-byte encoding for PanelEnemyEncounteredVM.Alignment.
        /// </summary>
        public PanelEnemyEncounteredVM_AlignmentFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // One int wide.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelEnemyEncounteredVM.Alignment value)
        {
            // Writes the Alignment's numeric value.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.PanelEnemyEncounteredVM.Alignment Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Always four bytes.
            byteSize = 4;
            // Unchecked cast from the stored int.
            return (global::ViewModel.PanelEnemyEncounteredVM.Alignment)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.PanelEnemyEncounteredVM+Alignment? int?
    public class NullablePanelEnemyEncounteredVM_AlignmentFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelEnemyEncounteredVM.Alignment?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable Alignment? with a leading flag.
        /// </summary>
        public NullablePanelEnemyEncounteredVM_AlignmentFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Flag byte plus int.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelEnemyEncounteredVM.Alignment? value)
        {
            // True flag for a present Alignment.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Writes the value after the flag.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null keeps the slot size by ensuring capacity only.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Same 5 in both branches.
            return 5;
        }
        
        public override global::ViewModel.PanelEnemyEncounteredVM.Alignment? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Set before reading the flag.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag yields null.
            if (!h) return null;
            // Reads and wraps the Alignment.
            return (global::ViewModel.PanelEnemyEncounteredVM.Alignment?)(global::ViewModel.PanelEnemyEncounteredVM.Alignment)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class PanelEnemyEncounteredVM_AlignmentEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelEnemyEncounteredVM.Alignment>
    {
        /// <summary>
        /// Alignment comparer on integer values.
        /// </summary>
        public PanelEnemyEncounteredVM_AlignmentEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.PanelEnemyEncounteredVM.Alignment x, global::ViewModel.PanelEnemyEncounteredVM.Alignment y)
        {
            // Underlying-value equality.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelEnemyEncounteredVM.Alignment x)
        {
            // The int value is the hash.
            return (int)x;
        }
    }

    // Enum : ViewModel.PanelFleetChoiceVM+Mode int
    public class PanelFleetChoiceVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetChoiceVM.Mode> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Int encoding for PanelFleetChoiceVM.Mode, the first of two enums nested in
        /// PanelFleetChoiceVM.
        /// </summary>
        public PanelFleetChoiceVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Fixed 4.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetChoiceVM.Mode value)
        {
            // Writes (int)value at offset.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.PanelFleetChoiceVM.Mode Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Fixed size for the reader.
            byteSize = 4;
            // Stored int back to Mode.
            return (global::ViewModel.PanelFleetChoiceVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.PanelFleetChoiceVM+Mode? int?
    public class NullablePanelFleetChoiceVM_ModeFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetChoiceVM.Mode?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable PanelFleetChoiceVM.Mode? formatter.
        /// </summary>
        public NullablePanelFleetChoiceVM_ModeFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // 5 bytes including the flag.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetChoiceVM.Mode? value)
        {
            // Flag first.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Then the int, only when present.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Capacity only on null.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Fixed return.
            return 5;
        }
        
        public override global::ViewModel.PanelFleetChoiceVM.Mode? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Full slot consumed.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Null on a false flag.
            if (!h) return null;
            // Int after the flag, as a nullable Mode.
            return (global::ViewModel.PanelFleetChoiceVM.Mode?)(global::ViewModel.PanelFleetChoiceVM.Mode)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class PanelFleetChoiceVM_ModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelFleetChoiceVM.Mode>
    {
        /// <summary>
        /// Comparer for PanelFleetChoiceVM.Mode.
        /// </summary>
        public PanelFleetChoiceVM_ModeEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.PanelFleetChoiceVM.Mode x, global::ViewModel.PanelFleetChoiceVM.Mode y)
        {
            // Compares underlying ints.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelFleetChoiceVM.Mode x)
        {
            // The int is the hash.
            return (int)x;
        }
    }

    // Enum : ViewModel.PanelFleetChoiceVM+FleetChoiceTab int
    public class PanelFleetChoiceVM_FleetChoiceTabFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Int encoding for PanelFleetChoiceVM.FleetChoiceTab.
        /// </summary>
        public PanelFleetChoiceVM_FleetChoiceTabFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // 4 bytes.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab value)
        {
            // Writes the tab's numeric value.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Fixed size.
            byteSize = 4;
            // Unchecked cast back to FleetChoiceTab.
            return (global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Enum : ViewModel.PanelFleetChoiceVM+FleetChoiceTab? int?
    public class NullablePanelFleetChoiceVM_FleetChoiceTabFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab?> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable FleetChoiceTab? formatter.
        /// </summary>
        public NullablePanelFleetChoiceVM_FleetChoiceTabFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Flag plus int.
            return 5;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab? value)
        {
            // Presence flag at offset.
            global::ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                // Value at offset + 1.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null path ensures room only.
                global::ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            
            // Always 5.
            return 5;
        }
        
        public override global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab? Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // 5 on both paths.
            byteSize = 5;
            bool h = global::ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Null when the flag is false.
            if (!h) return null;
            // Reads and wraps the tab value.
            return (global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab?)(global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Equals
    public class PanelFleetChoiceVM_FleetChoiceTabEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab>
    {
        /// <summary>
        /// Comparer for FleetChoiceTab.
        /// </summary>
        public PanelFleetChoiceVM_FleetChoiceTabEqualityComparer()
            : base()
        {
        }
        
        public bool Equals(global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab x, global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab y)
        {
            // Equality on underlying ints.
            return x == y;
        }

        public int GetHashCode(global::ViewModel.PanelFleetChoiceVM.FleetChoiceTab x)
        {
            // Hash equals the int value.
            return (int)x;
        }
    }

    // Enum : ViewModel.PanelFleetMapVM+Side int
    public class PanelFleetMapVM_SideFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ViewModel.PanelFleetMapVM.Side> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Int encoding for PanelFleetMapVM.Side; no nullable formatter or comparer for Side
        /// appears alongside it.
        /// </summary>
        public PanelFleetMapVM_SideFormatter()
            : base()
        {
        }
        
        public override int? GetLength()
        {
            // Fixed width of one int.
            return 4;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFleetMapVM.Side value)
        {
            // Writes the Side's int value and returns the written length.
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        
        public override global::ViewModel.PanelFleetMapVM.Side Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Four bytes, matching GetLength.
            byteSize = 4;
            // The stored int is cast to Side without checking that it names a member.
            return (global::ViewModel.PanelFleetMapVM.Side)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}

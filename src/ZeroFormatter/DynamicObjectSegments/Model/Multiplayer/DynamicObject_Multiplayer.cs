/*
 * Reads Model.Multiplayer CfgChatPreset and Conversation objects in place from a ZeroFormatter
 * byte buffer and writes them back, either copied unchanged or rebuilt.
 * ConversationFormatter.Deserialize reads the leading size. Unless that size is the -1 null
 * marker, it wraps that many bytes in a ConversationObjectSegment without parsing any member. Each
 * segment serves its string and string[] members through CacheSegment wrappers and its DateTime,
 * bool and int members through ObjectSegmentHelper calls by index, all sharing one child
 * DirtyTracker. Serialize copies the original bytes when nothing is dirty and no side buffer
 * exists; otherwise it writes a new header and every member in index order.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer {
    // source Model.Multiplayer.CfgChatPreset
    public class CfgChatPresetObjectSegment<TTypeResolver> : global::Model.Multiplayer.CfgChatPreset, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Header space reserved before any member data is written. It holds two 4-byte ints (the
        /// total size, then the last member index read at Offset + 4 in the constructor) plus one
        /// 4-byte slot for each of the seven indices 0 to 6, so 8 + 7 × 4 = 36. Each new index
        /// would add 4 to it.
        /// </summary>
        const int fixedLength = 36;
        /// <summary>
        /// Byte size of each member by index. Entries are 0 for the variable-length members kept in
        /// CacheSegments (indices 0, 1, 4, 6) and 12, 1 and 4 for the DateTime at 2, the bool at 3
        /// and the int at 5. There must be one entry per index up to 6, in step with the indices
        /// the properties and Serialize use.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0 };
        /// <summary>
        /// A view into the caller's array rather than a copy, since ArraySegment never copies.
        /// Fixed members are read through it, and an unchanged object is copied from it whole.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared by every CacheSegment and every fixed-property helper call of this
        /// object; its IsDirty chooses between copying and rebuilding in Serialize and
        /// CanDirectCopy.
        /// </summary>
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Last member index as stored in the bytes, not this type's own last index 6. It is passed
        /// with the index to every member lookup and to CreateExtraFixedBytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Side buffer returned by CreateExtraFixedBytes for fixed members; whenever it is
        /// non-null, Serialize rebuilds the object instead of copying __originalBytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Variable-length members, each a CacheSegment built from the bytes at its index. These
        /// fields are passed by ref to SerializeCacheSegment when the object is rebuilt.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _presetSentence;

        /// <summary>
        /// Expects originalBytes to begin at the object's header. Only the header's last index is
        /// read here, and members are located but not decoded.
        /// </summary>
        public CfgChatPresetObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var data = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Every CacheSegment and helper below receives __tracker, so it is assigned before any
            // of them are built.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index is the second header int, 4 bytes past the segment start. It is read
            // from the whole array at the absolute offset, which is why data is taken from
            // originalBytes.Array.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
            // The helper is given the stored last index, this type's last index 6 and the size
            // table, so it must run after __binaryLastIndex is set.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 6, __elementSizes);
            // Only the variable-length indices 0, 1, 4 and 6 get CacheSegments; the fixed-size
            // indices 2, 3 and 5 are read on demand by their properties instead.
            this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._presetSentence = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// String and string[] properties pass straight through to their CacheSegment's Value in
        /// both directions; the CacheSegment was built with __tracker.
        /// </summary>
        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                _id.Value = value;
            }
        }

        public override string type
        {
            get
            {
                return _type.Value;
            }
            set
            {
                _type.Value = value;
            }
        }

        public override global::System.DateTime updatedAt
        {
            get
            {
                // Fixed members are looked up by index on every get rather than cached in a field.
                // Index 2 must match the 2 used in Serialize and the 12-byte entry in
                // __elementSizes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Uses the same index 2 as the getter; the helper is given the value together with
                // __tracker and the side buffer.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                // Index 3 matches the 1-byte entry in __elementSizes and the bool write in
                // Serialize.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string dataId
        {
            get
            {
                return _dataId.Value;
            }
            set
            {
                _dataId.Value = value;
            }
        }

        public override int ver
        {
            get
            {
                // Index 5 matches the 4-byte entry in __elementSizes and the int write in
                // Serialize.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string[] presetSentence
        {
            get
            {
                // Index 6 is the last one, the same 6 given to CreateExtraFixedBytes and
                // WriteSize.
                return _presetSentence.Value;
            }
            set
            {
                _presetSentence.Value = value;
            }
        }

        /// <summary>
        /// True while the shared tracker reports no change. Unlike Serialize, it does not look at
        /// __extraFixedBytes, so it can return true while Serialize still takes the rebuild path.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the same ArraySegment the constructor received, offset and count included.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset. It rebuilds the object when there is a
        /// side buffer or any tracked change; otherwise the stored bytes are copied whole.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                // startOffset stays on the header position so each member helper knows where the
                // header is, while offset moves on past what has been written.
                var startOffset = offset;

                // Member data begins after the 36-byte header; for example, serializing at offset
                // 100 puts index 0's data at 136.
                offset += fixedLength;
                // Each helper returns the bytes it wrote, so offset always points at the next free
                // byte. The calls run in index order 0 to 6.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed members have no field in this class, so this helper takes the original
                // bytes, the side buffer and the stored last index instead of a value.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Index 6 is the last member written before the header is completed.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 6, ref _presetSentence);
                // WriteSize is given the header position and the last index 6, and its result is
                // what this method returns. For example, a 36-byte header plus 64 bytes of members
                // gives 100.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 6);
            }
            else
            {
                // Nothing changed and there is no side buffer, so the helper copies the original
                // bytes, header included, to targetBytes at offset.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    // source Model.Multiplayer.Conversation
    public class ConversationFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.Conversation>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ConversationFormatter()
        {
        }

        /// <summary>
        /// Null tells callers that the encoded length varies with each value and must be read from
        /// the data itself.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written. There are three paths: a segment serializes itself,
        /// null becomes a 4-byte marker, and any other Conversation is written member by member.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.Conversation value)
        {
            // A Conversation produced by Deserialize is a ConversationObjectSegment, so it
            // serializes itself and can copy its bytes when unchanged. A null value gives null
            // here too and falls through to the next check.
            var segment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is written as the size -1, which Deserialize maps back to null after
                // consuming only these 4 bytes.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            // startOffset marks the header that WriteSize fills in once every member is written.
            var startOffset = offset;

            // Reserves the 96-byte header: 8 bytes plus 4 for each of the 22 indices 0 to 21 (8 +
            // 22 × 4 = 96), the same value as ConversationObjectSegment.fixedLength.
            offset += 96;
            // Each member is written through the formatter for its type, at its index, in
            // ascending order, and the returned byte count moves offset on. These indices must
            // match the ones ConversationObjectSegment reads.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 1, value.type);
            // updatedAt and createdAt are separate DateTime members at indices 2 and 4, with the
            // bool deleted between them.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 5, value.conversationId);
            // player1 members occupy indices 6 to 12 and player2 members the matching indices 13
            // to 19, in the same order of types.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 6, value.player1_id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,bool>(ref bytes, startOffset, offset, 7, value.player1_deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 8, value.player1_name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 9, value.player1_heroIcon);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 10, value.player1_classIcon);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,int>(ref bytes, startOffset, offset, 11, value.player1_level);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,System.DateTime>(ref bytes, startOffset, offset, 12, value.player1_activeAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 13, value.player2_id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,bool>(ref bytes, startOffset, offset, 14, value.player2_deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 15, value.player2_name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 16, value.player2_heroIcon);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string>(ref bytes, startOffset, offset, 17, value.player2_classIcon);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,int>(ref bytes, startOffset, offset, 18, value.player2_level);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,System.DateTime>(ref bytes, startOffset, offset, 19, value.player2_activeAt);
            // The two string arrays come last, at indices 20 and 21.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string[]>(ref bytes, startOffset, offset, 20, value.umessages);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,string[]>(ref bytes, startOffset, offset, 21, value.rmessages);
            // 21 is the last index, the same value ConversationObjectSegment passes to
            // CreateExtraFixedBytes and WriteSize.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 21);
        }

        public override global::Model.Multiplayer.Conversation Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int of an encoded Conversation is either its total byte size or -1 for
            // null.
            var numBytes = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (numBytes == -1)
            {
                // Only the 4-byte marker is consumed for null.
                byteSize = 4;
                return null;
            }
            else
            {
                // The whole object's size is reported so the caller can move past it in one step.
                byteSize = numBytes;
                // No member is decoded here. The segment wraps the caller's array without copying
                // and reads members from it when they are accessed, and the tracker passed in
                // becomes the parent of the segment's child tracker.
                return new global::ZeroFormatter.DynamicObjectSegments.Model.Multiplayer.ConversationObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, numBytes));
            }
        }
    }

    // source Model.Multiplayer.Conversation
    public class ConversationObjectSegment<TTypeResolver> : global::Model.Multiplayer.Conversation, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// 8 header bytes plus one 4-byte slot for each of the 22 indices 0 to 21: 8 + 22 × 4 = 96.
        /// </summary>
        const int fixedLength = 96;
        /// <summary>
        /// One size per index 0 to 21. The DateTimes at 2, 4, 12 and 19 are 12 bytes, the bools at
        /// 3, 7 and 14 are 1 byte, and the ints at 11 and 18 are 4 bytes. The 0 entries are the
        /// variable-length members held in CacheSegments.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 1, 0, 0, 0, 4, 12, 0, 1, 0, 0, 0, 4, 12, 0, 0 };
        /// <summary>
        /// View into the array given to Deserialize, not a copy.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared by all thirteen CacheSegments and every fixed-property helper call.
        /// </summary>
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Stored last index read from the header, passed with each member index to the helpers.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null side buffer forces Serialize to rebuild.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Thirteen variable-length members, each passed by ref to SerializeCacheSegment during a
        /// rebuild.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _conversationId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player1_id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player1_name;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player1_heroIcon;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player1_classIcon;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player2_id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player2_name;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player2_heroIcon;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _player2_classIcon;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _umessages;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _rmessages;

        public ConversationObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var data = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // __tracker must be set before the CacheSegments below, which all receive it.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Second header int, read at the absolute array offset 4 bytes past the segment start.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
            // 21 is this type's last index; it must stay equal to the WriteSize argument and to
            // the length of __elementSizes minus one.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 21, __elementSizes);
            // CacheSegments are built for indices 0, 1, 5, 6, 8, 9, 10, 13, 15, 16, 17, 20 and 21.
            // The other nine indices are fixed-size and read through ObjectSegmentHelper on
            // demand.
            this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._conversationId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._player1_id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._player1_name = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._player1_heroIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._player1_classIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._player2_id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            this._player2_name = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            this._player2_heroIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
            this._player2_classIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._umessages = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._rmessages = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 21, __binaryLastIndex, __tracker));
        }

        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                _id.Value = value;
            }
        }

        public override string type
        {
            get
            {
                return _type.Value;
            }
            set
            {
                _type.Value = value;
            }
        }

        public override global::System.DateTime updatedAt
        {
            get
            {
                // updatedAt uses index 2, with a 12-byte entry in __elementSizes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime createdAt
        {
            get
            {
                // createdAt is a separate fixed member at index 4, not a second name for
                // updatedAt.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string conversationId
        {
            get
            {
                return _conversationId.Value;
            }
            set
            {
                _conversationId.Value = value;
            }
        }

        public override string player1_id
        {
            get
            {
                return _player1_id.Value;
            }
            set
            {
                _player1_id.Value = value;
            }
        }

        public override bool player1_deleted
        {
            get
            {
                // Index 7 is the 1-byte bool between player1_id at 6 and player1_name at 8.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string player1_name
        {
            get
            {
                return _player1_name.Value;
            }
            set
            {
                _player1_name.Value = value;
            }
        }

        public override string player1_heroIcon
        {
            get
            {
                return _player1_heroIcon.Value;
            }
            set
            {
                _player1_heroIcon.Value = value;
            }
        }

        public override string player1_classIcon
        {
            get
            {
                return _player1_classIcon.Value;
            }
            set
            {
                _player1_classIcon.Value = value;
            }
        }

        public override int player1_level
        {
            get
            {
                // player1_level uses index 11, with a 4-byte entry.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime player1_activeAt
        {
            get
            {
                // player1_activeAt uses index 12, the last player1 member.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string player2_id
        {
            get
            {
                return _player2_id.Value;
            }
            set
            {
                _player2_id.Value = value;
            }
        }

        public override bool player2_deleted
        {
            get
            {
                // Index 14 mirrors player1_deleted at 7, shifted by 7 for player2.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string player2_name
        {
            get
            {
                return _player2_name.Value;
            }
            set
            {
                _player2_name.Value = value;
            }
        }

        public override string player2_heroIcon
        {
            get
            {
                return _player2_heroIcon.Value;
            }
            set
            {
                _player2_heroIcon.Value = value;
            }
        }

        public override string player2_classIcon
        {
            get
            {
                return _player2_classIcon.Value;
            }
            set
            {
                _player2_classIcon.Value = value;
            }
        }

        public override int player2_level
        {
            get
            {
                // player2_level uses index 18, mirroring 11.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime player2_activeAt
        {
            get
            {
                // player2_activeAt uses index 19, mirroring 12.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string[] umessages
        {
            get
            {
                // The string arrays at 20 and 21 are served through CacheSegments like the
                // strings.
                return _umessages.Value;
            }
            set
            {
                _umessages.Value = value;
            }
        }

        public override string[] rmessages
        {
            get
            {
                return _rmessages.Value;
            }
            set
            {
                _rmessages.Value = value;
            }
        }

        /// <summary>
        /// Only the tracker is checked here; Serialize also rebuilds when __extraFixedBytes is
        /// non-null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the ArraySegment given to the constructor by Deserialize.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Same two paths as CfgChatPresetObjectSegment.Serialize, with a 96-byte header and
        /// indices 0 to 21.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;

                // Member data starts after the 96-byte header; at offset 0 the first member's data
                // begins at 96.
                offset += fixedLength;
                // Calls run in index order 0 to 21, alternating between SerializeCacheSegment for
                // variable-length members and SerializeFixedLength for fixed ones, each adding its
                // byte count to offset.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed members are taken from the original bytes, the side buffer and the stored
                // last index, since the class keeps no value field for them.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _conversationId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _player1_id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _player1_name);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _player1_heroIcon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 10, ref _player1_classIcon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 13, ref _player2_id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 15, ref _player2_name);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 16, ref _player2_heroIcon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 17, ref _player2_classIcon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The two string arrays are written last, at 20 and 21.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 20, ref _umessages);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 21, ref _rmessages);
                // WriteSize completes the header at startOffset for last index 21, and its result
                // is returned as the bytes written.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 21);
            }
            else
            {
                // Nothing changed and there is no side buffer, so the original bytes, header
                // included, are copied unchanged to targetBytes at offset.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

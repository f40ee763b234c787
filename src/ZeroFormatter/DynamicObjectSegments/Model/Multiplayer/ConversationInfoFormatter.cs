/*
 * Serializes ConversationInfo values and exposes deserialized ones lazily. The formatter writes a
 * -1 marker for null, lets a value that is already a segment write itself, or writes a header plus
 * the thirteen members at indices 0 to 12. Deserialize wraps the bytes in a
 * ConversationInfoObjectSegment. That class subclasses ConversationInfo and reads members from the
 * original buffer: strings through cache segments, fixed-size values through ObjectSegmentHelper
 * on each access. Its Serialize copies the original bytes when its tracker is clean and no extra
 * fixed bytes exist, and rebuilds the layout otherwise.
 */
using ZeroFormatter;


namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    // can't use in AOT.
    public class ConversationInfoFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.ConversationInfo>
         where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
                
        public ConversationInfoFormatter()
        {
                    }

        /// <summary>
        /// Null signals a variable length, since the strings decide how many bytes an object takes.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.ConversationInfo value)
        {
            // Lets an object produced by Deserialize serialize itself, which can mean a plain copy
            // of its original bytes. Null values fail the cast and are handled next.
            var segment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null) 
            {
                // Writes only the size marker. Deserialize maps this -1 back to null.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 60 is fifteen 4-byte slots: the size int, the last-index int and one slot per index
            // 0 to 12. Member data starts at offset + 60, and the segment's Serialize uses the
            // same 60.
            var lastOffset = offset + 60; // (position)headerLength = 15 * 4;
            // Members are written in index order. Each call returns its byte count, which moves
            // lastOffset to where the next member starts. Each index must match the one
            // ConversationInfoObjectSegment uses for that member.
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 0, value.id);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 1, value.type);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 2, value.updatedAt);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, lastOffset, 3, value.deleted);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 4, value.createdAt);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, lastOffset, 5, value.messageLenght);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 6, value.lastMessage);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 7, value.playerId);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 8, value.playerName);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 9, value.playerIcon);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 10, value.playerClassIcon);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, lastOffset, 11, value.playerLevel);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 12, value.playerActiveAt);

            // 12 is the highest index written. The value WriteSize returns is passed back as the
            // number of bytes this object took.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, lastOffset, 12);
        }

        public override global::Model.Multiplayer.ConversationInfo Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int at offset is the object's total byte size. It also bounds the
            // ArraySegment handed to the segment.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1) 
            {
                byteSize = 4;
                return null;
            }

            // Wraps the range of the existing array instead of decoding members; values are read
            // when their properties are accessed.
            return new ConversationInfoObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    // Layout:[Id][Byte Size(int)][(position)object buffer][last-index(int)][fixed-property...][offset....] 3.Sparse
    // ObjectSegments:[CacheSegment(String id)][CacheSegment(String type)][FixedSegment(DateTime updatedAt)][FixedSegment(Boolean deleted)][FixedSegment(DateTime createdAt)][FixedSegment(Int32 messageLenght)][CacheSegment(String lastMessage)][CacheSegment(String playerId)][CacheSegment(String playerName)][CacheSegment(String playerIcon)][CacheSegment(String playerClassIcon)][FixedSegment(Int32 playerLevel)][FixedSegment(DateTime playerActiveAt)]
    public class ConversationInfoObjectSegment<TTypeResolver> : global::Model.Multiplayer.ConversationInfo, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte size of each member by index: 0 for the string members held in cache segments, and
        /// 12, 1 or 4 for the DateTime, Boolean and Int32 members. Positions must line up with the
        /// indices in the ObjectSegments comment.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{ 0, 0, 12, 1, 12, 4, 0, 0, 0, 0, 0, 4, 12 };
        /// <summary>
        /// The serialized range this object was built from. Fixed-size getters and setters pass it
        /// to ObjectSegmentHelper, and Serialize copies it whole when no rebuild is needed.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker made in the constructor and shared with every cache segment. Its IsDirty
        /// decides whether Serialize rebuilds or copies.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last member index stored in the data itself, passed to every helper call alongside the
        /// member index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes. A non-null value makes Serialize rebuild the layout
        /// even when the tracker is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;

                        /// <summary>
                        /// Only the string members have fields. Each cache segment is built once in
                        /// the constructor, while the fixed-size members are read from the buffer
                        /// on each access.
                        /// </summary>
                        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _lastMessage;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerId;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerName;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerIcon;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerClassIcon;
                        
        public ConversationInfoObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            // Held in a local because ReadInt32 takes the array by ref.
            var originalBytesArray = originalBytes.Array;
            __originalBytes = originalBytes;
            // Also reassigns the parameter, so every later use in this constructor refers to the
            // child tracker, not the caller's.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index sits at Offset + 4, right after the byte size int that Deserialize
            // read at Offset.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // Receives both the data's last index and this class's last index, 12, with the size
            // table.
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 12, __elementSizes);
            
                        // Each string segment starts from the stored member at its index. Indices
                        // 0, 1 and 6 to 10 must match the ObjectSegments comment and Serialize.
                        this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
                                    this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,1, __binaryLastIndex, __tracker));
                                    this._lastMessage = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,6, __binaryLastIndex, __tracker));
                                    this._playerId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,7, __binaryLastIndex, __tracker));
                                    this._playerName = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,8, __binaryLastIndex, __tracker));
                                    this._playerIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,9, __binaryLastIndex, __tracker));
                                    this._playerClassIcon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,10, __binaryLastIndex, __tracker));
                        
                    }

                /// <summary>
                /// String properties get and set through their cache segment, so decoding and
                /// change tracking happen in the segment, not here.
                /// </summary>
                public override global::System.String id
        {
            get
            {
                return this._id.Value;
            }
            set
            {
                this._id.Value = value;
            }
        }

                                public override global::System.String type
        {
            get
            {
                return this._type.Value;
            }
            set
            {
                this._type.Value = value;
            }
        }

                                /// <summary>
                                /// Fixed-size properties have no cache. Every get reads index 2
                                /// through ObjectSegmentHelper and every set writes through it with
                                /// the tracker, so this index must match Serialize and
                                /// __elementSizes.
                                /// </summary>
                                public override global::System.DateTime updatedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                                public override global::System.Boolean deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                                public override global::System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                                public override global::System.String lastMessage
        {
            get
            {
                return this._lastMessage.Value;
            }
            set
            {
                this._lastMessage.Value = value;
            }
        }

                                public override global::System.String playerId
        {
            get
            {
                return this._playerId.Value;
            }
            set
            {
                this._playerId.Value = value;
            }
        }

                                public override global::System.String playerName
        {
            get
            {
                return this._playerName.Value;
            }
            set
            {
                this._playerName.Value = value;
            }
        }

                                public override global::System.String playerIcon
        {
            get
            {
                return this._playerIcon.Value;
            }
            set
            {
                this._playerIcon.Value = value;
            }
        }

                                public override global::System.String playerClassIcon
        {
            get
            {
                return this._playerClassIcon.Value;
            }
            set
            {
                this._playerClassIcon.Value = value;
            }
        }

                                public override global::System.Int32 playerLevel
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                                /// <summary>
                                /// Index 12 is the highest, the same value passed as last index to
                                /// CreateExtraFixedBytes, Serialize and WriteSize.
                                /// </summary>
                                public override global::System.DateTime playerActiveAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                                /// <summary>
                                /// Declared last but stored at index 5. Only the index decides
                                /// where it sits in the data, not the declaration order.
                                /// </summary>
                                public override global::System.Int32 messageLenght
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

                /// <summary>
                /// True while the tracker holds no change. Unlike Serialize, it does not look at
                /// __extraFixedBytes.
                /// </summary>
                public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the wrapped range itself, not a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when changes are tracked or extra fixed bytes exist. Otherwise the stored
            // bytes still describe this object and are copied as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Member data starts after the same 60-byte header the formatter reserves, so
                // rebuilt and freshly written objects share one layout.
                var lastSufffixOriginalOffset = offset + 60; // (position + 24) + binaryLength + (info + key + offsets);

                                // Members go out in index order 0 to 12. Cache segments are passed
                                // by ref, so the helper can replace the field, and fixed-size
                                // members come from __originalBytes and __extraFixedBytes via
                                // SerializeFixedLength.
                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 0, ref this._id);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 1, ref this._type);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 6, ref this._lastMessage);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 7, ref this._playerId);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 8, ref this._playerName);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 9, ref this._playerIcon);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 10, ref this._playerClassIcon);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                // 12 is the last index written. The returned count covers header and member data.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, lastSufffixOriginalOffset, 12);
            }

            // Copies the original range unchanged into targetBytes at offset.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
        }
    }
}

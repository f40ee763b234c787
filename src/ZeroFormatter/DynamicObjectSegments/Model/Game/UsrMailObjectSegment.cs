/*
 * Presents a serialized UsrMail as a live object over its original byte slice. Fields are decoded
 * when accessed, and the record is rebuilt only when needed. The constructor reads the stored last
 * field index and wraps each string and the dictionary in a cache segment. The nested sender info
 * is deserialized up front. Fixed-size fields (the dates, the flag and the two enums) are read and
 * written through the buffer, with widths taken from the size table. Serialize either copies the
 * original bytes verbatim or rebuilds every field in index order, depending on the shared dirty
 * tracker.
 */
using Model.Game;
using Model.Multiplayer;
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    // use source code generator(ZeroFormatter.CodeGenerator) to generate object segment from target.
    public class UsrMailObjectSegment<TTypeResolver> : global::Model.Game.UsrMail, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Slice of the caller's array holding this record: bytes 0–3 hold its total size, bytes
        /// 4–7 its last field index, then one offset per field. The fixed-size accessors work
        /// against this slice directly, and a direct copy returns it as is.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker passed in, shared by every cache segment below. Once anything marks
        /// it dirty, CanDirectCopy turns false and Serialize rebuilds the record.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes. It can be lower than this type's 18
        /// when the data holds fewer fields, and fields past it have no slot in the buffer.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Byte width of each field by index, 0 for variable-length ones: 12 for the five DateTime
        /// fields (2, 4, 11, 12, 16), 1 for deleted (3) and 4 for mailType and mailStatus (9, 10).
        /// Its 19 entries must stay aligned with the indices used in the constructor, the
        /// properties and Serialize.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0,0,12,1,12,0,0,0,0,4,4,12,12,0,0,0,12,0,0 };
        /// <summary>
        /// Side storage for fixed-size fields whose index lies beyond __binaryLastIndex. Serialize
        /// treats a non-null buffer as a reason to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Each variable-length field is held in a cache segment that keeps its source bytes and
        /// decodes them on first read of Value.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _senderGameAccountId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _recipientGameAccountId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _subject;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _body;
        /// <summary>
        /// Held as a plain object rather than a cache segment, so it is decoded once in the
        /// constructor and its setter must mark the tracker itself.
        /// </summary>
        global::Model.Multiplayer.UsrInfo _senderInfo;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _stringParam;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _integerParam;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgRewardBundleId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string,int>> _thingStack;

        public UsrMailObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // BinaryUtil reads from the whole underlying array, so positions below add
            // originalBytes.Offset.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The parameter is reassigned to the child so every segment created below shares this
            // object's tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index follows the 4-byte size, hence Offset + 4.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 18 is this type's own last index. Comparing it with the stored index decides whether
            // any fixed field falls outside the stored buffer.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 18, __elementSizes);
            // Only variable-length indices get a cache segment (0, 1, 5–8, 14, 15, 17, 18). The
            // fixed ones (2–4, 9–12, 16) are not pre-read and are fetched on each property access.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _senderGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            _recipientGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _subject = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _body = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            // Index 13 is decoded here, during construction, rather than on first access like the
            // strings.
            _senderInfo = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(originalBytes, 13, __binaryLastIndex, __tracker);
            _stringParam = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            _integerParam = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            _cfgRewardBundleId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            _thingStack = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string,int>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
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

        public override System.DateTime updatedAt
        {
            get
            {
                // Each read decodes the 12 bytes of index 2 again instead of caching them, taking
                // them from the buffer or, for an index past __binaryLastIndex, from
                // __extraFixedBytes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Writes into the same storage the getter reads from, so a later read returns the
                // new value without any cache.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                // Index 3 uses the 1-byte width from __elementSizes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string senderGameAccountId
        {
            get
            {
                return _senderGameAccountId.Value;
            }
            set
            {
                _senderGameAccountId.Value = value;
            }
        }

        public override string recipientGameAccountId
        {
            get
            {
                return _recipientGameAccountId.Value;
            }
            set
            {
                _recipientGameAccountId.Value = value;
            }
        }

        public override string subject
        {
            get
            {
                return _subject.Value;
            }
            set
            {
                _subject.Value = value;
            }
        }

        public override string body
        {
            get
            {
                return _body.Value;
            }
            set
            {
                _body.Value = value;
            }
        }

        public override global::Model.MailType mailType
        {
            get
            {
                // mailType and mailStatus occupy 4 bytes each (indices 9 and 10) and are decoded
                // by the resolver's formatter for the enum type.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.MailType>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.MailType>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.MailStatus mailStatus
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.MailStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.MailStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.DateTime sendTime
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.DateTime expiredTime
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.Multiplayer.UsrInfo senderInfo
        {
            get
            {
                return _senderInfo;
            }
            set
            {
                // A change to a plain field is invisible to the tracker, so the setter flags it.
                // Without this, Serialize would copy the old bytes and drop the new sender info.
                __tracker.Dirty();
                _senderInfo = value;
            }
        }

        public override string stringParam
        {
            get
            {
                return _stringParam.Value;
            }
            set
            {
                _stringParam.Value = value;
            }
        }

        public override string integerParam
        {
            get
            {
                return _integerParam.Value;
            }
            set
            {
                _integerParam.Value = value;
            }
        }

        public override System.DateTime timeParam
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string cfgRewardBundleId
        {
            get
            {
                return _cfgRewardBundleId.Value;
            }
            set
            {
                _cfgRewardBundleId.Value = value;
            }
        }

        public override System.Collections.Generic.Dictionary<string,int> thingStack
        {
            get
            {
                return _thingStack.Value;
            }
            set
            {
                _thingStack.Value = value;
            }
        }

        public bool CanDirectCopy()
        {
            // True only while nothing has marked the tracker dirty, meaning the original bytes
            // still describe this object exactly.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // The slice is returned as is, including its 4-byte size header.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed when a field changed or when __extraFixedBytes exists, since the
            // stored bytes then have no place for fields past __binaryLastIndex.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header before any data: 4 bytes of size, 4 of last index and 4 per
                // field for 19 fields, so 8 + 4 × 19 = 84.
                offset += 84;
                // Each helper records the field's start position in its header slot relative to
                // startOffset and returns the bytes it appended. offset therefore advances field
                // by field in index order 0 to 18.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed fields come from the original buffer or the extra buffer, which is why
                // these calls take __binaryLastIndex and both buffers.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _senderGameAccountId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _recipientGameAccountId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _subject);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _body);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.MailType>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.MailStatus>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // senderInfo is written from whatever object is currently assigned, not from the
                // original bytes.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(ref targetBytes, startOffset, offset, 13, _senderInfo);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref _stringParam);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 15, ref _integerParam);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 17, ref _cfgRewardBundleId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string,int>>(ref targetBytes, startOffset, offset, 18, ref _thingStack);
                // Fills in the total size and the last index 18 at startOffset and returns the
                // byte count written.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 18);
            }
            else
            {
                // Nothing changed and every field has a slot, so the original bytes, header
                // included, are copied without decoding any field.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

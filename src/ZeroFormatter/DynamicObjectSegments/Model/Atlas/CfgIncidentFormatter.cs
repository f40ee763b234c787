/*
 * Converts CfgIncident to and from ZeroFormatter's binary object layout, which is a fixed header
 * followed by eight members at indices 0 to 7. For a plain object, the formatter writes each
 * member in turn. Deserialize decodes nothing itself: it wraps the record's byte range in
 * CfgIncidentObjectSegment, a CfgIncident subclass that reads members from that buffer when they
 * are accessed. The segment owns a child DirtyTracker. On a later Serialize it copies its original
 * bytes unchanged when the tracker is clean and no extra fixed bytes exist, and otherwise
 * re-encodes every member. Member indices, types and the size table must stay the same in both
 * classes.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgIncidentFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.CfgIncident>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgIncidentFormatter()
        {
        }

        /// <summary>
        /// Null marks the encoded size as variable: the string members make each record's length
        /// depend on its contents, so callers must use the byte counts returned by Serialize and
        /// Deserialize.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset. bytes is passed by ref, so the
        /// callee may replace the array, and callers must keep using the array they get back.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgIncident value)
        {
            // A value produced by Deserialize is already a segment, so delegating to it lets
            // unchanged data be copied rather than re-encoded. A null value fails this cast and
            // falls through to the null check.
            var __segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (__segment != null) return __segment.Serialize(ref bytes, offset);
            // Null is written as a length of -1 in 4 bytes, which is the marker Deserialize tests
            // for.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Reserves the header: 4 bytes for the total size, 4 for the last index, and one
            // 4-byte slot for each of the eight indices, so 4 + 4 + 8 * 4 = 40. With offset 100,
            // member data starts at 140.
            offset += 40;
            // Each call writes one member at the current offset, records its position under its
            // index relative to startOffset, and returns its length, which advances offset. The
            // order 0 to 7 must match __elementSizes and the segment's Serialize.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.desc);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.rewardBundleId);
            // Fills the header's size and last index (7) and returns this record's total byte
            // count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }

        /// <summary>
        /// The returned object keeps a reference to this same array and reads members from it
        /// later, so changing the array afterwards changes what those reads see.
        /// </summary>
        public override global::Model.Atlas.CfgIncident Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the null marker written by Serialize, and the 4 bytes reported consumed are
            // the marker itself.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The length read from the header bounds the segment, so the object sees only its own
            // record.
            return new CfgIncidentObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// A CfgIncident whose properties are backed by a serialized record instead of fields. String
    /// members sit in CacheSegment instances, and fixed-width members go through
    /// ObjectSegmentHelper on every get and set.
    /// </summary>
    public class CfgIncidentObjectSegment<TTypeResolver> : global::Model.Atlas.CfgIncident, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Fixed byte width for each member index, with 0 for strings: DateTime 12, bool 1, int 4.
        /// Positions must match the property indices below.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 0 };
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index stored in the record's header. The constructor compares it with 7 when
        /// building __extraFixedBytes, and every member lookup receives it.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index, the count 7 and the size table, and passed to each
        /// fixed-width accessor. When it is not null, Serialize re-encodes even if nothing is
        /// dirty.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Caches for the string members at indices 0, 1, 4, 6 and 7. Each one starts from that
        /// index's slice of the original record.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _desc;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _rewardBundleId;

        public CfgIncidentObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Changes are tracked in a child of the caller's tracker. Its IsDirty decides whether
            // the record is copied or re-encoded.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The 4 bytes after the total size hold the last index that WriteSize stored.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);

            // GetSegment locates index 0's bytes inside the original record using the stored last
            // index. Turning them into a string is left to the cache.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));

            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));

            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));

            _desc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));

            _rewardBundleId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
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
                // Fixed-width values are not cached. Each get reads index 2 through the helper,
                // which receives both the original bytes and __extraFixedBytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The write goes through the same helper with the tracker, so afterwards Serialize
                // re-encodes rather than copying.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string desc
        {
            get
            {
                return _desc.Value;
            }

            set
            {
                _desc.Value = value;
            }
        }

        public override string rewardBundleId
        {
            get
            {
                return _rewardBundleId.Value;
            }

            set
            {
                _rewardBundleId.Value = value;
            }
        }

        /// <summary>
        /// Only the tracker is consulted here. Serialize also re-encodes when __extraFixedBytes is
        /// set, so this can return true while Serialize still rebuilds the record.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the same ArraySegment the object was built on, not a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this record into targetBytes at offset and returns the byte count, either by
        /// re-encoding every member or by copying the original bytes.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Re-encoding is required when any member changed or extra fixed bytes exist.
            // Otherwise the original bytes are still a complete, valid record.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 40;
            // String members are written from their caches and fixed-width members through
            // SerializeFixedLength, which draws on the original buffer and the extra bytes.
            // Indices and order match the formatter's Serialize.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _desc);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _rewardBundleId);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
            }
            else
            {
                // Nothing changed, so the original record bytes are copied into targetBytes at
                // offset unchanged.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

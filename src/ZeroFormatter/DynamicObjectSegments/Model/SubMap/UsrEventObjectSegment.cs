/*
 * Wraps one stored event record so its fields are read from and written to the original byte
 * buffer on demand instead of being decoded up front. The constructor reads the record's last
 * stored index from the header. It also sets up string caches for indices 0, 1, 7 and 8, while the
 * fixed-width properties at indices 2 through 6 go straight to the buffer through
 * ObjectSegmentHelper. All properties share one child DirtyTracker, and Serialize checks it to
 * choose between copying the original bytes unchanged and rebuilding the record field by field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class UsrEventObjectSegment<TTypeResolver> : global::Model.SubMap.UsrEvent, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The slice of the caller's array that holds this record; fixed-width getters and setters
        /// index into it, and GetBufferReference hands it out as is.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest property index the stored bytes contain, taken from the header; every helper
        /// call receives it alongside the index being accessed.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the last stored index, the highest index 8 and __elementSizes; whenever it is
        /// non-null, Serialize rebuilds the record instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// String fields live in cache segments and are written back through SerializeCacheSegment;
        /// fixed-width fields have no cache and are read from the bytes each time.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _serverId;
        CacheSegment<TTypeResolver, string> _planetId;

        public UsrEventObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Replaces the parameter with a child tracker, so the stored field and every cache
            // below record edits on this child rather than on the tracker passed in.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Reads the 32-bit integer four bytes past the record start, which holds the last
            // stored index; the first four bytes hold the size, as the formatter's Deserialize
            // reads at the start offset.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Must follow the read of __binaryLastIndex, because the extra bytes are derived from
            // how many indices the stored record already holds.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);

            // Each string cache gets the slice for its own index; indices 2 to 6 are skipped
            // because they are fixed-width and read on access.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _serverId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _planetId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
        }

        public override string id
        {
            get { return _id.Value;  }
            set { _id.Value = value; }
        }

        public override string type
        {
            get { return _type.Value;  }
            set { _type.Value = value; }
        }

        public override global::System.DateTime updatedAt
        {
            // Nothing is cached here: each get reads index 2 from the buffer, and the setter
            // writes through SetFixedProperty with the same index and the shared tracker.
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, (global::System.DateTime)value, __tracker); }
        }

        public override bool deleted
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, (bool)value, __tracker); }
        }

        public override global::System.DateTime createdAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, (global::System.DateTime)value, __tracker); }
        }

        public override global::Model.SubMapEvent eventType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, (global::Model.SubMapEvent)value, __tracker); }
        }

        public override global::System.DateTime executeAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, (global::System.DateTime)value, __tracker); }
        }

        public override string serverId
        {
            get { return _serverId.Value;  }
            set { _serverId.Value = value; }
        }

        public override string planetId
        {
            get { return _planetId.Value;  }
            set { _planetId.Value = value; }
        }

        public bool CanDirectCopy()
        {
            // A direct copy is allowed only while nothing has been written through this segment's
            // tracker.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when any field changed or when extra fixed bytes exist; otherwise the
            // original record is copied unchanged below.
            if(__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves a header for indices 0 through 8 before any field; each following call
                // writes one field at offset, records its position relative to startOffset under
                // its index, and returns the bytes it used.
                offset += ObjectSegmentHelper.GetRequiredSizeOfHeader(8);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SubMapEvent>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._planetId);
                // WriteSize records the total size measured from startOffset, and its result is
                // the byte count returned to the caller.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
            }
            return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
        }

        /// <summary>
        /// Byte widths per property index: 12 for each DateTime at 2, 4 and 6, 1 for the bool at 3,
        /// 4 for the eventType at 5, and 0 for the variable-length strings at 0, 1, 7 and 8. Being
        /// static, it is filled before the constructor passes it to CreateExtraFixedBytes.
        /// </summary>
        static readonly global::System.Int32[] __elementSizes = new global::System.Int32[] {
            0, 
            0, 
            12, 
            1,
            12, 
            4, 
            12, 
            0, 
            0
        };

    }
}

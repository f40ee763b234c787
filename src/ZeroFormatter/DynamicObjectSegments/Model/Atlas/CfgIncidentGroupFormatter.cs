/*
 * Handles CfgIncidentGroup in ZeroFormatter's object layout, with eleven members at indices 0 to
 * 10, including two floats and two string arrays. Serializing a plain object writes the header and
 * then each member. Deserializing only wraps the record's bytes in CfgIncidentGroupObjectSegment,
 * which subclasses CfgIncidentGroup and reads members from that buffer on access. Writes through
 * its properties mark its child tracker dirty, and that state decides whether a later Serialize
 * re-encodes or copies the original bytes. The formatter's index order, the segment's size table
 * and the segment's own Serialize must agree, or stored records stop matching their members.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgIncidentGroupFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.CfgIncidentGroup>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgIncidentGroupFormatter()
        {
        }

        /// <summary>
        /// Null means there is no fixed encoded size: strings and arrays make every record's length
        /// depend on its contents.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the bytes written at offset. bytes is by ref, so callers must keep using
        /// whatever array comes back.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgIncidentGroup value)
        {
            // An object that came from Deserialize is serialized by itself, which lets an
            // unmodified record be copied as it stands. null does not match this cast and reaches
            // the next check.
            var __segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (__segment != null) return __segment.Serialize(ref bytes, offset);
            // A 4-byte length of -1 stands for null and is what Deserialize tests for.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Header size: 4 bytes of total size, 4 bytes of last index, then eleven 4-byte slots
            // for indices 0 to 10, so 8 + 11 * 4 = 52. Starting at offset 0, member data begins at
            // 52.
            offset += 52;
            // Each helper call writes one member at offset, records its position under the given
            // index relative to startOffset, and returns its length to advance offset.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.planetId);
            // Floats at indices 7 and 9 are fixed-width, and __elementSizes reserves 4 bytes for
            // each.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 7, value.normalChance);
            // String arrays are variable-length and go through the formatter resolved for
            // string[], like the strings.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 8, value.normalIncidents);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 9, value.rewardChance);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 10, value.rewardIncidents);
            // Stores the total size and last index 10 in the header, then returns the record's
            // byte count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        /// <summary>
        /// Only the header length is read. The returned object reads members from this same array
        /// later, so it depends on the array's contents staying as they are.
        /// </summary>
        public override global::Model.Atlas.CfgIncidentGroup Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the null marker, and the 4 consumed bytes are the marker itself.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The segment covers exactly byteSize bytes starting at offset.
            return new CfgIncidentGroupObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// A CfgIncidentGroup backed by a serialized record. Strings and string arrays are held in
    /// CacheSegment instances, while DateTime, bool, int and float members are read and written
    /// through ObjectSegmentHelper on every access.
    /// </summary>
    public class CfgIncidentGroupObjectSegment<TTypeResolver> : global::Model.Atlas.CfgIncidentGroup, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Fixed width for each index, with 0 for variable-length members: index 2 DateTime 12, 3
        /// bool 1, 5 int 4, 7 and 9 float 4. Its eleven entries must line up with indices 0 to 10.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 4, 0, 4, 0 };
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index recorded in the stored header. It is given to every lookup and compared with
        /// 10 when the extra bytes are built.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Derived from the stored last index, 10 and the size table, and passed to each
        /// fixed-width accessor. When it is not null, Serialize always re-encodes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Caches for the variable-length members: strings at 0, 1, 4 and 6, and arrays at 8 and
        /// 10. Each is built over its slice of the original record.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _planetId;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _normalIncidents;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _rewardIncidents;

        public CfgIncidentGroupObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Gets a child of the supplied tracker. Property writes are judged against that child,
            // not the parent, when deciding whether to copy.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The total size occupies the first 4 bytes, and the last index is the int that
            // follows it.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);

            // GetSegment finds index 0's bytes using the stored last index. Decoding them into a
            // value is left to the cache.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));

            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));

            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));

            _planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));

            // Array members use CacheSegment of string[], built from index 8's slice in the same
            // way as the strings.
            _normalIncidents = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));

            _rewardIncidents = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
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

        public override string planetId
        {
            get
            {
                return _planetId.Value;
            }

            set
            {
                _planetId.Value = value;
            }
        }

        public override float normalChance
        {
            get
            {
                // Each read decodes the float at index 7 through the helper with the original
                // bytes and __extraFixedBytes. Nothing is cached.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // Writing goes through the helper with the tracker, so a later Serialize
                // re-encodes the record.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string[] normalIncidents
        {
            get
            {
                // Returns the array held by the cache for index 8.
                return _normalIncidents.Value;
            }

            set
            {
                _normalIncidents.Value = value;
            }
        }

        public override float rewardChance
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string[] rewardIncidents
        {
            get
            {
                return _rewardIncidents.Value;
            }

            set
            {
                _rewardIncidents.Value = value;
            }
        }

        /// <summary>
        /// Depends only on the tracker, even though Serialize also re-encodes when
        /// __extraFixedBytes is present.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the ArraySegment the object was constructed over, not a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes the record at offset in targetBytes and returns its byte count.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Any write through a property, or extra fixed bytes, requires rebuilding the record.
            // Otherwise the original bytes are reused.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 52-byte header as the formatter uses: size, last index and eleven slots.
                offset += 52;
            // Cached members are written from their caches, and fixed-width members are written by
            // SerializeFixedLength from the original buffer and extra bytes. The index sequence 0
            // to 10 matches the formatter.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _planetId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 8, ref _normalIncidents);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 10, ref _rewardIncidents);
                // Completes the header with the size and last index 10.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 10);
            }
            else
            {
                // Unchanged record, so its original bytes are copied into targetBytes at offset as
                // they are.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

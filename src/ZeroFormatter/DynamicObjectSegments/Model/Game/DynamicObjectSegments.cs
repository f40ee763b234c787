/*
 * Turns three game configuration models into ZeroFormatter's object layout and back: CfgHint,
 * CfgHintLine and CfgReputation. Each formatter's Serialize writes a header of int slots and then
 * each field in index order. Its Deserialize reads only the leading size and wraps the bytes in an
 * object segment. That segment is a subclass of the model. It reads fixed-size fields straight
 * from the buffer and keeps variable-length ones in cache segments. All of these share one child
 * DirtyTracker. When the segment is serialized again, it copies its original bytes unchanged if
 * nothing is dirty and no extra fixed bytes exist. Otherwise it rebuilds the layout field by
 * field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Formatter for CfgHint, resolving the formatter of each field's type through TTypeResolver.
    /// It writes nine fields at indices 0 through 8.
    /// </summary>
    public class CfgHintFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgHint>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgHintFormatter()
        {
        }

        /// <summary>
        /// A null length tells the caller this type has no fixed byte size, because strings, the
        /// dictionary and the array vary in length.
        /// </summary>
        public override global::System.Nullable<System.Int32> GetLength()
        {
            return default(global::System.Nullable<System.Int32>);
        }

        /// <summary>
        /// Returns the number of bytes written at offset. The array is passed by ref so that a
        /// helper may replace it with a larger one, so callers must keep using the array they get
        /// back.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgHint value)
        {
            // A value that came from Deserialize is already an object segment, so it serializes
            // itself and can copy its untouched original bytes instead of re-encoding each field.
            var zfsegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zfsegment != null)
            {
                return zfsegment.Serialize(ref bytes, offset);
            }

            // Null is encoded as a lone size of -1 in four bytes, which Deserialize checks for
            // before anything else.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Reserves the header: 4 bytes for the total size, 4 for the last index, and 4 for
            // each of indices 0 through 8, so 8 + 9 × 4 = 44 bytes. Field data starts after it.
            offset += 44;

            // Each helper call writes one field at offset and records it under its index, relative
            // to startOffset. It returns the bytes it wrote, so offset moves past that field
            // before the next one.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            // updatedAt at index 2 takes a fixed 12 bytes, which matches the 12 in the segment's
            // __elementSizes table.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(ref bytes, startOffset, offset, 6, value.question);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String[]>(ref bytes, startOffset, offset, 7, value.answerLines);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 8, value.numbered);
            // Fills in the header's size and last index (8) and returns the total length, measured
            // from startOffset to the final offset.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
        }

        /// <summary>
        /// Decodes nothing eagerly. byteSize reports how many bytes this object covers, so the
        /// caller can step past it.
        /// </summary>
        public override global::Model.Game.CfgHint Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // The -1 written for null covers just the four size bytes.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment views the caller's array rather than a copy of it. Changes to that array
            // after this call are visible through the returned object.
            return new CfgHintObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Lazy CfgHint backed by serialized bytes. Overridden properties read from and write to the
    /// buffer, so the model's own fields are not used on this path.
    /// </summary>
    public class CfgHintObjectSegment<TTypeResolver> : global::Model.Game.CfgHint, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The exact slice this object was read from. Direct copies and GetBufferReference return
        /// it as-is.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last field index stored in the bytes. It can be lower than the index 8 this code knows,
        /// and the helpers use it to tell which fields the buffer holds.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Comes from CreateExtraFixedBytes. Any non-null value forces Serialize to rebuild instead
        /// of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Variable-length fields go through cache segments, which keep the decoded value and its
        /// tracked state between accesses. Fixed-size fields have no cache and are read from the
        /// buffer on every access.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>> _question;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String[]> _answerLines;

        /// <summary>
        /// Byte size of each index's fixed-length value: 12 for the DateTime, 1 for each bool and 4
        /// for the int. A zero marks variable-length fields, which are stored elsewhere.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 0, 1 };

        /// <summary>
        /// Reads only the header. Field bodies are decoded later, when their properties are
        /// accessed.
        /// </summary>
        public CfgHintObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // A child tracker is created so that changes can be tracked for this object. The same
            // tracker is handed to every cache segment and fixed-field helper below, so IsDirty
            // reflects edits made through any property.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The last index sits right after the four-byte size, at Offset + 4, inside the
            // backing array.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Compares the stored last index with this schema's last index, 8, using
            // __elementSizes to size fixed fields the buffer lacks.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);
            // GetSegment locates the bytes for index 0 using the stored last index. Indices 1, 4,
            // 6 and 7 follow the same pattern for the other variable-length fields.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._question = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._answerLines = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Getter and setter go through the cache segment, which receives the shared tracker. Reads
        /// and writes never touch __originalBytes directly.
        /// </summary>
        public override System.String id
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

        public override System.String type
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

        /// <summary>
        /// Fixed-length field at index 2. It is decoded from the original bytes, or from
        /// __extraFixedBytes if the helper finds it there, on each get.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The setter writes through the helper with the tracker. Serialize's IsDirty check
                // then governs whether the original slice can still be copied.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Boolean deleted
        {
            get
            {
                // Index 3, one byte, per __elementSizes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String dataId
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

        public override System.Int32 ver
        {
            get
            {
                // Index 5, four bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The dictionary is returned from the cache segment, so a caller holding it works with the
        /// same instance that Serialize sees through _question.
        /// </summary>
        public override System.Collections.Generic.Dictionary<System.String, System.String> question
        {
            get
            {
                return _question.Value;
            }

            set
            {
                _question.Value = value;
            }
        }

        public override System.String[] answerLines
        {
            get
            {
                return _answerLines.Value;
            }

            set
            {
                _answerLines.Value = value;
            }
        }

        /// <summary>
        /// Index 8 is the last one this schema knows, and it is what Serialize passes to WriteSize.
        /// </summary>
        public override System.Boolean numbered
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Reports true when the tracker is not dirty. It consults only the tracker, not
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the shared view of the deserialization buffer, not a copy of it.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Has the same result contract as the formatter's Serialize: the bytes written at offset,
        /// with the array passed by ref.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The bytes are rebuilt when extra fixed bytes exist or any property was changed.
            // Otherwise the stored bytes are still valid in full and can be copied.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 44;

                // Cache segments serialize their own current value, whether it was decoded from
                // the original bytes or assigned later. The segment is passed by ref so the helper
                // can update it.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-length fields are copied from the original bytes or __extraFixedBytes into
                // the new layout under the same index.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(ref targetBytes, startOffset, offset, 6, ref this._question);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String[]>(ref targetBytes, startOffset, offset, 7, ref this._answerLines);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
            }
            else
            {
                // The unchanged path copies the whole original slice, header included, to offset
                // and returns its length.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Formatter for CfgHintLine. It writes indices 0 through 5 and 7.
    /// </summary>
    public class CfgHintLineFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgHintLine>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgHintLineFormatter()
        {
        }

        /// <summary>
        /// No fixed size, because of the string and dictionary fields.
        /// </summary>
        public override global::System.Nullable<System.Int32> GetLength()
        {
            return default(global::System.Nullable<System.Int32>);
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgHintLine value)
        {
            // Object segments serialize themselves, as in CfgHintFormatter.
            var zfsegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zfsegment != null)
            {
                return zfsegment.Serialize(ref bytes, offset);
            }

            // Null becomes a size of -1 in four bytes.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 4 for size + 4 for last index + 8 slots for indices 0 through 7 = 40 bytes.
            offset += 40;

            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
            // answer is written at index 7, and index 6 gets no write call. The header still
            // reserves a slot for index 6, as the 40-byte total shows.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(ref bytes, startOffset, offset, 7, value.answer);
            // Records 7 as the last index.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }

        public override global::Model.Game.CfgHintLine Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reads the size prefix. A value of -1 means null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // Wraps the caller's array without copying, just like the CfgHint path.
            return new CfgHintLineObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Lazy CfgHintLine over serialized bytes. Its structure matches CfgHintObjectSegment, with 7
    /// as the last index.
    /// </summary>
    public class CfgHintLineObjectSegment<TTypeResolver> : global::Model.Game.CfgHintLine, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Original slice, reused by direct copies and GetBufferReference.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _dataId;
        /// <summary>
        /// Only variable-length fields get cache segments: indices 0, 1, 4 and 7.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>> _answer;

        /// <summary>
        /// Eight entries, one per index 0 through 7. Index 6 is zero, like the variable-length
        /// indices, so no fixed bytes are counted for it.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 0 };

        public CfgHintLineObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Child tracker shared by all caches and fixed-field helpers of this object.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

            // Last index stored at Offset + 4, after the size.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // The schema's last index passed here is 7, matching the Serialize path.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            // answer is looked up at index 7, the same index the formatter writes it to.
            this._answer = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
        }

        public override System.String id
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

        public override System.String type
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
                // DateTime at index 2, 12 bytes, decoded on each get.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Boolean deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String dataId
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

        public override System.Int32 ver
        {
            get
            {
                // Int at index 5, read from the buffer or the extra fixed bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Dictionary served from its cache segment. Assigning to it goes through the shared
        /// tracker.
        /// </summary>
        public override System.Collections.Generic.Dictionary<System.String, System.String> answer
        {
            get
            {
                return _answer.Value;
            }

            set
            {
                _answer.Value = value;
            }
        }

        /// <summary>
        /// True when the tracker is not dirty. It ignores __extraFixedBytes, which Serialize does
        /// check.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public System.ArraySegment<byte> GetBufferReference()
        {
            // Shared view, not a copy.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when extra fixed bytes exist or any field changed, otherwise copies the
            // stored bytes.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 40-byte header as CfgHintLineFormatter.
                offset += 40;

                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Only index 7 is written after index 5, so the rebuilt layout keeps the
                // formatter's gap at index 6.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.String>>(ref targetBytes, startOffset, offset, 7, ref this._answer);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
            }
            else
            {
                // Copies the full original slice and returns its length.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Formatter for CfgReputation, with fourteen fields at indices 0 through 13.
    /// </summary>
    public class CfgReputationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgReputation>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgReputationFormatter()
        {
        }

        /// <summary>
        /// Variable length, because of the strings and the list.
        /// </summary>
        public override global::System.Nullable<System.Int32> GetLength()
        {
            return default(global::System.Nullable<System.Int32>);
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgReputation value)
        {
            // Values already held as segments serialize themselves.
            var zfsegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zfsegment != null)
            {
                return zfsegment.Serialize(ref bytes, offset);
            }

            // Null is encoded as a four-byte -1 size.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 4 for size + 4 for last index + 14 slots for indices 0 through 13 = 64 bytes.
            offset += 64;

            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
            // Indices 6 through 9 are int fields, each sized by the Int32 formatter the resolver
            // supplies.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 6, value.ptPerTradingMin);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 7, value.ptPerPve);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 8, value.ptPerCapital);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 9, value.ptPvpMult);
            // The list at index 10 is the only collection here. It is serialized by the
            // List<Int32> formatter from the resolver.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.Int32>>(ref bytes, startOffset, offset, 10, value.levels);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 11, value.ptMax);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 12, value.pvpLvlAllowance);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 13, value.initialPt);
            // Closes the header with 13 as the last index and returns the total byte count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 13);
        }

        public override global::Model.Game.CfgReputation Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reads the size. -1 marks a null object that spans four bytes.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // Returns a lazy CfgReputation segment over the caller's array, sized by the byteSize
            // just read.
            return new CfgReputationObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

/*
 * Serializes UsrVal values and reads them back lazily, using the same object layout as
 * ConversationInfo. UsrValFormatter writes a -1 marker for null, lets an existing segment
 * serialize itself, or writes a 32-byte header and six members at indices 0 to 5. Deserialize
 * wraps the bytes in a UsrValObjectSegment. That class keeps the two strings and the vals
 * dictionary in cache segments, and reads the DateTime and Boolean members from the buffer on each
 * access. Its Serialize copies the original bytes, or rebuilds the layout when changes or extra
 * fixed bytes exist.
 */
using System.Collections.Generic;
using ZeroFormatter;


namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    // can't use in AOT.
    public class UsrValFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.UsrVal>
         where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
                
        public UsrValFormatter()
        {
                    }

        /// <summary>
        /// Null marks a variable length, as the strings and the dictionary decide the size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UsrVal value)
        {
            // Objects from Deserialize are segments and write themselves. A null value fails the
            // cast and reaches the marker below.
            var segment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null) 
            {
                // -1 in the size slot stands for null, and Deserialize returns null when it reads
                // it back.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 32 is eight 4-byte slots: the size int, the last-index int and one slot per index 0
            // to 5, so member data begins at offset + 32.
            var lastOffset = offset + 32; // (position)headerLength = 8 * 4;
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 0, value.id);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 1, value.type);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 2, value.updatedAt);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, lastOffset, 3, value.deleted);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 4, value.createdAt);
            // vals is the last member, index 5. It is written by whatever formatter TTypeResolver
            // gives for Dictionary<VarType, Double>.
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref bytes, startOffset, lastOffset, 5, value.vals);

            // 5 is the highest index written above and must change if a member is added.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, lastOffset, 5);
        }

        public override global::Model.Multiplayer.UsrVal Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int is the whole object's byte size, used as the length of the wrapped
            // range.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1) 
            {
                byteSize = 4;
                // byteSize was set to 4 just above, the size of the marker, so the caller moves
                // past it.
                return null;
            }

            return new UsrValObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    // Layout:[Id][Byte Size(int)][(position)object buffer][last-index(int)][fixed-property...][offset....] 3.Sparse
    // ObjectSegments:[CacheSegment(String id)][CacheSegment(String type)][FixedSegment(DateTime updatedAt)][FixedSegment(Boolean deleted)][FixedSegment(DateTime createdAt)][CacheSegment(Dictionary`2 vals)]
    public class UsrValObjectSegment<TTypeResolver> : global::Model.Multiplayer.UsrVal, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Sizes by index: 0 for id, type and vals, which live in cache segments, 12 for updatedAt
        /// and createdAt, and 1 for deleted.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{ 0, 0, 12, 1, 12, 0 };
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null only when CreateExtraFixedBytes returns a buffer; in that case Serialize always
        /// rebuilds.
        /// </summary>
        readonly byte[] __extraFixedBytes;

                        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
                                /// <summary>
                                /// vals has no fixed size, so it goes through a cache segment like
                                /// the strings.
                                /// </summary>
                                global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>> _vals;
                        
        public UsrValObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            __originalBytes = originalBytes;
            // The child tracker replaces the parameter, and all three cache segments share it.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Read at Offset + 4, after the size int that Deserialize read at Offset.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // 5 is this class's last index, matching the length of __elementSizes minus one.
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 5, __elementSizes);
            
                        this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
                                    this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,1, __binaryLastIndex, __tracker));
                                    // vals is read from index 5, the same index the formatter
                                    // wrote it to.
                                    this._vals = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes,5, __binaryLastIndex, __tracker));
                        
                    }

                /// <summary>
                /// Gets and sets through the cache segment built in the constructor.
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
                                /// Reads and writes index 2 through ObjectSegmentHelper on every
                                /// access, with the tracker passed on set.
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

                                /// <summary>
                                /// Returns the cache segment's value; assigning a new dictionary
                                /// goes through the segment's setter.
                                /// </summary>
                                public override global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double> vals
        {
            get
            {
                return this._vals.Value;
            }
            set
            {
                this._vals.Value = value;
            }
        }

                /// <summary>
                /// True while the tracker reports no change; __extraFixedBytes is not considered
                /// here.
                /// </summary>
                public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// The wrapped range itself is returned, not a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Tracked changes or extra fixed bytes force a rebuild; otherwise the original bytes
            // are copied.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Uses the same 32-byte header as UsrValFormatter, so both paths produce one
                // layout.
                var lastSufffixOriginalOffset = offset + 32; // (position + 24) + binaryLength + (info + key + offsets);

                                // Members are written in index order 0 to 5, each call moving
                                // lastSufffixOriginalOffset by the bytes it wrote.
                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 0, ref this._id);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 1, ref this._type);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                                                // The dictionary segment is passed by ref like the
                                                // string segments, so the helper can replace the
                                                // field.
                                                lastSufffixOriginalOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref targetBytes, startOffset, lastSufffixOriginalOffset, 5, ref this._vals);

                // 5 is the last index, and the result is the total bytes written from startOffset.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, lastSufffixOriginalOffset, 5);
            }

            // Unchanged data is copied whole from __originalBytes into targetBytes at offset.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
        }
    }
}

/*
 * Serializes UsrThing in an indexed binary layout with eleven properties at indices 0–10, and
 * reads it back as a lazily decoded view. UsrThingFormatter writes a plain object field by field
 * or lets a segment write itself. Its Deserialize returns a UsrThingObjectSegment over the byte
 * range. The segment serves its three strings from CacheSegment fields and its eight fixed-size
 * fields (DateTimes, Boolean, Int32s and two enums) straight from the bytes via
 * ObjectSegmentHelper. A child DirtyTracker decides whether Serialize can copy the source bytes or
 * must rebuild them. The formatter order, property indices, Serialize order and __elementSizes
 * must stay aligned.
 */
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::Model.Item;
    
    public class UsrThingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.UsrThing>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrThingFormatter()
        {
        }

        /// <summary>
        /// A null length marks the encoding as variable-sized.
        /// </summary>
        public override global::System.Nullable<int> GetLength() { return default(global::System.Nullable<int>); }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.UsrThing value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            // Deserialized instances write themselves, so an unmodified one can reuse its original
            // bytes.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                // Null becomes the 4-byte length -1, which Deserialize turns back into null.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 52 = 4 for the size + 4 for the last index + 4 for each of the 11 indices 0–10.
            offset += 52;
            // Each helper call writes at the running offset and returns the bytes used, keeping
            // offset at the next free byte.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 5, value.cfgThingId);
            // The enums at indices 6 and 9 are written through the formatter for their own types,
            // like every other field.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 7, value.stack);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 8, value.level);
            // status sits at index 9, between level and statusStartAt.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BuildingStatus>(ref bytes, startOffset, offset, 9, value.status);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 10, value.statusStartAt);
            
            // 10 is the highest index written and must match the count reserved in the header.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        public override global::Model.Item.UsrThing Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading int is the object's byte size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment gets exactly byteSize bytes and the caller's tracker, which it turns
            // into its own child tracker.
            return new UsrThingObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
    
    /// <summary>
    /// Acts as a UsrThing backed by a serialized byte range. Strings are decoded on demand through
    /// cache segments, and fixed-size fields are read from and written to the bytes or the extra
    /// buffer through ObjectSegmentHelper.
    /// </summary>
    public class UsrThingObjectSegment<TTypeResolver> : global::Model.Item.UsrThing, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest index stored in the source bytes, taken from the second header int.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Made by CreateExtraFixedBytes from the stored last index, this type's last index 10 and
        /// the size table. A non-null buffer forces Serialize to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Indices 0, 1 and 5 are the only strings and so the only fields with cache segments.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _cfgThingId;
        
        public UsrThingObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytes_array = originalBytes.Array;
            __originalBytes = originalBytes;
            // The child tracker is the one every cache segment, getter, setter and Serialize use.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Skipping 4 bytes passes over the size int, and the local array is needed because
            // ReadInt32 takes it by ref.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytes_array, originalBytes.Offset + 4);
            // __elementSizes is a static field, so it is already set when this runs despite being
            // declared last.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);
            // Each cache segment is built over the stored data for its index.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _cfgThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
        }
        
        public override global::System.String id
        {
            get
            {
                // id is served from its cache segment, index 0.
                return _id.Value;
            }
            set
            {
                // The assigned string stays in the cache segment until Serialize writes it.
                _id.Value = value;
            }
        }

        public override global::System.String type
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
                // updatedAt is index 2, a 12-byte slot in __elementSizes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Fixed-size setters pass the same arguments as their getters plus the new value.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Boolean deleted
        {
            get
            {
                // deleted is index 3, one byte.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime createdAt
        {
            get
            {
                // createdAt is index 4, another 12-byte DateTime slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String cfgThingId
        {
            get
            {
                // cfgThingId is the string at index 5, so its size entry is 0.
                return _cfgThingId.Value;
            }
            set
            {
                _cfgThingId.Value = value;
            }
        }

        public override global::Model.ThingType thingType
        {
            get
            {
                // thingType is index 6 and takes 4 bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int32 stack
        {
            get
            {
                // stack is index 7, a 4-byte Int32.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int32 level
        {
            get
            {
                // level is index 8, a 4-byte Int32.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.BuildingStatus status
        {
            get
            {
                // status is index 9 and takes 4 bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime statusStartAt
        {
            get
            {
                // statusStartAt is index 10, the last index and a 12-byte slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // This is the last of the fixed setters, and each one must keep its index in step
                // with Serialize.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        
        
        /// <summary>
        /// True when the tracker has recorded no change.
        /// </summary>
        public bool CanDirectCopy() { return !__tracker.IsDirty; }

        /// <summary>
        /// Returns the original byte range itself, not a copy.
        /// </summary>
        public ArraySegment<byte> GetBufferReference() { return __originalBytes; }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Only an unchanged segment with no extra fixed buffer copies its source bytes as one
            // block.
            if (__extraFixedBytes == null && !__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }

            var startOffset = offset;
            // The rebuild path reserves the same 52-byte header as the formatter.
            offset += 52;
            // Passing the cache segment by ref lets the helper work on this object's own field.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref _id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref _type);
            // Fixed fields are written from the original bytes and extra buffer, using the stored
            // last index and the tracker.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 5, ref _cfgThingId);
            // The enum fields go through the same fixed-length path as the Int32s.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BuildingStatus>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            
            // Recording 10 as the last index keeps the output readable by this same constructor.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 10);
        }


        /// <summary>
        /// One entry per index 0–10: 0 for the strings, 12 for each DateTime, 1 for Boolean and 4
        /// for the Int32s and enums. A new field needs an entry at its index.
        /// </summary>
        static readonly int[] __elementSizes = new []{0, 0, 12, 1, 12, 0, 4, 4, 4, 4, 12};
    }
}

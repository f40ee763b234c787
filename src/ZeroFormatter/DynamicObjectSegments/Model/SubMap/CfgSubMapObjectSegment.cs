/*
 * Exposes a CfgSubMap whose members are read lazily from a serialized byte range and written back
 * in the same 15-slot layout. The constructor reads the last stored slot index from offset 4. It
 * builds a CacheSegment over each variable-length slot (0, 1, 4 and 6 to 14) and leaves the
 * fixed-size slots 2, 3 and 5 to be read and written in place through ObjectSegmentHelper. Every
 * cache and fixed accessor shares one child DirtyTracker, and Serialize checks it: untouched data
 * is copied whole, and anything else is re-encoded slot by slot.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class CfgSubMapObjectSegment<TTypeResolver> : global::Model.SubMap.CfgSubMap, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Byte width of each slot by index, with 0 for variable-length slots: 12 for the DateTime
        /// at slot 2, 1 for the bool at slot 3 and 4 for the int at slot 5, matching the three
        /// fixed properties below.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{ 0,0,12,1,0,4,0,0,0,0,0,0,0,0,0 };
        /// <summary>
        /// The whole encoded object, starting at its size int; GetBufferReference and the
        /// direct-copy path in Serialize both hand back this same segment.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor; every CacheSegment and fixed-property accessor
        /// here is given it, and CanDirectCopy and Serialize read its IsDirty.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last slot index present in the stored bytes; it is passed with every slot lookup and,
        /// together with this type's own last index 14, to CreateExtraFixedBytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes for the stored last index, 14 and the element sizes;
        /// whenever it is non-null, Serialize re-encodes even if nothing is dirty.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// One cache per variable-length slot, named after its property; slots 2, 3 and 5 have no
        /// field because they are fixed-size and go through GetFixedProperty and SetFixedProperty.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, int[][]> _areaTypes;
        CacheSegment<TTypeResolver, string[]> _cityEntityIds;
        CacheSegment<TTypeResolver, string[]> _portEntityIds;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, int>> _npcEntityIds;
        CacheSegment<TTypeResolver, string[]> _transformShipIds;
        CacheSegment<TTypeResolver, string> _portSprite;
        CacheSegment<TTypeResolver, string> _tilePrefix;
        CacheSegment<TTypeResolver, string> _capitalSprite;
        CacheSegment<TTypeResolver, int[]> _cityEntityCounts;

        public CfgSubMapObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The child tracker has to exist before the caches below are built, since each one is
            // handed __tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The int at offset 4 of the object holds the last slot index that was written.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 14, __elementSizes);
            // Slot numbers skip 2, 3 and 5 because those hold fixed-size values that are not
            // cached.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _areaTypes = new CacheSegment<TTypeResolver, int[][]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _cityEntityIds = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _portEntityIds = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _npcEntityIds = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, int>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _transformShipIds = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _portSprite = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _tilePrefix = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            _capitalSprite = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _cityEntityCounts = new CacheSegment<TTypeResolver, int[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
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
                // Fixed slot 2, 12 bytes wide; the helper reads it on every call, from the same
                // inputs that Serialize later uses for this slot.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int[][] areaTypes
        {
            get
            {
                return _areaTypes.Value;
            }
            set
            {
                _areaTypes.Value = value;
            }
        }

        public override string[] cityEntityIds
        {
            get
            {
                return _cityEntityIds.Value;
            }
            set
            {
                _cityEntityIds.Value = value;
            }
        }

        public override string[] portEntityIds
        {
            get
            {
                return _portEntityIds.Value;
            }
            set
            {
                _portEntityIds.Value = value;
            }
        }

        public override global::System.Collections.Generic.Dictionary<string, int> npcEntityIds
        {
            get
            {
                return _npcEntityIds.Value;
            }
            set
            {
                _npcEntityIds.Value = value;
            }
        }

        public override string[] transformShipIds
        {
            get
            {
                return _transformShipIds.Value;
            }
            set
            {
                _transformShipIds.Value = value;
            }
        }

        public override string portSprite
        {
            get
            {
                return _portSprite.Value;
            }
            set
            {
                _portSprite.Value = value;
            }
        }

        public override string tilePrefix
        {
            get
            {
                return _tilePrefix.Value;
            }
            set
            {
                _tilePrefix.Value = value;
            }
        }

        public override string capitalSprite
        {
            get
            {
                return _capitalSprite.Value;
            }
            set
            {
                _capitalSprite.Value = value;
            }
        }

        public override int[] cityEntityCounts
        {
            get
            {
                return _cityEntityCounts.Value;
            }
            set
            {
                _cityEntityCounts.Value = value;
            }
        }

        /// <summary>
        /// True only while nothing has marked __tracker dirty; before copying directly, Serialize
        /// also requires __extraFixedBytes to be null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the segment given to the constructor, still backed by the caller's array.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Re-encode when extra fixed storage exists or any member changed; otherwise the
            // stored bytes are still a valid encoding and are reused as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserve the header before any value is written: 68 = 8 + 15 × 4, which is two
                // leading ints (size, and the last index read in the constructor) plus one 4-byte
                // entry for each slot 0 to 14. Each helper receives startOffset so it can reach
                // that header, and returns the number of bytes it wrote.
                offset += 68;
                // Slots must go in index order 0 to 14, because each value is written at the
                // running offset left by the previous ones.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed slots have no cache, so the helper gets the stored bytes,
                // __extraFixedBytes and the tracker, which are the same inputs the property
                // getters use.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, int[][]>(ref targetBytes, startOffset, offset, 6, ref _areaTypes);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 7, ref _cityEntityIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 8, ref _portEntityIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, int>>(ref targetBytes, startOffset, offset, 9, ref _npcEntityIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 10, ref _transformShipIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref _portSprite);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 12, ref _tilePrefix);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 13, ref _capitalSprite);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, int[]>(ref targetBytes, startOffset, offset, 14, ref _cityEntityCounts);
                // Finishes the header with 14 as the last index and returns the total byte count,
                // which is 68 plus the lengths of all values.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 14);
            }
            else
            {
                // Clean path: the original bytes are copied as one block and no member is decoded.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

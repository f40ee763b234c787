/*
 * Wraps a serialized UsrDetails buffer so its fields are read lazily from the bytes and are
 * written back only when something changed. The constructor reads the stored last field index,
 * builds lazy string caches for the variable-length fields and deserializes the ship at once. The
 * four fixed-size fields (DateTimes at 2, 4 and 10, and the bool at 3) are read and written in
 * place through ObjectSegmentHelper. Every setter reports to a child dirty tracker. Serialize then
 * either copies the original bytes as they are or rebuilds the record field by field in index
 * order 0 to 10.
 */
using System;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class UsrDetailsObjectSegment<TTypeResolver> : global::Model.Multiplayer.UsrDetails, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per field index, with 0 for variable-length fields. Indices 2, 4 and 10 are
        /// the 12-byte DateTime slots and 3 is the 1-byte bool, matching the fixed accessors below.
        /// The array has 11 entries, one per index 0 to 10, so a new field needs an entry at the
        /// matching position.
        /// </summary>
        static readonly int[] __elementSizes = new int[] {0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 12};
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the buffer, read from its header; it may be below 10, the
        /// highest index this class knows.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Holds fixed-size fields that lie beyond the stored last index. Whenever it is non-null,
        /// Serialize rebuilds the record instead of copying the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        CacheSegment<TTypeResolver, string> _id;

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

        CacheSegment<TTypeResolver, string> _type;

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

        public override global::System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        CacheSegment<TTypeResolver, string> _usrGameAccountId;

        public override string usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }

            set
            {
                _usrGameAccountId.Value = value;
            }
        }

        CacheSegment<TTypeResolver, string> _playerId;

        public override string playerId
        {
            get
            {
                return _playerId.Value;
            }

            set
            {
                _playerId.Value = value;
            }
        }

        CacheSegment<TTypeResolver, string> _clanId;

        public override string clanId
        {
            get
            {
                return _clanId.Value;
            }

            set
            {
                _clanId.Value = value;
            }
        }

        /// <summary>
        /// Unlike the string fields, the ship is held as an already deserialized object rather than
        /// as a lazy cache.
        /// </summary>
        global::Model.Item.UsrShip _usrShip;

        public override global::Model.Item.UsrShip usrShip
        {
            get
            {
                return _usrShip;
            }

            set
            {
                // This field is a plain reference with no cache of its own, so the tracker must be
                // marked by hand. Without this, a clean tracker would let Serialize copy the old
                // bytes and drop the new ship.
                __tracker.Dirty();
                _usrShip = value;
            }
        }

        CacheSegment<TTypeResolver, string> _petCfgId;

        public override string petCfgId
        {
            get
            {
                return _petCfgId.Value;
            }

            set
            {
                _petCfgId.Value = value;
            }
        }

        public override global::System.DateTime activeAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public UsrDetailsObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The header holds the total byte size at offset 0 and the last field index at offset
            // 4, so the index is read relative to the segment's own offset, not the array start.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Passes 10 as this class's last index, so fields that the stored bytes lack still get
            // backing storage.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);



            // Each CacheSegment gets the tracker and the raw bytes of one field index. Indices 2,
            // 3, 4 and 10 are skipped here because they are fixed-size and read in place.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));

            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));

            this._playerId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));

            this._clanId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));

            // The ship at index 8 is deserialized immediately, sharing the same tracker.
            this._usrShip = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Item.UsrShip>(originalBytes, 8, __binaryLastIndex, __tracker);

            this._petCfgId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// True only while no field has been changed. It does not check __extraFixedBytes, which
        /// Serialize tests separately.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the whole original segment, header included.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when anything changed or when fixed fields exist outside the original
            // bytes. Otherwise the stored record is still valid and is copied unchanged.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var __startOffset = offset;
                // Reserves the header: 4 bytes of total size, 4 of last index and 11 four-byte
                // offsets for indices 0 to 10, giving 8 + 44 = 52. Field data starts after it.
                offset += 52;

                // Each call writes one field's data at the running offset, records that position
                // in its index's header slot relative to __startOffset, and returns the bytes
                // written. The calls must stay in index order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 0, ref _id);

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 1, ref _type);

                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, __startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 5, ref _usrGameAccountId);

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 6, ref _playerId);

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 7, ref _clanId);

                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Item.UsrShip> (ref targetBytes, __startOffset, offset, 8, _usrShip);

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 9, ref _petCfgId);

                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, __startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                // Fills in the total size and last index 10 at __startOffset and returns the
                // record's full length.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 10);
            }
            else
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

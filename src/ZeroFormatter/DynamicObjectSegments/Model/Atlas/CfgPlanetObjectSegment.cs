/*
 * Presents a CfgPlanet backed by a serialized byte region: properties read from and write to that
 * region, and Serialize emits either the untouched bytes or a rebuilt image. The constructor reads
 * the stored last field index and creates one child dirty tracker that every field shares. It
 * wraps each variable-length field in a CacheSegment and deserializes pos at once. Fixed-length
 * fields (indexes 2, 3, 5, 6, 16, 17, 19, 20) have no backing field; each access goes through
 * ObjectSegmentHelper against __originalBytes and __extraFixedBytes. Serialize copies the original
 * bytes unless the tracker is dirty or extra fixed bytes exist, in which case it lays out all 24
 * field slots in index order and writes the header last.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    using System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    /// <summary>
    /// Each CfgPlanet property is overridden so reads and writes go through the byte-backed fields
    /// below instead of the base implementation; TTypeResolver selects the formatters the helpers
    /// use for every field type.
    /// </summary>
    public class CfgPlanetObjectSegment<TTypeResolver> : global::Model.Atlas.CfgPlanet, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width for each field index from 0 to 23. Only the fixed-length properties have a
        /// nonzero entry: index 2 (DateTime) takes 12, index 3 (bool) takes 1, and indexes 5, 6,
        /// 16, 17, 19 and 20 (int) take 4 each. Every other index is 0. The constructor passes this
        /// table to CreateExtraFixedBytes.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 4, 4, 0, 4, 4, 0, 0, 0 };

        /// <summary>
        /// The region the object was built from; fixed-length accessors and the direct-copy path in
        /// Serialize both use it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared by every CacheSegment and by the pos setter; its IsDirty flag
        /// decides between direct copy and rebuild.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last field index recorded in the stored bytes, which can be lower than this type's 23;
        /// every helper call receives it alongside the field index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from __binaryLastIndex, the last index 23 and __elementSizes; the fixed-length
        /// accessors pass it with __originalBytes, and whenever it is non-null Serialize rebuilds
        /// instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _systemName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        /// <summary>
        /// A plain value rather than a CacheSegment, so nothing tracks changes to it except the
        /// explicit Dirty call in the pos setter.
        /// </summary>
        global::Model.Vector3MF _pos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _materials;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _stages;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>> _mapPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _miningIncidentGroups;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _cfgRewardValIds;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.PlanetClimate>> _climates;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _smugglingRewardId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _nextPlanetId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _requiredPlanet;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _oneTimeRewardBundleId;

        public CfgPlanetObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
            : base()
        {
            // Copied into a local because BinaryUtil.ReadInt32 takes the array by ref, which a
            // property value cannot be passed as.
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Changes are recorded on a child of the caller's tracker, and all fields below share
            // this one child.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // The int at Offset+4 is the stored last field index; it must be read before any field
            // segment is resolved, since every helper below takes it.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Has to follow the __binaryLastIndex read because it is derived from it; 23 matches
            // the last index written by WriteSize in Serialize.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 23, __elementSizes);
            // Each variable-length field wraps the slice GetSegment returns for its index. The
            // indexes skip 2, 3, 5, 6, 16, 17, 19 and 20 because those fields are fixed-length and
            // read through GetFixedProperty instead.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _systemName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            // pos alone is deserialized here and kept as a value, so later reads return this field
            // without revisiting the buffer.
            _pos = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 9, __binaryLastIndex, __tracker);
            _materials = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _stages = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _mapPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            _miningIncidentGroups = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _cfgRewardValIds = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            _climates = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.PlanetClimate>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            _smugglingRewardId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            _nextPlanetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 21, __binaryLastIndex, __tracker));
            _requiredPlanet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 22, __binaryLastIndex, __tracker));
            _oneTimeRewardBundleId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 23, __binaryLastIndex, __tracker));
        }

        public override string id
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

        public override string type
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
        /// Fixed-length fields keep no cached copy: each get and set calls the helper with index 2,
        /// the 12-byte slot in __elementSizes, passing the tracker along with both byte stores.
        /// </summary>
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

        /// <summary>
        /// Index 3 is the 1-byte slot; like the other fixed fields it goes through the helper on
        /// every access.
        /// </summary>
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
                return this._dataId.Value;
            }
            set
            {
                this._dataId.Value = value;
            }
        }

        /// <summary>
        /// Indexes 5 and 6 are the two 4-byte int slots that sit between dataId (4) and systemName
        /// (7).
        /// </summary>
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

        public override int system
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string systemName
        {
            get
            {
                return this._systemName.Value;
            }
            set
            {
                this._systemName.Value = value;
            }
        }

        public override string name
        {
            get
            {
                return this._name.Value;
            }
            set
            {
                this._name.Value = value;
            }
        }

        public override global::Model.Vector3MF pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                // The tracker is marked before assigning because _pos bypasses CacheSegment.
                // Without this call an otherwise clean object would take the direct-copy path in
                // Serialize and write the old pos bytes.
                this.__tracker.Dirty();
                this._pos = value;
            }
        }

        public override string[] materials
        {
            get
            {
                return this._materials.Value;
            }
            set
            {
                this._materials.Value = value;
            }
        }

        public override string[] stages
        {
            get
            {
                return this._stages.Value;
            }
            set
            {
                this._stages.Value = value;
            }
        }

        public override global::System.Collections.Generic.List<global::Model.Vector3MF> mapPos
        {
            get
            {
                return this._mapPos.Value;
            }
            set
            {
                this._mapPos.Value = value;
            }
        }

        public override string[] miningIncidentGroups
        {
            get
            {
                return this._miningIncidentGroups.Value;
            }
            set
            {
                this._miningIncidentGroups.Value = value;
            }
        }

        public override string[] cfgRewardValIds
        {
            get
            {
                return this._cfgRewardValIds.Value;
            }
            set
            {
                this._cfgRewardValIds.Value = value;
            }
        }

        public override global::System.Collections.Generic.List<global::Model.Atlas.PlanetClimate> climates
        {
            get
            {
                return this._climates.Value;
            }
            set
            {
                this._climates.Value = value;
            }
        }

        /// <summary>
        /// Indexes 16 and 17 are adjacent 4-byte int slots, directly after climates at 15.
        /// </summary>
        public override int exploreCost
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int levelReq
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string smugglingRewardId
        {
            get
            {
                return this._smugglingRewardId.Value;
            }
            set
            {
                this._smugglingRewardId.Value = value;
            }
        }

        /// <summary>
        /// Indexes 19 and 20 are the last fixed-length slots; the remaining fields 21 to 23 are
        /// strings held in CacheSegments.
        /// </summary>
        public override int moneyPerCargo
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int scorePerSmuggle
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string nextPlanetId
        {
            get
            {
                return this._nextPlanetId.Value;
            }
            set
            {
                this._nextPlanetId.Value = value;
            }
        }

        public override string requiredPlanet
        {
            get
            {
                return this._requiredPlanet.Value;
            }
            set
            {
                this._requiredPlanet.Value = value;
            }
        }

        public override string oneTimeRewardBundleId
        {
            get
            {
                return this._oneTimeRewardBundleId.Value;
            }
            set
            {
                this._oneTimeRewardBundleId.Value = value;
            }
        }

        /// <summary>
        /// Only the tracker is consulted here, whereas Serialize also rebuilds when
        /// __extraFixedBytes is non-null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return (!__tracker.IsDirty);
        }

        public System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the same segment the constructor received.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed when any field was changed or extra fixed bytes exist; otherwise
            // the stored region is copied whole.
            if ((__extraFixedBytes != null || __tracker.IsDirty))
            {
                // Kept so each helper can place its field relative to the start of this object and
                // WriteSize can measure the total.
                var startOffset = offset;
                // 104 = 4-byte size + 4-byte last index + 24 field offsets × 4 bytes for indexes 0
                // to 23.
                offset += 104; // full size + startOffset + indexSize

                // Each call takes startOffset, the current offset and the field index, and returns
                // the bytes it wrote, which advance offset. The calls must stay in index order 0
                // to 23, with types matching the properties.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-length fields are written from __originalBytes or __extraFixedBytes by
                // index, since they have no cached field.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._systemName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._name);
                // Written from the _pos value, which is why the pos setter must dirty the tracker
                // to reach this branch at all.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 9, this._pos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 10, ref this._materials);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 11, ref this._stages);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(ref targetBytes, startOffset, offset, 12, ref this._mapPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 13, ref this._miningIncidentGroups);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 14, ref this._cfgRewardValIds);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.PlanetClimate>>(ref targetBytes, startOffset, offset, 15, ref this._climates);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 18, ref this._smugglingRewardId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 21, ref this._nextPlanetId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 22, ref this._requiredPlanet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 23, ref this._oneTimeRewardBundleId);
                // Written last because the total size is only known once every field is laid out;
                // 23 is recorded as the last index.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 23);
            }
            else
            {
                // Nothing changed and no extra fixed bytes exist, so the original bytes are copied
                // unchanged.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

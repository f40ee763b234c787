/*
 * Exposes a serialized UsrUpdate record as a live object whose fields are read from the original
 * byte buffer on demand instead of being decoded up front. The constructor reads the highest
 * stored field index from the buffer header, prepares spare storage for fixed-size fields, and
 * wraps each variable-length field in a CacheSegment that shares one child dirty tracker. Property
 * overrides route either through those segments or through ObjectSegmentHelper's fixed-property
 * calls, always passing the shared tracker. Serialize then either copies the original bytes
 * unchanged or rebuilds the record field by field in index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game {
    public class UsrUpdateObjectSegment<TTypeResolver> : global::Model.Game.UsrUpdate, IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
        /// <summary>
        /// Holds one entry per field index from 0 to 13. Nonzero entries mark fixed-length fields:
        /// indices 2 and 4 (DateTime) take 12 bytes and index 3 (bool) takes 1. Zero entries are
        /// the variable-length fields held in CacheSegments.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 0, 0, 0, 0};
        /// <summary>
        /// The caller's slice of the record; fixed-property reads, GetBufferReference and the
        /// direct copy in Serialize all use it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor and handed to every segment and fixed-property
        /// call, so CanDirectCopy sees changes to any field of this record.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes, as read from the header; every
        /// GetSegment and fixed-length call receives it.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index and the expected sizes; whenever it is non-null,
        /// Serialize rebuilds the record instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// These fields are not readonly because Serialize passes each one by ref to
        /// SerializeCacheSegment.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _usrGameAccountId;
        CacheSegment<TTypeResolver, List<string>> _defendEventIds;
        CacheSegment<TTypeResolver, List<string>> _attackEventIds;
        CacheSegment<TTypeResolver, List<string>> _currentAttackerIds;
        CacheSegment<TTypeResolver, List<string>> _cfgShipIds;
        CacheSegment<TTypeResolver, List<string>> _vals;
        CacheSegment<TTypeResolver, List<string>> _thingIds;
        CacheSegment<TTypeResolver, List<string>> _updatedFleetTypes;
        CacheSegment<TTypeResolver, List<global::Model.Game.BattleState>> _currentBattles;

        public UsrUpdateObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes) {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The caller's tracker is not stored; only this child is kept and shared.
            dirtyTracker = dirtyTracker.CreateChild();
            this.__tracker = dirtyTracker;
            // The four bytes at the record start are skipped; the last stored index is the Int32
            // that follows them.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Passing both the stored last index and this type's highest index, 13, lets the
            // helper compare the buffer's layout with the one this class expects.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 13, __elementSizes);
            // Indices 2, 3 and 4 get no segment because they are the fixed-length fields, which
            // the accessors read straight from the buffer.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._defendEventIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._attackEventIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._currentAttackerIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._cfgShipIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._vals = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._thingIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._updatedFleetTypes = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            this._currentBattles = new CacheSegment<TTypeResolver, List<global::Model.Game.BattleState>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Variable-length properties simply expose the cached segment's Value; decoding and change
        /// tracking are left to CacheSegment.
        /// </summary>
        public override string id {
            get {
                return _id.Value;
            }
            set {
                _id.Value = value;
            }
        }
        public override string type {
            get {
                return _type.Value;
            }
            set {
                _type.Value = value;
            }
        }
        /// <summary>
        /// Fixed-length fields are not cached here; every get and set calls the helper with index 2
        /// and both the original bytes and __extraFixedBytes.
        /// </summary>
        public override global::System.DateTime updatedAt {
            get {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Same fixed-property path as updatedAt, using index 3 and a 1-byte element size.
        /// </summary>
        public override bool deleted {
            get {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Same fixed-property path, using index 4 and a 12-byte element size.
        /// </summary>
        public override global::System.DateTime createdAt {
            get {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string usrGameAccountId {
            get {
                return _usrGameAccountId.Value;
            }
            set {
                _usrGameAccountId.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> defendEventIds {
            get {
                return _defendEventIds.Value;
            }
            set {
                _defendEventIds.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> attackEventIds {
            get {
                return _attackEventIds.Value;
            }
            set {
                _attackEventIds.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> currentAttackerIds {
            get {
                return _currentAttackerIds.Value;
            }
            set {
                _currentAttackerIds.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> cfgShipIds {
            get {
                return _cfgShipIds.Value;
            }
            set {
                _cfgShipIds.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> vals {
            get {
                return _vals.Value;
            }
            set {
                _vals.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> thingIds {
            get {
                return _thingIds.Value;
            }
            set {
                _thingIds.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<string> updatedFleetTypes {
            get {
                return _updatedFleetTypes.Value;
            }
            set {
                _updatedFleetTypes.Value = value;
            }
        }
        /// <summary>
        /// The only property whose element type is a model class; it also goes through a
        /// CacheSegment.
        /// </summary>
        public override global::System.Collections.Generic.List<global::Model.Game.BattleState> currentBattles {
            get {
                return _currentBattles.Value;
            }
            set {
                _currentBattles.Value = value;
            }
        }

        /// <summary>
        /// Returns true only while the tracker is clean. Unlike Serialize, it does not check
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy() {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the original slice as given to the constructor, even after properties have been
        /// changed.
        /// </summary>
        public ArraySegment<byte> GetBufferReference() {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this record into targetBytes starting at offset and returns the helper's result;
        /// because targetBytes is passed by ref, the helpers may replace the array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset) {
            // A rebuild is needed when any field is dirty or extra fixed bytes exist; otherwise
            // the stored bytes are reused as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty) {
                var startOffset = offset;
                // Reserves 64 bytes after startOffset before the first field is written; every
                // helper below receives startOffset along with its own field index.
                offset += 64;
                // Each helper returns the number of bytes it wrote, which advances offset. Keeping
                // the calls in order from index 0 to 13 places the fields in ascending order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-length fields take the original bytes, the extra bytes and the tracker,
                // rather than a cached segment.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 6, ref _defendEventIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 7, ref _attackEventIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 8, ref _currentAttackerIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 9, ref _cfgShipIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 10, ref _vals);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 11, ref _thingIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 12, ref _updatedFleetTypes);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<global::Model.Game.BattleState>>(ref targetBytes, startOffset, offset, 13, ref _currentBattles);
                // Index 13 is passed as the last field written, and the helper's return value
                // becomes the result of Serialize.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 13);
            } else {
                // With no changes and no extra fixed bytes, the whole original slice is copied to
                // targetBytes at offset.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

}

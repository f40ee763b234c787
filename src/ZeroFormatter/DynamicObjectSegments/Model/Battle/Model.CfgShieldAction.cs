/*
 * Provides a lazily decoded, writable view over a ZeroFormatter-serialized CfgShieldAction held in
 * a byte buffer, covering 36 field indexes from 0 to 35. The constructor reads the stored last
 * index and wraps each variable-length field (strings and lists) in a cache segment over its own
 * slice. Fixed-size fields (numbers, booleans, DateTime and 4-byte values) are read and written in
 * place through ObjectSegmentHelper by index. All of these share one child dirty tracker.
 * Serialize then either copies the original bytes unchanged or rebuilds the object from a fresh
 * header and every field in index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Overrides every CfgShieldAction property, so code holding the base type reads and writes
    /// straight through to the serialized bytes. One rule holds across the whole class: a field's
    /// index must be the same in the constructor or property accessor, in Serialize and in
    /// __elementSizes. Shifting one of them makes reads and writes go to another field's bytes.
    /// </summary>
    public class CfgShieldActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgShieldAction, IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slice this object was built from. Fixed-size properties read from and write to it by
        /// index, and when nothing has changed Serialize copies all of it as is.
        /// </summary>
        private readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker that every cache segment and fixed-field call here shares, so a change to
        /// any field shows up in IsDirty for this object.
        /// </summary>
        private readonly DirtyTracker __tracker;
        /// <summary>
        /// The highest field index recorded in the incoming bytes. It is passed to every helper
        /// call so that indexes above it are not looked up in a header that has no slot for them.
        /// </summary>
        private readonly int __binaryLastIndex;
        /// <summary>
        /// Holds fixed-size fields whose index is above __binaryLastIndex and so have no bytes in
        /// __originalBytes. When it is non-null, Serialize always rebuilds instead of copying the
        /// original bytes.
        /// </summary>
        private readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Cache segments for the variable-length fields, one per string or list property, each
        /// created over the slice that GetSegment finds for its index.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _nextGameActionId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _levelCurveId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _nextGameActionIdOnFail;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _animation;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _pName;
        /// <summary>
        /// One of three list-valued fields, together with _sSelf and _sPos. The list itself sits in
        /// the cache segment, and these are the only fields here that are not strings or fixed-size
        /// values.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>> _sName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _eName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _pFromPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _pToPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.Boolean>> _sSelf;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>> _sPos;
        /// <summary>
        /// Expects originalBytes to begin with a ZeroFormatter object header. The int at Offset + 4
        /// is the stored last index, and the slot for each index locates that field's data.
        /// </summary>
        public CfgShieldActionObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Creating a child tracker lets this object report its own dirtiness through
            // __tracker.IsDirty while remaining tied to the caller's tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Read through the backing array with the slice's Offset added, because an
            // ArraySegment may start anywhere inside a larger buffer. Reading from position 4
            // would be wrong whenever the slice is not at the array's start.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Uses 35, the highest index this class knows, together with __elementSizes. Example:
            // if the stored last index were 30, then fields 31 to 35 (sizes 8, 8, 4, 8 and 4, so
            // 32 bytes) would have no bytes in the buffer, and extra storage would be made for
            // them.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 35, __elementSizes);
            // Each GetSegment call uses the field's own index (0, 1, 4, 8, …), which must match
            // the index used for that field in Serialize. Indexes skipped here belong to
            // fixed-size fields, which need no cache segment.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // Index 4. Indexes 2 and 3 are the fixed-size updatedAt and deleted fields, handled by
            // their properties rather than by a cache segment.
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._nextGameActionId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._levelCurveId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._nextGameActionIdOnFail = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._animation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._pName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            this._sName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            this._eName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._pFromPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._pToPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._sSelf = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.Boolean>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._sPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Reads and writes of a string property go through its cache segment, so this getter
        /// returns whatever value the segment holds. An assignment goes to the segment and is seen
        /// by the shared tracker, which makes Serialize rebuild instead of copying.
        /// </summary>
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

        /// <summary>
        /// Index 2, sized 12 in __elementSizes. Fixed-size getters and setters pass the same index,
        /// last index, extra bytes and tracker, so they work without a cache segment. The helper
        /// finds the bytes either in __originalBytes or, for indexes above __binaryLastIndex, in
        /// __extraFixedBytes.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 3, a one-byte Boolean according to __elementSizes.
        /// </summary>
        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        /// <summary>
        /// Index 5, a 4-byte Int32. The setter writes into the same storage the getter reads, so a
        /// value read back right after being set comes from those bytes.
        /// </summary>
        public override int ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 6, one of three fixed-size fields of a model type, together with actionType (7)
        /// and requiredStatus (15). Each is listed as 4 bytes in __elementSizes, and the helper
        /// reads and writes it with TTypeResolver.
        /// </summary>
        public override global::Model.ActionPos position
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.GameActionType actionType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string nextGameActionId
        {
            get
            {
                return _nextGameActionId.Value;
            }
            set
            {
                _nextGameActionId.Value = value;
            }
        }

        public override string levelCurveId
        {
            get
            {
                return _levelCurveId.Value;
            }
            set
            {
                _levelCurveId.Value = value;
            }
        }

        /// <summary>
        /// Index 10, an 8-byte Double. Its neighbours nextChance (11), frequency (12) and
        /// percolatePower (13) follow the same pattern with sizes 8, 4 and 1.
        /// </summary>
        public override double successChance
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double nextChance
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int frequency
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool percolatePower
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 14, a cache-segment string placed between the fixed-size fields 13 and 15, so both
        /// kinds of field can share one index sequence.
        /// </summary>
        public override string nextGameActionIdOnFail
        {
            get
            {
                return _nextGameActionIdOnFail.Value;
            }
            set
            {
                _nextGameActionIdOnFail.Value = value;
            }
        }

        /// <summary>
        /// Index 15, 4 bytes in __elementSizes, handled like position and actionType.
        /// </summary>
        public override global::Model.StatusEffect requiredStatus
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool holdGround
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string animation
        {
            get
            {
                return _animation.Value;
            }
            set
            {
                _animation.Value = value;
            }
        }

        public override string pName
        {
            get
            {
                return _pName.Value;
            }
            set
            {
                _pName.Value = value;
            }
        }

        /// <summary>
        /// Returns the list object held by the cache segment. Assigning a new list goes through the
        /// segment, like a string assignment.
        /// </summary>
        public override System.Collections.Generic.List<string> sName
        {
            get
            {
                return _sName.Value;
            }
            set
            {
                _sName.Value = value;
            }
        }

        public override string eName
        {
            get
            {
                return _eName.Value;
            }
            set
            {
                _eName.Value = value;
            }
        }

        /// <summary>
        /// Index 21, an 8-byte Double. Indexes 22 to 24 that follow are one-byte Booleans.
        /// </summary>
        public override double pSpeed
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pWait
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pFromSelf
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pToSelf
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 25. This field, pToPos (26), sSelf (27) and sPos (28) are the last variable-length
        /// fields. Every index above 28 is fixed-size.
        /// </summary>
        public override string pFromPos
        {
            get
            {
                return _pFromPos.Value;
            }
            set
            {
                _pFromPos.Value = value;
            }
        }

        public override string pToPos
        {
            get
            {
                return _pToPos.Value;
            }
            set
            {
                _pToPos.Value = value;
            }
        }

        public override System.Collections.Generic.List<bool> sSelf
        {
            get
            {
                return _sSelf.Value;
            }
            set
            {
                _sSelf.Value = value;
            }
        }

        public override System.Collections.Generic.List<string> sPos
        {
            get
            {
                return _sPos.Value;
            }
            set
            {
                _sPos.Value = value;
            }
        }

        /// <summary>
        /// Index 29, an 8-byte Double, the first of the fixed-size fields from 29 to 35 that end
        /// the layout.
        /// </summary>
        public override double range
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double aoeRange
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double shieldC
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double shieldPerc
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 33, a 4-byte Int32 placed between Doubles at 32 and 34.
        /// </summary>
        public override int constant
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double duration
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 35 is the highest index in this class. It matches the 35 passed to
        /// CreateExtraFixedBytes and WriteSize and the last entry of __elementSizes, so all of
        /// these must change together if a field is added.
        /// </summary>
        public override int round
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Reports only the tracker's state. Serialize also rebuilds when __extraFixedBytes is
        /// non-null, so this can return true for an object that Serialize will still rebuild.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the slice this object was built from, not a copy, so changes to fixed-size
        /// fields made through the helper can show up in it.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes the object at offset in targetBytes, which is passed by ref so the helpers can
        /// replace it with a larger array. It returns the number of bytes written, taken from
        /// WriteSize or DirectCopyAll.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when any field changed or when some fixed-size fields exist only in
            // __extraFixedBytes. In either case the original bytes cannot be copied as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 4 bytes of total size, 4 bytes of last index and one 4-byte
                // offset for each index from 0 to 35. That gives 8 + 36 × 4 = 152. Field data
                // starts right after it.
                offset += 152;
                // Each call writes one field at offset, records that position in the header slot
                // for its index relative to startOffset, and returns its length. Adding the length
                // moves offset on to the next field. Fields are written in ascending index order,
                // 0 to 35.
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-size fields are copied from the original bytes or the extra bytes at the
                // size __elementSizes gives. Index 2 takes 12 bytes, and index 3 takes 1 byte.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ActionPos>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.GameActionType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 8, ref _nextGameActionId);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 9, ref _levelCurveId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 14, ref _nextGameActionIdOnFail);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 17, ref _animation);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 18, ref _pName);
                // The list fields are written through their cache segments just like the strings.
                // Passing them by ref lets the helper update the segment it was given.
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 19, ref _sName);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 20, ref _eName);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 25, ref _pFromPos);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 26, ref _pToPos);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 27, ref _sSelf);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 28, ref _sPos);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 31, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 32, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 35, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills in the header's total size and last index 35 now that offset has passed
                // every field, and returns the length from startOffset to the end.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 35);
            }
            // Reached only when nothing changed and there are no extra fixed bytes. In that case
            // the whole original slice is copied to targetBytes at offset.
            return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
        }

        /// <summary>
        /// One entry per index from 0 to 35. A 0 marks a variable-length field read through a cache
        /// segment. The other entries give fixed byte widths: 12 for DateTime, 8 for Double, 4 for
        /// Int32 and the model-typed fields, and 1 for Boolean.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8, 8, 8, 4, 8, 4 };
    }
}

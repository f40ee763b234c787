/*
 * Maps the ZeroFormatter binary layout of a battle action config and a buff config onto their
 * model types. CfgBattleActionObjectSegment wraps an existing byte slice and overrides the
 * properties of CfgBattleAction. Strings and lists go through per-field cache segments, while
 * fixed-size values are read from and written to the slice by index on every access. All of them
 * share one dirty tracker, and Serialize uses it to choose between copying the original slice as
 * is and rebuilding the header and payload field by field. CfgBuffFormatter writes a CfgBuff in
 * the same header-plus-offsets layout and hands an already wrapped instance to its own Serialize.
 * On reading, it wraps the slice in a CfgBuffObjectSegment instead of decoding it.
 */
using Model;
using Model.Battle;
using Model.Character;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter;
using System;
using System.Collections.Generic;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    // CfgBattleAction
    public class CfgBattleActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgBattleAction, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width of each property index from 0 to 30, 31 entries in all. A 0 marks a
        /// variable-length slot (string or list) handled by a cache segment. The other entries
        /// match the property types: 1 for bool, 4 for int and the enum-typed slots, 8 for double,
        /// and 12 for the DateTime at index 2. Adding or reordering a property means editing this
        /// table, the constructor indices and Serialize together.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8};

        /// <summary>
        /// The whole serialized object as received, header included; fixed-size getters read from
        /// it and the non-dirty path of Serialize copies it back out unchanged.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// One tracker shared by every cache segment and every fixed-size setter, so a write to any
        /// property makes IsDirty true for the whole object.
        /// </summary>
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest property index present in the stored bytes, read from the header; the helpers
        /// compare indices against it to tell whether a field exists in the buffer at all.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Storage for fixed-size properties whose indices lie beyond the stored last index;
        /// Serialize treats a non-null value as a reason to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Lazily decoded wrappers for the variable-length fields. They are not readonly because
        /// Serialize passes them by ref to the helper.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _nextGameActionId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _levelCurveId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _nextGameActionIdOnFail;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _animation;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pName;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>> _sName;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _eName;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pFromPos;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pToPos;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<bool>> _sSelf;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>> _sPos;

        /// <summary>
        /// Only the header is parsed here; property values are decoded on access. The fixed-size
        /// fields need no wrapper, so only the 14 variable-length indices (0, 1, 4, 8, 9, 14, 17 to
        /// 20, 25 to 28) get a cache segment.
        /// </summary>
        public CfgBattleActionObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            // BinaryUtil.ReadInt32 takes the array by ref, so the backing array is copied into a
            // local first.
            var array = originalBytes.Array;

            __originalBytes = originalBytes;
            // The child tracker is stored and also assigned back to the parameter so that every
            // segment built below is handed the same child, not the caller's tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The header starts with the total byte size at offset 0, followed by the last index
            // at offset 4; that second int is read here.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Must run after __binaryLastIndex is set, since the helper sizes the extra storage
            // from the gap between the stored last index and this type's last index of 30.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 30, __elementSizes);

            // GetSegment slices out the bytes for property index 0 using the header offset table;
            // the index passed here must equal the index Serialize writes for the same field.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _nextGameActionId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _levelCurveId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _nextGameActionIdOnFail = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            _animation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            _pName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // List-valued fields are cached the same way as strings; the list is decoded as a
            // whole from its slot.
            _sName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            _eName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            _pFromPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            _pToPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            _sSelf = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<bool>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            _sPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Variable-length properties delegate to their cache segment: the first get decodes and
        /// caches, and a set replaces the cached value and marks the shared tracker dirty.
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
        /// Fixed-size properties keep no cached copy. Each get reads index 2 straight from the
        /// original bytes, or from the extra fixed bytes when the index lies beyond the stored last
        /// index.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter writes the new value through the helper into the same byte storage
                // the getter reads and flags the tracker, which pushes the next Serialize onto the
                // rebuild path.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        /// <summary>
        /// Enum-typed slots are 4 bytes wide in __elementSizes, as are ver at index 5 and
        /// actionType at index 7.
        /// </summary>
        public override global::Model.ActionPos position
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.GameActionType actionType
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        /// Doubles take 8 bytes, as at indices 10, 11, 21, 29 and 30.
        /// </summary>
        public override double successChance
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double nextChance
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int frequency
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool percolatePower
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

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
        /// Index 15 is a fixed 4-byte enum slot; it sits between the variable-length indices 14 and
        /// 17.
        /// </summary>
        public override global::Model.StatusEffect requiredStatus
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool holdGround
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        /// Returns the decoded list held by the cache segment; assigning a new list goes through
        /// the setter and marks the tracker.
        /// </summary>
        public override global::System.Collections.Generic.List<string> sName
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

        public override double pSpeed
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pWait
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pFromSelf
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pToSelf
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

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

        public override global::System.Collections.Generic.List<bool> sSelf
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

        public override global::System.Collections.Generic.List<string> sPos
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
        /// Index 29 and the next index, 30, are the two highest indices; 30 is the last index
        /// passed to CreateExtraFixedBytes and WriteSize.
        /// </summary>
        public override double range
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double aoeRange
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Reports whether the original bytes still describe the current values; only the tracker
        /// is checked here, while Serialize also looks at __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Exposes the original slice without copying it, so it stays tied to the buffer it was
        /// read from.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes the object at offset in targetBytes and returns the number of bytes written;
        /// targetBytes is passed by ref because the helpers may hand back a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilding is needed when any property was set or when extra fixed fields exist that
            // the original bytes lack; otherwise the stored slice is still exact.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Skips the header, which is filled in as fields are written: 4 bytes of size, 4
                // bytes of last index, then one 4-byte offset for each index 0 to 30, giving 8 +
                // 31 * 4 = 132.
                offset += 132;
                // Each call writes one field's payload at offset, records its position relative to
                // startOffset in header slot 0 here, and returns the payload length. The indices
                // run 0 to 30 in order and must match the constructor and the property accessors.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-size fields are copied from the original bytes or the extra fixed bytes
                // rather than from a cache, so values set earlier are picked up from there.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ActionPos>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.GameActionType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _nextGameActionId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _levelCurveId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref _nextGameActionIdOnFail);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 17, ref _animation);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 18, ref _pName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(ref targetBytes, startOffset, offset, 19, ref _sName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 20, ref _eName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 25, ref _pFromPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 26, ref _pToPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<bool>>(ref targetBytes, startOffset, offset, 27, ref _sSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(ref targetBytes, startOffset, offset, 28, ref _sPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Writes the total size and the last index 30 into the first 8 header bytes and
                // returns the size, offset minus startOffset.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 30);
            }
            else
            {
                // No change since reading, so the original slice is copied as is, with its header
                // and offsets still valid.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}


namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    // CfgBuff
    public class CfgBuffFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgBuff>
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Null reports that this type has no fixed serialized length, so callers must rely on the
        /// size stored in the data.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Serializes either a wrapped instance or a plain CfgBuff built in code, returning the
        /// byte count written at offset.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgBuff value)
        {
            // A value that came from deserialization is already a segment; letting it serialize
            // itself allows its direct-copy path to avoid re-encoding.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            // Null is encoded as a size of -1 in 4 bytes, which Deserialize recognises.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            else
            {
                var startOffset = offset;
                // Header for 18 property indices: 8 bytes of size and last index plus 18 * 4
                // offset slots, 8 + 72 = 80.
                offset += 80;
                // Each field is encoded through the formatter for its type, and its offset is
                // stored in header slot 0 onward in index order.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.levelCurveId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 7, value.duration);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.round);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.buffIcon);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.maxStack);
                // Nested object fields such as the character stat values go through their own
                // formatter and occupy a variable-length slot.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.CharStat>(ref bytes, startOffset, offset, 11, value.stat);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.CharElemStat>(ref bytes, startOffset, offset, 12, value.elemStat);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.isBuff);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 14, value.isPassive);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 15, value.cfgBattleActionId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BattleTrigger>(ref bytes, startOffset, offset, 16, value.trigger);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 17, value.status);
                // The last index 17 written here must match the index used for status; adding a
                // field means raising both the header size and this number.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 17);
            }
        }

        /// <summary>
        /// Reads only the size prefix and returns a lazy wrapper over the slice instead of building
        /// a plain CfgBuff.
        /// </summary>
        public override global::Model.Battle.CfgBuff Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the object's total size, header included, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // For null, only the 4-byte marker is consumed, so byteSize is reset from -1 to 4
                // for the caller to advance by.
                byteSize = 4;
                return null;
            }

            // The slice covers exactly byteSize bytes from offset; the wrapper keeps the whole
            // buffer and the caller's tracker for later lazy reads.
            return new CfgBuffObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

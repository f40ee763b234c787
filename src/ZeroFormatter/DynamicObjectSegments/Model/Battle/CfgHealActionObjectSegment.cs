/*
 * Exposes a serialized CfgHealAction record as a live object that reads its 36 fields straight
 * from a byte buffer rather than decoding everything up front. The constructor reads the stored
 * last field index from the buffer header. It then wraps each variable-length field (strings and
 * lists) in a CacheSegment over its slice of the buffer. Fixed-size fields are read and written on
 * demand through ObjectSegmentHelper, using the widths in __elementSizes. Every setter records
 * changes on one shared DirtyTracker, and Serialize consults it: an unchanged object whose binary
 * covers every field is copied byte for byte, otherwise the header and all fields are rewritten in
 * index order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;
using UnityEngine;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Overrides every property of the base model so that each one is backed by a numbered slot in
    /// the serialized layout. The type parameter supplies the resolver that the generic helpers use
    /// to pick formatters, and the new() constraint allows it to be instantiated.
    /// </summary>
    public class CfgHealActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgHealAction, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Slice of the caller's buffer holding this object's serialized bytes. Fixed-size reads
        /// and writes go against it, and the unchanged path of Serialize copies it out whole.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared by every cache segment and every fixed-property helper call in this
        /// object. Once any of them marks it dirty, CanDirectCopy returns false and Serialize takes
        /// the rewrite path.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored binary, read from the header. Slots with a
        /// larger index are not in __originalBytes, so the helpers receive this value to tell the
        /// two cases apart.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Side buffer for fixed-size fields the stored binary does not cover, built once in the
        /// constructor. Whenever it is non-null, Serialize rewrites the object even if no setter
        /// ran, because the original bytes lack those fields.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Byte width of each slot by index, with 0 marking a variable-length slot held in a
        /// CacheSegment. For example, slot 2 (updatedAt) takes 12 bytes, slot 3 (deleted) takes 1,
        /// and the doubles at 10, 11, 21 and 29 to 34 take 8 each. Exactly 36 entries are needed to
        /// cover indexes 0 to 35.
        /// </summary>
        static readonly int[] __elementSizes = new int[36] { 0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8, 8, 8, 8, 8, 4 };

        /// <summary>
        /// One lazily decoded wrapper per variable-length field. The number passed to GetSegment in
        /// the constructor, and again to Serialize, decides which binary slot a field uses; the
        /// declaration order does not.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _nextGameActionId;
        CacheSegment<TTypeResolver, string> _levelCurveId;
        CacheSegment<TTypeResolver, string> _nextGameActionIdOnFail;
        CacheSegment<TTypeResolver, string> _animation;
        CacheSegment<TTypeResolver, string> _pName;
        /// <summary>
        /// sName, sSelf and sPos hold whole lists at slots 19, 27 and 28, and setting any of these
        /// properties replaces the cached list through Value.
        /// </summary>
        CacheSegment<TTypeResolver, List<string>> _sName;
        CacheSegment<TTypeResolver, string> _eName;
        CacheSegment<TTypeResolver, string> _pFromPos;
        CacheSegment<TTypeResolver, string> _pToPos;
        CacheSegment<TTypeResolver, List<bool>> _sSelf;
        CacheSegment<TTypeResolver, List<string>> _sPos;
        /// <summary>
        /// Expects originalBytes to begin at this object's header, since the last index is read 4
        /// bytes past its Offset before any slot is located.
        /// </summary>
        public CfgHealActionObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // The backing array is taken out because BinaryUtil.ReadInt32 works on a byte[]
            // reference plus an absolute position, not on the segment itself.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The parameter is reassigned to a child of the caller's tracker, so the field and
            // every segment created below share this object's own tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            this.__tracker = dirtyTracker;
            // The header holds the total size in its first 4 bytes and the last index in the next
            // 4, so Offset + 4 picks out the latter.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 35 is the highest index this type defines; comparing it with the stored last index
            // tells the helper which fixed-size slots need storage outside the original bytes.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 35, __elementSizes);
            // Each GetSegment call locates the bytes of one slot, taking the stored last index so
            // that a slot the binary lacks can be handled. The CacheSegment decodes its value only
            // when Value is first read.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._nextGameActionId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._levelCurveId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._nextGameActionIdOnFail = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._animation = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._pName = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // Slots 19, 27 and 28 are list-typed, so their CacheSegments resolve List<string> and
            // List<bool> formatters instead of the string one.
            this._sName = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            this._eName = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._pFromPos = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._pToPos = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._sSelf = new CacheSegment<TTypeResolver, List<bool>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._sPos = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Variable-length properties forward to their CacheSegment. A set stores the new value
        /// there and marks the shared tracker, and the bytes are produced later by Serialize.
        /// </summary>
        public override string id
        {
            get
            {
                return this._id.Value;
            }
            set
            {
                this._id.Value = (value);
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
                this._type.Value = (value);
            }
        }

        /// <summary>
        /// Fixed-size properties keep no cached copy: each get decodes from the buffer at the
        /// slot's offset and each set encodes into it, so repeated reads repeat the decoding.
        /// </summary>
        public override DateTime updatedAt
        {
            get
            {
                // Slot 2 is 12 bytes wide per __elementSizes. The helper is also handed
                // __extraFixedBytes for the case where the stored binary ends before this slot.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The set writes the value into the buffer and marks __tracker dirty, which is
                // what later makes Serialize rebuild instead of copying __originalBytes.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Slot numbers for fixed and variable fields interleave: deleted is 3, dataId is 4 and ver
        /// is 5. The accessor index, the __elementSizes entry and the Serialize call must agree on
        /// each number.
        /// </summary>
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
                return this._dataId.Value;
            }
            set
            {
                this._dataId.Value = (value);
            }
        }

        /// <summary>
        /// An int slot is 4 bytes wide, matching entry 5 of __elementSizes, so changing a
        /// property's type also means changing that width.
        /// </summary>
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

        /// <summary>
        /// position and actionType are enum-typed, and the layout reserves 4 bytes each for them at
        /// slots 6 and 7.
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

        /// <summary>
        /// Reads and writes use the GameActionType formatter from the resolver at slot 7; no
        /// conversion from int happens here.
        /// </summary>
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
                return this._nextGameActionId.Value;
            }
            set
            {
                this._nextGameActionId.Value = (value);
            }
        }

        public override string levelCurveId
        {
            get
            {
                return this._levelCurveId.Value;
            }
            set
            {
                this._levelCurveId.Value = (value);
            }
        }

        /// <summary>
        /// successChance and nextChance sit in adjacent 8-byte slots 10 and 11, and the helper
        /// locates each one by its own index.
        /// </summary>
        public override double successChance
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double nextChance
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// frequency is the 4-byte int at slot 12, placed between the doubles of slots 10 and 11
        /// and the bool at 13.
        /// </summary>
        public override int frequency
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Single-byte bool slots such as 13, 16 and 22 to 24 are the narrowest entries in
        /// __elementSizes.
        /// </summary>
        public override bool percolatePower
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string nextGameActionIdOnFail
        {
            get
            {
                return this._nextGameActionIdOnFail.Value;
            }
            set
            {
                this._nextGameActionIdOnFail.Value = (value);
            }
        }

        /// <summary>
        /// requiredStatus is read with the StatusEffect formatter at slot 15, which is given 4
        /// bytes in the layout.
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
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string animation
        {
            get
            {
                return this._animation.Value;
            }
            set
            {
                this._animation.Value = (value);
            }
        }

        public override string pName
        {
            get
            {
                return this._pName.Value;
            }
            set
            {
                this._pName.Value = (value);
            }
        }

        public override List<string> sName
        {
            get
            {
                return this._sName.Value;
            }
            set
            {
                this._sName.Value = (value);
            }
        }

        public override string eName
        {
            get
            {
                return this._eName.Value;
            }
            set
            {
                this._eName.Value = (value);
            }
        }

        /// <summary>
        /// pSpeed through pToSelf (slots 21 to 24) form a run of one double and three bools, which
        /// is 8 + 1 + 1 + 1 = 11 bytes per __elementSizes.
        /// </summary>
        public override double pSpeed
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pWait
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pFromSelf
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool pToSelf
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string pFromPos
        {
            get
            {
                return this._pFromPos.Value;
            }
            set
            {
                this._pFromPos.Value = (value);
            }
        }

        public override string pToPos
        {
            get
            {
                return this._pToPos.Value;
            }
            set
            {
                this._pToPos.Value = (value);
            }
        }

        /// <summary>
        /// A list of bools still counts as variable-length (width 0 at slot 27), so it goes through
        /// a CacheSegment rather than the fixed-property helpers.
        /// </summary>
        public override List<bool> sSelf
        {
            get
            {
                return this._sSelf.Value;
            }
            set
            {
                this._sSelf.Value = (value);
            }
        }

        public override List<string> sPos
        {
            get
            {
                return this._sPos.Value;
            }
            set
            {
                this._sPos.Value = (value);
            }
        }

        /// <summary>
        /// The last seven slots, 29 to 35, are all fixed-size: six doubles followed by one int,
        /// which is 6 × 8 + 4 = 52 bytes of the fixed layout.
        /// </summary>
        public override double range
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double aoeRange
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// healC, healPerc and healMissingPerc occupy slots 31, 32 and 33, each an 8-byte double
        /// read and written directly in the buffer.
        /// </summary>
        public override double healC
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double healPerc
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double healMissingPerc
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// randC is slot 34, the last double before the closing int.
        /// </summary>
        public override double randC
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// constant is slot 35, the highest index, matching the 35 passed to CreateExtraFixedBytes
        /// and WriteSize. Adding a field after it means raising those constants, the header size in
        /// Serialize and the length of __elementSizes together.
        /// </summary>
        public override int constant
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Returns true until any setter marks the tracker, based on the tracker's dirty flag.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the same slice that was passed to the constructor.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes the object at targetBytes[offset] and returns the number of bytes written.
        /// targetBytes is passed by ref because the helpers may replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The rewrite path runs when a setter has marked the tracker, or when fixed fields
            // live outside the original bytes; in either case the old layout cannot simply be
            // copied.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Skips the header, which is 8 bytes for size and last index plus a 4-byte offset
                // for each of the 36 slots: 8 + 4 × 36 = 152 bytes, filled in as fields are
                // written.
                offset += (8 + 4 * (35 + 1));
                // Each call writes one field at offset, records its position relative to
                // startOffset in that slot's header entry, and returns its length, so offset moves
                // past it. Slots are written in ascending order from 0 to 35.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-size fields are written from __originalBytes or __extraFixedBytes using
                // the same index they are read with, so values from earlier sets are carried over.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ActionPos>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.GameActionType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._nextGameActionId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref this._levelCurveId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref this._nextGameActionIdOnFail);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 17, ref this._animation);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 18, ref this._pName);
                // List slots take the same cache-segment path as strings, parameterised with their
                // list type so the matching formatter is resolved.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 19, ref this._sName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 20, ref this._eName);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 25, ref this._pFromPos);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 26, ref this._pToPos);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<bool>>(ref targetBytes, startOffset, offset, 27, ref this._sSelf);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 28, ref this._sPos);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 31, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 32, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The final slot, 35, ends the body; after this call, offset minus startOffset is
                // the full object length.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 35, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                // WriteSize fills the first 8 header bytes with the total length and 35 as the new
                // last index, and returns that length. For example, 300 bytes of fields after the
                // 152-byte header give a return value of 452.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 35);
            }
            else
            {
                // use original bytes
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

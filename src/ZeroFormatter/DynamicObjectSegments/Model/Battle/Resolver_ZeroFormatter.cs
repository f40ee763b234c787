/*
 * Converts CfgAddBuffAction objects to and from a ZeroFormatter binary layout, and on read returns
 * an object that reads fields from the stored bytes. The formatter's Serialize writes a 136-byte
 * header and then 32 fields at indexes 0 to 31. Deserialize reads only the leading size and wraps
 * the byte range in CfgAddBuffActionObjectSegment. That segment overrides every property: strings
 * and lists go through per-field caches built in its constructor, and fixed-size values are read
 * and written in place through ObjectSegmentHelper, sized by __elementSizes. A child DirtyTracker
 * shared by all accessors records edits, and the segment's own Serialize either copies the
 * original bytes whole or rebuilds the layout field by field, so each field index must agree
 * across both Serialize methods, the constructor, the accessors and the size table.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    /// <summary>
    /// Formatter for CfgAddBuffAction under a given type resolver; it keeps no fields of its own,
    /// writes the full layout of any instance and hands back a segment object on read.
    /// </summary>
    public class CfgAddBuffActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.CfgAddBuffAction>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public CfgAddBuffActionFormatter()
        {
        }

        /// <summary>
        /// Returns null to mark the encoding as variable in size; the byte count for each call is
        /// the value that Serialize returns instead.
        /// </summary>
        public override int? GetLength()
        {

            return null;
        }

        /// <summary>
        /// Writes value at offset, growing bytes through the ref parameter as the helpers need, and
        /// returns the number of bytes written, which callers use to advance past this object.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgAddBuffAction value)
        {
            // An instance produced by Deserialize is already a segment over its bytes, so it
            // serializes itself, and when nothing was edited that is a straight copy with no field
            // decoding.
            var byteSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (byteSegment != null)
            {
                return byteSegment.Serialize(ref bytes, offset);
            }

            // Null is encoded as the four-byte size -1, which Deserialize turns back into null; no
            // header or field data follows it.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Skips the header before writing fields: 4 bytes of total size, 4 bytes of last index
            // and 4 bytes per field offset, so with indexes 0 to 31 it is 8 + 32 × 4 = 136 bytes,
            // and the first field starts right after it.
            offset += 136;

            // Each helper call writes one field at the current offset through the resolver's
            // formatter for the given type and returns its length, which advances offset; it also
            // gets startOffset and the field index so the header slot for that index can be
            // filled.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            // DateTime, bool, int and the other fixed-size types go through the same helper; their
            // sizes must match the entries in __elementSizes at the same index, here 12 bytes at
            // index 2.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ActionPos>(ref bytes, startOffset, offset, 6, value.position);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.GameActionType>(ref bytes, startOffset, offset, 7, value.actionType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.nextGameActionId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.levelCurveId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 10, value.successChance);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 11, value.nextChance);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.frequency);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.percolatePower);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.nextGameActionIdOnFail);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 15, value.requiredStatus);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 16, value.holdGround);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.animation);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.pName);
            // Lists are written through the same helper, so the element encoding is whatever the
            // resolver's formatter for List<string> produces.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<string>>(ref bytes, startOffset, offset, 19, value.sName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 20, value.eName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 21, value.pSpeed);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.pWait);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 23, value.pFromSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 24, value.pToSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 25, value.pFromPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 26, value.pToPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<bool>>(ref bytes, startOffset, offset, 27, value.sSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<string>>(ref bytes, startOffset, offset, 28, value.sPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 29, value.range);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 30, value.aoeRange);
            // buffId at index 31 is the highest field; the 136-byte header above and the 31 passed
            // to WriteSize both follow from that being the last index.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 31, value.buffId);

            // WriteSize receives the start, the end and the last index 31, and its result is this
            // method's byte count; Deserialize later reads the size from the first four header
            // bytes and the segment reads the last index from the next four.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 31);
        }

        /// <summary>
        /// Reads only the header size and returns either null or a segment; no field is decoded
        /// here, and byteSize tells the caller how far to advance.
        /// </summary>
        public override global::Model.Battle.CfgAddBuffAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int32 at offset is the object's total byte size, header included, or -1
            // for a null written by Serialize.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the four-byte null marker was consumed, so byteSize reports 4 rather than
                // -1.
                byteSize = 4;
                return null;
            }

            // ArraySegment is a view over the same array, not a copy, so the returned object keeps
            // reading from bytes; its fixed-size properties decode from that array on every get.
            return new CfgAddBuffActionObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Subclass of CfgAddBuffAction returned by Deserialize; it overrides every property with
    /// accessors backed by the stored bytes and implements IZeroFormatterSegment so both formatters
    /// can serialize it through its own Serialize.
    /// </summary>
    public class CfgAddBuffActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgAddBuffAction, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The exact byte range of this object, header included, as passed in by Deserialize;
        /// fixed-size fields are read from it and the clean Serialize path copies it whole.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor and shared by every cache and fixed setter; its
        /// IsDirty decides which path Serialize takes.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index stored in the header of the original bytes; every helper call
        /// receives it alongside the field index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index, this type's last index 31 and __elementSizes; whenever
        /// it is non-null, Serialize rebuilds the layout instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// One cache per variable-length field, the strings and lists, 15 in all; fixed-size fields
        /// have no cache and go to the bytes on each access.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _nextGameActionId;
        CacheSegment<TTypeResolver, string> _levelCurveId;
        CacheSegment<TTypeResolver, string> _nextGameActionIdOnFail;
        CacheSegment<TTypeResolver, string> _animation;
        CacheSegment<TTypeResolver, string> _pName;
        CacheSegment<TTypeResolver, List<string>> _sName;
        CacheSegment<TTypeResolver, string> _eName;
        CacheSegment<TTypeResolver, string> _pFromPos;
        CacheSegment<TTypeResolver, string> _pToPos;
        CacheSegment<TTypeResolver, List<bool>> _sSelf;
        CacheSegment<TTypeResolver, List<string>> _sPos;
        CacheSegment<TTypeResolver, string> _buffId;

        /// <summary>
        /// Sets up the shared tracker, reads the stored last index and builds one cache per
        /// variable-length field; fixed-size fields need no setup beyond __extraFixedBytes.
        /// </summary>
        public CfgAddBuffActionObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ArraySegment.Array is a property and cannot be passed by ref, so it is copied into a
            // local for BinaryUtil.ReadInt32.
            var bufferReference = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The tracker passed in is replaced by a child tracker before anything uses it, and
            // the parameter is reassigned too, so every cache below reports to this object's own
            // tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Offset + 4 skips the size int at the start of the header; the second int is the last
            // field index present in the stored data.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bufferReference, originalBytes.Offset + 4);
            // Must run after __binaryLastIndex is set, since that value is one of its inputs;
            // __elementSizes is static, so it is already filled here even though it is declared at
            // the end of the class.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 31, __elementSizes);

            // Each cache gets its field's byte range, found by index through the header; the
            // indexes used here (0, 1, 4, 8, 9, 14, 17 to 20, 25 to 28 and 31) are exactly those
            // with size 0 in __elementSizes.
            this._id = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._nextGameActionId = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._levelCurveId = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._nextGameActionIdOnFail = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._animation = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._pName = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // sName at index 19 is the first list-typed cache; lists count as variable length like
            // strings and get no entry in the fixed size table.
            this._sName = new CacheSegment<TTypeResolver, List<string>>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            this._eName = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._pFromPos = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._pToPos = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._sSelf = new CacheSegment<TTypeResolver, List<bool>>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._sPos = new CacheSegment<TTypeResolver, List<string>>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
            // buffId uses index 31, the last one, matching the 31 passed to CreateExtraFixedBytes
            // and WriteSize.
            this._buffId = new CacheSegment<TTypeResolver, string>(this.__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 31, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Variable-length properties delegate both get and set to their cache; a value set here is
        /// what SerializeCacheSegment writes out when the segment is rebuilt.
        /// </summary>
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
        /// Fixed-size properties have no cache: each get decodes index 2 from __originalBytes or
        /// __extraFixedBytes, and each set writes through the same helper with the shared tracker;
        /// per __elementSizes this field takes 12 bytes.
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
        /// deleted lives at index 3 and takes a single byte per the size table, like the other bool
        /// fields.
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
                this._dataId.Value = value;
            }
        }

        /// <summary>
        /// ver at index 5 takes 4 bytes; it is read on every get, so repeated reads decode it each
        /// time.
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
        /// position is stored as a fixed 4-byte field at index 6, so it is read and set in place
        /// like the numbers around it.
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
        /// actionType at index 7 also takes 4 bytes per __elementSizes and is handled through the
        /// fixed-property helpers.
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
                this._nextGameActionId.Value = value;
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
                this._levelCurveId.Value = value;
            }
        }

        /// <summary>
        /// successChance at index 10 and nextChance at index 11 are 8-byte doubles read straight
        /// from the bytes.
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
        /// frequency at index 12 takes 4 bytes; percolatePower after it at index 13 takes 1.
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
                this._nextGameActionIdOnFail.Value = value;
            }
        }

        /// <summary>
        /// requiredStatus at index 15 is another 4-byte fixed field, sized to match the table entry
        /// at that index.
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

        /// <summary>
        /// holdGround at index 16 takes one byte; the setter marks the shared tracker through
        /// SetFixedProperty.
        /// </summary>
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
                this._animation.Value = value;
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
                this._pName.Value = value;
            }
        }

        /// <summary>
        /// sName at index 19 returns whatever list object the cache holds, and assigning a new list
        /// replaces the cache's Value.
        /// </summary>
        public override List<string> sName
        {
            get
            {
                return this._sName.Value;
            }
            set
            {
                this._sName.Value = value;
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
                this._eName.Value = value;
            }
        }

        /// <summary>
        /// pSpeed at index 21 is an 8-byte double; the three bools that follow use indexes 22 to 24
        /// at one byte each.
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

        /// <summary>
        /// pFromSelf at index 23 and pToSelf at index 24 sit between pWait and the two position
        /// strings at 25 and 26.
        /// </summary>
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
                this._pFromPos.Value = value;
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
                this._pToPos.Value = value;
            }
        }

        /// <summary>
        /// sSelf at index 27 and sPos at index 28 are the two list caches after sName.
        /// </summary>
        public override List<bool> sSelf
        {
            get
            {
                return this._sSelf.Value;
            }
            set
            {
                this._sSelf.Value = value;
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
                this._sPos.Value = value;
            }
        }

        /// <summary>
        /// range at index 29 and aoeRange at index 30 are the last fixed fields, 8 bytes each.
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
        /// buffId at index 31 is the final property and is served by the last cache built in the
        /// constructor.
        /// </summary>
        public override string buffId
        {
            get
            {
                return this._buffId.Value;
            }
            set
            {
                this._buffId.Value = value;
            }
        }

        /// <summary>
        /// Reports true only when the child tracker has seen no edit; unlike Serialize, it does not
        /// look at __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !(this.__tracker.IsDirty);
        }

        /// <summary>
        /// Returns the stored range itself, so the caller sees the same underlying array and header
        /// this segment reads from.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this object at offset in targetBytes and returns the byte count, either by
        /// rebuilding every field or by copying the stored range unchanged.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when the tracker is dirty or __extraFixedBytes exists; with neither, the
            // original bytes are already a complete encoding of the current values.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 136-byte header as the formatter's Serialize: 8 bytes of size and last
                // index plus 32 four-byte offset slots.
                offset += 136;

                // Variable fields are written from their caches, passed by ref so the helper can
                // update the cache field itself while writing.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed fields are taken from __originalBytes or __extraFixedBytes, the same
                // buffers the setters were given, with the tracker passed along.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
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
                // The list caches are written in index order with the strings, keeping offsets in
                // the header ascending.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 19, ref _sName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 20, ref _eName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 25, ref _pFromPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 26, ref _pToPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<bool>>(ref targetBytes, startOffset, offset, 27, ref _sSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 28, ref _sPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Index 31 is the last field written; the order of these calls matches the order
                // of the formatter's Serialize exactly.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 31, ref _buffId);

                // Same size step as the formatter's Serialize, so both paths produce a header
                // Deserialize and the constructor can read.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 31);
            }
            else
            {
                // Clean path: the stored range is copied as is into targetBytes at offset and its
                // length is returned, with no field decoded.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
        /// <summary>
        /// Byte size of each field by index, 32 entries for indexes 0 to 31; 0 marks a
        /// variable-length field held in a cache, and the rest match the type at that index, for
        /// example 12 for the DateTime at index 2, 1 for bool, 4 for int and 8 for double, so an
        /// entry must change whenever its field's type does.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8, 0 };
    }

}

#pragma warning restore 168
#pragma warning restore 219

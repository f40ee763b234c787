/*
 * Serializes the battle configuration types CfgAi and CfgBattleAction into an indexed binary
 * object layout, and reads them back as lazy views over the original byte buffer. Each formatter's
 * Serialize reserves a fixed header, writes the members in index order through
 * ObjectSegmentHelper, then finishes the header with WriteSize. Deserialize reads the leading size
 * int and wraps that byte range in an object segment instead of decoding the members.
 * CfgAiObjectSegment overrides every CfgAi property, so reads and writes go either to cached
 * variable-length values or directly to fixed positions in the buffer, and each access is given a
 * child DirtyTracker. When the segment is serialized again, it copies its original bytes unchanged
 * if nothing was modified and no extra fixed bytes exist; otherwise it rebuilds the layout member
 * by member.
 */
using System;
using System.Collections.Generic;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Formatter for CfgAi with ten members at indices 0 through 9; the same indices are used by
    /// CfgAiObjectSegment, so both classes must change together.
    /// </summary>
    public class CfgAiFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.CfgAi>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgAiFormatter() : base()
        {

        }

        /// <summary>
        /// Returns null because the encoded size depends on the string and dictionary contents, so
        /// the type has no fixed length.
        /// </summary>
        public override int? GetLength()
        {
            return default(int?);
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset; the ref array is passed to every
        /// helper so they can write into it.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgAi value)
        {
            {
                // A value that is already a segment from Deserialize writes itself, which lets it
                // take its direct-copy path; for a null value the cast also yields null, so null
                // falls through to the next check.
                var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
                if (segment != null)
                {
                    return segment.Serialize(ref bytes, offset);
                }
            }

            // Null is stored as a single int of -1 in place of the size, which is exactly what
            // Deserialize tests for, so it takes 4 bytes.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Reserves the header before any member data: 48 = 8 + 4 × 10, which fits two leading
            // 4-byte ints plus one 4-byte slot for each index 0 through 9.
            offset += 48;

            // Each call receives startOffset so it can reach the header, writes one member at the
            // current offset, and returns the bytes it used so offset moves past it; the calls
            // must stay in ascending index order.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, startOffset, offset, 6, value.characterClass);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 7, value.decisive);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 8, value.hpRemain);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.SkillType, int>>(ref bytes, startOffset, offset, 9, value.skillPriority);
            // WriteSize is given the final offset and the last index 9, and its result is what
            // this method returns.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 9);
        }

        /// <summary>
        /// Does not decode members: it returns a segment that reads them on demand from the given
        /// bytes.
        /// </summary>
        public override global::Model.Battle.CfgAi Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int of an encoded object is its total size, and -1 marks null; in that
            // case only the 4-byte marker was consumed, so byteSize is reset from -1 to 4.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            {
                // The ArraySegment refers to the caller's array rather than a copy and covers
                // exactly byteSize bytes from offset, header included.
                return new CfgAiObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }

    /// <summary>
    /// Lazy CfgAi backed by the serialized bytes; members are read from the buffer when accessed
    /// instead of being copied into fields.
    /// </summary>
    public class CfgAiObjectSegment<TTypeResolver> : global::Model.Battle.CfgAi, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte sizes by member index: nonzero entries line up with the fixed-size members
        /// (updatedAt 12, deleted 1, ver 4, characterClass 4, decisive and hpRemain 8), and zeros
        /// line up with the variable-length ones held in cache segments.
        /// </summary>
        static readonly int[] __elementSizes = new int[] {0, 0, 12, 1, 0, 4, 4, 8, 8, 0};

        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last member index recorded in the stored bytes, read from the header rather than assumed
        /// to be 9.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index against 9; when it is non-null, Serialize always
        /// rebuilds instead of direct copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Variable-length members (indices 0, 1, 4 and 9) each get a cache segment; the fixed-size
        /// members have no field and always go through the buffer.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.SkillType, int>> _skillPriority;


        public CfgAiObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Creates a child of the caller's tracker and reassigns the parameter, so all the
            // segment helpers below share this child.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index sits in the second int of the header, 4 bytes after the size int that
            // Deserialize read.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 9, __elementSizes);
            // Each cache segment starts from the byte slice GetSegment finds for its index; the
            // stored last index is passed so the helper can deal with indices beyond it.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._skillPriority = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.SkillType, int>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
        }
        /// <summary>
        /// Get and set both go through the cache segment, which is also what Serialize later writes
        /// for index 0.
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
        /// Fixed-size members are read from and written to their position each time, with
        /// __extraFixedBytes as the other source and the tracker passed along on both get and set.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// Index 4 is a string, so like id and type it goes through a cache segment instead of a
        /// fixed slot.
        /// </summary>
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

        public override int ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// Passes the CharacterClass type to the helper; its size entry in __elementSizes is 4, as
        /// for ver.
        /// </summary>
        public override global::Model.CharacterClass characterClass
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(this.__originalBytes, 6, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(this.__originalBytes, 6, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override double decisive
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(this.__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(this.__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override double hpRemain
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(this.__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(this.__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// Dictionary member at index 9, the last index, held in a cache segment like the strings.
        /// </summary>
        public override System.Collections.Generic.Dictionary<global::Model.SkillType, int> skillPriority
        {
            get
            {
                return this._skillPriority.Value;
            }
            set
            {
                this._skillPriority.Value = value;
            }
        }

        /// <summary>
        /// Direct copy depends only on the tracker here; Serialize also checks __extraFixedBytes
        /// before copying.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the whole original slice, header included, not only the member data.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Writes this object into targetBytes at offset and returns the byte count, choosing
        /// between a full rebuild and a raw copy.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when the tracker reports changes or extra fixed bytes exist; in every other
            // case the stored bytes are returned unchanged.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 48-byte header as CfgAiFormatter.Serialize, since the layout must match
                // what Deserialize expects.
                offset += 48;

                // Cache segments are passed by ref so the helper can replace the field while
                // writing; unchanged values can still be written from their original bytes.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed members are copied from the original buffer or the extra bytes via the
                // stored last index, not through the property getters.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.SkillType, int>>(ref targetBytes, startOffset, offset, 9, ref _skillPriority);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 9);
            }
            else
            {
                // Fast path: copies the original byte range as it is, so the output has the same
                // layout and size as the input.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Formatter for CfgBattleAction, with 31 members at indices 0 through 30 and the same null and
    /// segment handling as CfgAiFormatter.
    /// </summary>
    public class CfgBattleActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.CfgBattleAction>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgBattleActionFormatter() : base()
        {

        }

        public override int? GetLength()
        {
            return default(int?);
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgBattleAction value)
        {
            {
                var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
                if (segment != null)
                {
                    return segment.Serialize(ref bytes, offset);
                }
            }

            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header for 31 indices: 132 = 8 + 4 × 31, two leading ints plus one 4-byte slot per
            // index 0 through 30.
            offset += 132;

            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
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
            // List members are written through their own formatters like any other member; a list
            // counts as one index.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 19, value.sName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 20, value.eName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 21, value.pSpeed);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.pWait);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 23, value.pFromSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 24, value.pToSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 25, value.pFromPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 26, value.pToPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<bool>>(ref bytes, startOffset, offset, 27, value.sSelf);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 28, value.sPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 29, value.range);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 30, value.aoeRange);
            // Last index 30 must match the highest index written above, or the header will not
            // cover every member.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 30);
        }

        public override global::Model.Battle.CfgBattleAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Same null convention as CfgAiFormatter: -1 means null, and only 4 bytes are
            // consumed.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            {
                // Returns the lazy CfgBattleAction segment over the same array, sized by the
                // stored byteSize.
                return new CfgBattleActionObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }
}

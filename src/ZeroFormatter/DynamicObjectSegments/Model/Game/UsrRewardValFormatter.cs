/*
 * Writes a UsrRewardVal into ZeroFormatter's object layout and wraps stored bytes in a
 * UsrRewardValObjectSegment. The formatter's Serialize lays out a 44-byte header and then 9
 * properties by index. Its Deserialize returns the segment over that byte range. The segment
 * overrides every property: strings and the dictionary go through cache segments, while DateTime,
 * bool and int values are read and written by index through helpers. A shared tracker decides
 * whether serializing the segment copies the original bytes whole or rebuilds them in the
 * formatter's layout.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 162

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;


    public class UsrRewardValFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.UsrRewardVal>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrRewardValFormatter()
        {
        }


        /// <summary>
        /// Null, because the size depends on the strings and the dictionary.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.UsrRewardVal value)
        {
            // A segment from Deserialize serializes itself, which can copy its original bytes
            // untouched when nothing changed.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            // Null becomes a single Int32 of -1 taking 4 bytes, matching the check in Deserialize.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // The header has a 4-byte size, a 4-byte last index and a 4-byte offset for each of
            // indexes 0 to 8: 8 + 9 × 4 = 44. The segment's Serialize reserves the same 44 bytes.
            offset += 44; // skip fixed length properties

            // Properties are written in index order, and each call's byte count advances offset.
            // These indexes must agree with __elementSizes and with the indexes the object segment
            // uses.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0 /*id*/, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1 /*type*/, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2 /*updatedAt*/, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3 /*deleted*/, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4 /*createdAt*/, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5 /*cfgRewardValId*/, value.cfgRewardValId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 6 /*finishTime*/, value.finishTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 7 /*vals*/, value.vals);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8 /*currentPeriod*/, value.currentPeriod);

            // 8 is the last index written. The helper completes the header and returns the total
            // byte count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
        }

        public override global::Model.Game.UsrRewardVal Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A size field of -1 means null. byteSize becomes 4 so the caller steps over the
            // marker.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new UsrRewardValObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


    /// <summary>
    /// Presents a UsrRewardVal whose data stays in a byte range. Property overrides read from that
    /// range, and changes are tracked so Serialize knows whether the range is still current.
    /// </summary>
    public class UsrRewardValObjectSegment<TTypeResolver> : global::Model.Game.UsrRewardVal, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// A child of the tracker passed to the constructor. All cache segments and fixed-property
        /// helpers here receive it, and Serialize tests its IsDirty.
        /// </summary>
        readonly DirtyTracker __tracker;

        /// <summary>
        /// Byte width per property index for the fixed-length properties: 12 for each DateTime
        /// (indexes 2, 4, 6), 1 for the bool (3) and 4 for the int (8). A 0 marks the
        /// variable-length strings and dictionary (0, 1, 5, 7).
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 12, 0, 4 };

        /// <summary>
        /// The last index stored in the binary, which can be lower than 8 if the bytes hold fewer
        /// properties than this type declares.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Storage for fixed-length properties whose index is past __binaryLastIndex, sized from
        /// __elementSizes. When it is non-null, Serialize rebuilds instead of copying, because the
        /// original bytes lack those properties.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Variable-length properties are held in cache segments. The trailing numbers are their
        /// property indexes.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id; // 0
        CacheSegment<TTypeResolver, string> _type; // 1
        CacheSegment<TTypeResolver, string> _cfgRewardValId; // 5
        CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals; // 7

        public UsrRewardValObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            // readonly members
            __originalBytes = originalBytes;
            __tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The last index sits right after the 4-byte size at the start of the range.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // 8 is the last index this type knows. With __binaryLastIndex and __elementSizes, it
            // decides which fixed properties need storage outside the original bytes.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);


            // GetSegment takes each variable-length property's slice by its index. All four cache
            // segments share __tracker.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._cfgRewardValId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._vals = new CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));

        }

        /// <summary>
        /// Get and set go through the cache segment instead of the raw bytes. The same applies to
        /// type, cfgRewardValId and vals.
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

        public override System.DateTime updatedAt
        {
            get
            {
                // Fixed-length properties have no cache: each get goes through the helper by
                // index, with __extraFixedBytes covering indexes the binary lacks.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter passes __tracker along with the index, so the helper can record the
                // change against this object.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        public override System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string cfgRewardValId
        {
            get
            {
                return this._cfgRewardValId.Value;
            }
            set
            {
                this._cfgRewardValId.Value = value;
            }
        }

        public override System.DateTime finishTime
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Collections.Generic.Dictionary<global::Model.VarType, double> vals
        {
            get
            {
                return this._vals.Value;
            }
            set
            {
                this._vals.Value = value;
            }
        }

        public override int currentPeriod
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// True while the tracker is clean, meaning the original range can be reused as is.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the wrapped range itself, not a copy.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed when a property changed or when some fixed values live only in
            // __extraFixedBytes. Otherwise the original range is complete and current.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Uses the same 44-byte header and property order as
                // UsrRewardValFormatter.Serialize, so both paths produce one layout.
                offset += 44; // skip fixed length properties

                // Cache segments write their current values, and fixed-length properties are taken
                // by index from the original bytes or from __extraFixedBytes.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0 /*id*/, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1 /*type*/, ref this._type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5 /*cfgRewardValId*/, ref this._cfgRewardValId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 6, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, startOffset, offset, 7 /*vals*/, ref this._vals);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);

                // 8 matches the last index the formatter writes.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
            }
            else
            {
                // Copies the original range unchanged into targetBytes at offset.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 414
#pragma warning restore 162

/*
 * Presents a UsrInfo stored in a byte buffer, with two kinds of property. The fixed-width ones
 * (updatedAt, deleted, might, level, activeAt) are read and written through ObjectSegmentHelper on
 * each access. The strings and the vals dictionary each go through a CacheSegment built in the
 * constructor from that property's slice. All of them share one child dirty tracker. Serialize
 * copies the original bytes unchanged when the tracker is clean and no extra fixed bytes exist;
 * otherwise it rebuilds all fifteen properties, 0 to 14, in index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class UsrInfoObjectSegment<TTypeResolver> : global::Model.Multiplayer.UsrInfo, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per property index, with 0 for the properties held in CacheSegments. That
        /// gives 12 for each DateTime (2 and 12), 1 for the bool (3) and 4 for each int (10 and
        /// 11). Positions must match the indexes used by the accessors, Serialize and
        /// UsrInfoFormatter.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 0, 0, 12, 1, 0, 0, 0, 0, 0, 0, 4, 4, 12, 0, 0 };

        /// <summary>
        /// Refers to the caller's array without copying it; GetBufferReference hands it out and
        /// DirectCopyAll copies it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared with every CacheSegment; its IsDirty decides between direct copy
        /// and rebuild.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index as stored at bytes 4–7 of the buffer, passed to every helper call with the
        /// property index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built by CreateExtraFixedBytes from the stored last index, the schema last index and the
        /// size table; when it is non-null, Serialize rebuilds instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// These cache fields cannot be readonly, because Serialize passes them by ref outside the
        /// constructor.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrGameAccountId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _playerId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _allianceId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _alliance;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _allianceTag;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals;

        public UsrInfoObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;

            __originalBytes = originalBytes;
            // Both names end up on the child tracker. It must be set before the CacheSegments
            // below, which are created with __tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 14 is this type's last index, the same value Serialize reserves header slots for and
            // passes to WriteSize.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 14, __elementSizes);
            // GetSegment uses the stored last index to find each property's slice. Indexes 2, 3
            // and 10–12 are skipped because they are fixed-width and never cached.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _usrGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _playerId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _allianceId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _alliance = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _allianceTag = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _vals = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
        }
        public override string id
        {
            // Get and set pass straight to the cache's Value, which was created with the shared
            // tracker.
            get { return _id.Value; }
            set { _id.Value = value; }
        }
        public override string type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }
        public override System.DateTime updatedAt
        {
            // Fixed-width properties have no backing field; each access calls the helper with
            // index 2 and the same buffer, last index, extra bytes and tracker that Serialize
            // uses.
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override bool deleted
        {
            // Index 3 is the 1-byte bool from __elementSizes.
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override string usrGameAccountId
        {
            get { return _usrGameAccountId.Value; }
            set { _usrGameAccountId.Value = value; }
        }
        public override string playerId
        {
            get { return _playerId.Value; }
            set { _playerId.Value = value; }
        }
        public override string name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }
        public override string icon
        {
            get { return _icon.Value; }
            set { _icon.Value = value; }
        }
        public override string allianceId
        {
            get { return _allianceId.Value; }
            set { _allianceId.Value = value; }
        }
        public override string alliance
        {
            get { return _alliance.Value; }
            set { _alliance.Value = value; }
        }
        public override int might
        {
            // Indexes 10 and 11 are the two 4-byte ints.
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override int level
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.DateTime activeAt
        {
            // Index 12 is the second 12-byte DateTime.
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override string allianceTag
        {
            get { return _allianceTag.Value; }
            set { _allianceTag.Value = value; }
        }
        public override System.Collections.Generic.Dictionary<global::Model.VarType, double> vals
        {
            get { return _vals.Value; }
            set { _vals.Value = value; }
        }

        public bool CanDirectCopy()
        {
            // Checks only the tracker, whereas Serialize also rebuilds when __extraFixedBytes is
            // non-null.
            return !__tracker.IsDirty;
        }
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Either condition forces a rebuild; only a clean tracker with no extra fixed bytes
            // lets the original slice be copied whole.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                // The same 68-byte header (8 + 4 × 15) as UsrInfoFormatter, so both paths produce
                // one layout.
                offset += (8 + 4 * (14 + 1));
                // Calls run in index order and each adds its byte count to offset. Cache fields
                // are passed by ref so the helper can replace them.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-width values come from the original bytes or the extra fixed bytes, using
                // the arguments the property accessors use.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref this._playerId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref this._name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._icon);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._allianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref this._alliance);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 13, ref this._allianceTag);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, startOffset, offset, 14, ref this._vals);
                // WriteSize gets the start, end and last index 14, and its result is returned as
                // the bytes written.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 14);
            }
            else
            {
                // Copies the wrapped slice unchanged into targetBytes at offset and returns that
                // helper's byte count.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

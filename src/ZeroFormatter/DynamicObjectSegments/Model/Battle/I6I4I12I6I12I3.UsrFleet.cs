/*
 * Reads and writes Model.Battle.UsrFleet in ZeroFormatter's object layout: a header with the total
 * byte size, the last property index and one offset slot per index 0 through 10, followed by each
 * property's bytes in index order. The formatter encodes plain objects property by property. On
 * read it wraps the buffer in UsrFleetObjectSegment instead of copying values out. The segment
 * reads fixed-size properties from the buffer on each access, keeps strings in CacheSegment
 * fields, decodes pos once in its constructor, and records writes in a child DirtyTracker. Its
 * Serialize copies the original bytes when nothing was set and no extra fixed bytes exist, and
 * otherwise rebuilds the whole layout.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;

    public class UsrFleetFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.UsrFleet>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrFleetFormatter()
        {
        }

        /// <summary>
        /// Returns null because the encoded size depends on the strings and the nested pos value,
        /// so callers must rely on the byte count that Serialize returns.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.UsrFleet value)
        {
            // An instance that is already a segment, such as one returned by Deserialize,
            // serializes itself, so unchanged data can be block-copied instead of re-encoded.
            var seg = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (seg != null)
            {
                return seg.Serialize(ref bytes, offset);
            }
            else
            {
                // A null object is written as the length -1 in 4 bytes, and Deserialize turns that
                // marker back into null.
                if (value == null) { ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1); return 4; }
                var startOffset = offset;
                // Reserve the header before writing the body. 52 = 4 bytes of size + 4 bytes of
                // last index + 11 four-byte slots for indices 0 to 10. startOffset stays at the
                // header start so each helper call can record where its property begins.
                offset += 52;
                // Each call writes one property at offset, uses the index to pick its header slot
                // and returns the bytes it used. The calls must run in index order 0 through 10,
                // the same order the segment's Serialize uses.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.usrHeroId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Team>(ref bytes, startOffset, offset, 6, value.team);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 7, value.pos);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.count);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.cfgStageId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.usrStageId);
                // Completes the header with last index 10 and returns the byte count from
                // startOffset to the end of the last property, which becomes this method's result.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
            }
        }

        public override global::Model.Battle.UsrFleet Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int32 is the object's whole byte size, header included, or -1 for null. On
            // null, byteSize is set to 4 so the caller advances past the marker alone.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1) { byteSize = 4; return null; }
            // No property is decoded here. The ArraySegment wraps the caller's own array, so the
            // returned object reads from that same buffer when its properties are used.
            return new UsrFleetObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Subclasses UsrFleet so callers can treat it as an ordinary UsrFleet while every property
    /// override goes through the stored bytes.
    /// </summary>
    public class UsrFleetObjectSegment<TTypeResolver> : global::Model.Battle.UsrFleet, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per property index. 0 marks variable-length ones (the strings and pos), 12
        /// marks the DateTime fields, 1 marks deleted, and 4 marks team and count.
        /// CreateExtraFixedBytes uses these widths together with the last index 10.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 4, 0, 4, 0, 0 };
        readonly ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Last property index recorded in the stored bytes, which can differ from the 10 this
        /// class knows about.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Space for fixed-size values at indices the stored bytes lack. It is null when none are
        /// needed, and when it is not null Serialize rebuilds the object instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _usrHeroId;
        global::Model.Vector3MF _pos;
        CacheSegment<TTypeResolver, string> _cfgStageId;
        CacheSegment<TTypeResolver, string> _usrStageId;

        public UsrFleetObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var data = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild(); // chain parent
            // The last index is the second int32 of the header, right after the size.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
    
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);
        
            // Each string gets a CacheSegment over its byte range, so reads and writes go through
            // the cache and Serialize can re-encode it from there.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrHeroId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            // Unlike the other properties, pos is decoded into a plain field up front, so its
            // setter has to mark the tracker dirty itself.
            this._pos = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 7, __binaryLastIndex, __tracker);
            this._cfgStageId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._usrStageId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
        }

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
        public override DateTime updatedAt
        {
            get
            {
                // Fixed-size properties are not cached. Each get reads from the buffer, or from
                // __extraFixedBytes for an index past the stored last index. Each set writes to
                // the same place and goes through the tracker.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string usrHeroId
        {
            get
            {
                return _usrHeroId.Value;
            }
            set
            {
                _usrHeroId.Value = value;
            }
        }
        public override global::Model.Team team
        {
            get
            {
                // team is read and written like the other fixed-size properties, with a width of 4
                // per __elementSizes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.Team>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.Team>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::Model.Vector3MF pos
        {
            get
            {
                return _pos;
            }
            set
            {
                // This is needed because _pos is a plain field. Without it the tracker would stay
                // clean, Serialize would copy the old bytes, and the new position would be lost.
                __tracker.Dirty();
                _pos = value;
            }
        }
        public override int count
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string cfgStageId
        {
            get
            {
                return _cfgStageId.Value;
            }
            set
            {
                _cfgStageId.Value = value;
            }
        }
        public override string usrStageId
        {
            get
            {
                return _usrStageId.Value;
            }
            set
            {
                _usrStageId.Value = value;
            }
        }

        public bool CanDirectCopy()
        {
            // The result depends only on the tracker, so it turns false after any setter call,
            // even one that stores an equal value.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the shared original span itself, not a copy.
            return this.__originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when a property was set or when extra fixed bytes exist, because in either
            // case the original span no longer holds every value this object reports.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 52;
                // String slots are re-encoded from their caches, fixed slots are copied from the
                // buffer or the extra bytes, and pos is encoded from the current field. The
                // indices and their order must match the formatter's Serialize.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _usrHeroId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.Team>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 7, _pos);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _cfgStageId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 10, ref _usrStageId);
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 10);
            }
            else
            {
                // If nothing has changed, copy the original span, header included, byte for byte
                // into targetBytes.
                return ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

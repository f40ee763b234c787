/*
 * Serializes and deserializes CfgBaseDoc values with six members by index. These are the id and
 * type strings at 0 and 1, updatedAt at 2 (12 bytes), deleted at 3 (1 byte), the dataId string at
 * 4 and ver at 5 (4 bytes). The formatter writes a plain object behind a header, delegates to
 * segments and writes null as -1. Deserialize returns a CfgBaseDocObjectSegment over the caller's
 * bytes. That segment keeps the three strings in cache segments and reads the three fixed members
 * through ObjectSegmentHelper, all tied to one child dirty tracker. It copies its original bytes
 * on Serialize until something is dirty or extra fixed bytes exist.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using System;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class CfgBaseDocFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.CfgBaseDoc>
        where TTypeResolver : ITypeResolver, new()
    {

        public CfgBaseDocFormatter()
        {
        }

        /// <summary>
        /// Null marks the length as variable; the size is stored per object in its header.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.CfgBaseDoc value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                // An object that came from Deserialize writes itself, which can be a straight copy
                // of its original bytes.
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // A null value costs only the 4-byte -1 marker; no header or members follow.
                    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                }

                var startOffset = offset;
                // Header: 8 bytes plus 4 for each of indexes 0..5, so 8 + 4 * 6 = 32 bytes are
                // reserved before member data.
                offset += (8 + 4 * (5 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, ((global::Model.CfgBaseDoc)value).id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, ((global::Model.CfgBaseDoc)value).type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, ((global::Model.CfgBaseDoc)value).updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, ((global::Model.CfgBaseDoc)value).deleted);
                // dataId is a string at index 4 even though it comes after the two fixed members,
                // so index and write order follow member declaration, not kind.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, ((global::Model.CfgBaseDoc)value).dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, ((global::Model.CfgBaseDoc)value).ver);
                // Last index 5 matches what CfgBaseDocObjectSegment passes to
                // CreateExtraFixedBytes and WriteSize.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 5);
            }
        }

        public override global::Model.CfgBaseDoc Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is read first, because -1 here means the object was null and nothing else
            // follows.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Reports only the 4-byte marker as consumed so the caller's position stays
                // correct.
                byteSize = sizeof(int);
                return null;
            }

            // Wraps byteSize bytes from offset in the same array; members are not decoded here.
            return new CfgBaseDocObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class CfgBaseDocObjectSegment<TTypeResolver> : global::Model.CfgBaseDoc, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Sizes by index: strings at 0, 1 and 4 are variable (0); updatedAt takes 12, deleted 1
        /// and ver 4.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4 };
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index found in the buffer; compared with this type's last index 5 to build the
        /// extra fixed bytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// When not null, Serialize always rebuilds rather than copying the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        /// <summary>
        /// One cache segment per string member, all sharing __tracker.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;

        public CfgBaseDocObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Replaces the caller's tracker with a child, so every member helper below records
            // into __tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Read before CreateExtraFixedBytes and the GetSegment calls, which all depend on it.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 5, __elementSizes);
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // Index 4 is passed here, matching the dataId slot the formatter writes.
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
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
                // Fetched from the buffer or extra fixed bytes at index 5 on each get, with no
                // field caching the value.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // True until the tracker records a change; this check does not look at
            // __extraFixedBytes.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when changed or when extra fixed bytes exist; otherwise copy the original
            // range as is.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += (8 + 4 * (5 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Members are written in index order 0..5, mixing cache-segment strings and
                // fixed-length values.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize is given last index 5, and its result is returned as this object's
                // written size.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 5);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }


    }


}

/*
 * Converts PurchaseInfo objects to and from bytes. The formatter's Serialize passes objects that
 * are already segments to their own Serialize and writes -1 for null. Otherwise it writes five
 * fields by index behind a 28-byte header. Deserialize reads the size prefix and returns either
 * null or a PurchaseInfoObjectSegment over that byte range. The segment reads the three strings
 * through cache segments and time and status directly from the bytes, all sharing one child dirty
 * tracker. It copies its bytes unchanged on Serialize unless something was set or extra fixed
 * bytes exist.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    using global::Model.Game;
    using PurchaseStatus = global::Model.PurchaseStatus;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;
    using System;
    public class PurchaseInfoFormatter<TTypeResolver> : Formatter<TTypeResolver, PurchaseInfo>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public PurchaseInfoFormatter()
        {
        }
        /// <summary>
        /// Null tells callers the encoded length varies per object.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
        public override int Serialize(ref byte[] bytes, int offset, PurchaseInfo value)
        {
            // Checked before null so a previously deserialized object keeps its own path and can
            // copy its bytes directly; a null value simply fails this cast.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // A size of -1 marks null and takes only the 4 bytes of the marker.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header for indices 0..4: 4-byte size, 4-byte last index and five 4-byte offsets, 8 +
            // 5 × 4 = 28.
            offset += 28;
            // Each field is written by its type's formatter and its position stored under its
            // index; order must follow the indices.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.cfgIapPackageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 1, value.time);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, PurchaseStatus>(ref bytes, startOffset, offset, 2, value.status);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 3, value.store);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.orderId);
            // Writes the total size and last index 4 into the header and returns the full byte
            // count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 4);
        }
        public override PurchaseInfo Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int32 is the object's total size including the header, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // For null only the marker itself is consumed, so the caller advances 4 bytes.
                byteSize = 4;
                return null;
            }
            // No fields are decoded here; the segment works over the byteSize bytes at offset in
            // the caller's array.
            return new PurchaseInfoObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
    public class PurchaseInfoObjectSegment<TTypeResolver> : PurchaseInfo, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        CacheSegment<TTypeResolver, string> _cfgIapPackageId;
        CacheSegment<TTypeResolver, string> _store;
        CacheSegment<TTypeResolver, string> _orderId;
        public PurchaseInfoObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 4 is this type's last index, compared with the stored one to see whether fixed
            // fields are missing.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 4, __elementSizes);
            // The three strings at indices 0, 3 and 4 get cache segments; time and status stay in
            // the bytes.
            this._cfgIapPackageId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, __tracker));
            this._store = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 3, this.__binaryLastIndex, __tracker));
            this._orderId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, this.__binaryLastIndex, __tracker));
        }
        public override string cfgIapPackageId { get { return _cfgIapPackageId.Value; } set { _cfgIapPackageId.Value = value; } }
        public override DateTime time { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 1, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 1, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
        public override PurchaseStatus status { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, PurchaseStatus>(__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, PurchaseStatus>(__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
        public override string store { get { return _store.Value; } set { _store.Value = value; } }
        public override string orderId { get { return _orderId.Value; } set { _orderId.Value = value; } }
        /// <summary>
        /// Sizes by index: DateTime 12 bytes, PurchaseStatus 4, strings 0 as variable length.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 12, 4, 0, 0 };
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when extra fixed bytes exist or anything was set; otherwise copy the
            // original range.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 28-byte header as the formatter writes, so both paths produce the same
                // layout.
                offset += 28;
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _cfgIapPackageId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 1, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, PurchaseStatus>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 3, ref _store);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _orderId);
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 4);
            }
            else
            {
                // Returns the length of the copied original range.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

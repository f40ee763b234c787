/*
 * Wraps a serialized CfgCorrelation record so that its fields are read from and written to the
 * original byte slice instead of being decoded up front. The constructor reads the record's stored
 * last index and prepares fixed-length fallback bytes. It also wraps each variable-length field
 * (three strings and two nested dictionaries) in a cache segment. The fixed-length fields
 * updatedAt, deleted and ver are not held in fields; ObjectSegmentHelper reads and writes them at
 * their index on every access. Every field shares one child dirty tracker, and Serialize uses it
 * to choose between copying the original bytes unchanged and rebuilding the record field by field
 * in index order 0 to 7.
 */
#pragma warning disable 162

using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Segments;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Overrides every CfgCorrelation property so that reads and writes go to the serialized bytes;
    /// TTypeResolver supplies the formatters that the helper calls use for each field type.
    /// </summary>
    public class CfgCorrelationObjectSegment<TTypeResolver> : global::Model.Item.CfgCorrelation, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per field index 0..7: 12 for the DateTime at 2, 1 for the bool at 3, 4 for
        /// the int at 5, and 0 for the strings and dictionaries, which are variable length.
        /// Changing a field's type or index means changing this table to match.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 0, 4, 0, 0 };
        /// <summary>
        /// The slice this object was built over; it refers to the caller's array rather than a
        /// copy, and fixed-length getters read from it on every call, so that array must stay
        /// unchanged while this object is in use.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index actually present in the serialized data, read from the header. Every
        /// helper call receives it along with the index it works on.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index, this type's last index 7 and __elementSizes. Serialize
        /// rebuilds instead of copying whenever this is non-null.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _dataId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>> _expCorrelation;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>> _costCorrelation;

        public CfgCorrelationObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            // The array is copied into a local because BinaryUtil.ReadInt32 takes it by ref.
            var __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is reassigned so that the field below stores a child of the passed
            // tracker, not the parent itself.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // The last index is the second int of the header, four bytes after the total size that
            // begins the slice.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, CfgCorrelationObjectSegment<TTypeResolver>.__elementSizes);
            // Cache segments are created only for the variable-length indexes 0, 1, 4, 6 and 7,
            // each over the bytes that GetSegment finds for its index; indexes 2, 3 and 5 are
            // served straight from the bytes by the fixed-property helpers.
            this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._expCorrelation = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._costCorrelation = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
        }

        public override global::System.String id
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

        public override global::System.String type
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

        public override global::System.DateTime updatedAt
        {
            get
            {
                // Reads the 12-byte DateTime at index 2 on each call, with both the original bytes
                // and the extra fixed bytes passed in; nothing is cached in this object.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Boolean deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // Writes go through the helper together with the tracker, the same tracker that
                // Serialize checks before deciding to copy.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String dataId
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

        public override global::System.Int32 ver
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>> expCorrelation
        {
            get
            {
                // Returns the cached outer dictionary, keyed by ItemType, whose values are inner
                // dictionaries from ItemType to float.
                return this._expCorrelation.Value;
            }

            set
            {
                this._expCorrelation.Value = value;
            }
        }

        public override global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>> costCorrelation
        {
            get
            {
                return this._costCorrelation.Value;
            }

            set
            {
                this._costCorrelation.Value = value;
            }
        }


        /// <summary>
        /// Reports true only while the tracker shows no change; it checks only the tracker, while
        /// Serialize also rebuilds when __extraFixedBytes is non-null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the original slice itself, so the caller shares this object's backing array.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The record is rebuilt when the tracker is dirty or __extraFixedBytes exists;
            // otherwise the else branch copies the original bytes verbatim.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header before any field is written: 40 = 4 (size) + 4 (last index)
                // + 8 × 4, one offset for each index 0..7.
                offset += 40;
                // Each helper writes one field at offset, records its position relative to
                // startOffset under its index, and returns the bytes written. The calls must
                // therefore stay in index order, and each result must be added to offset.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(ref targetBytes, startOffset, offset, 6, ref this._expCorrelation);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(ref targetBytes, startOffset, offset, 7, ref this._costCorrelation);
                // Fills in the header with the total length offset - startOffset and last index 7,
                // and returns that length as the number of bytes written.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
            }
            else
            {
                // For an unchanged object, the original slice is copied into targetBytes at offset
                // and its length is returned.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

#pragma warning restore 162

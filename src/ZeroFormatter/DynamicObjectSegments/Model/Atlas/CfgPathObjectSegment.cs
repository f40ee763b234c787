/*
 * Gives typed, overridable access to a CfgPath that is still held as a serialized ZeroFormatter
 * object, and writes it back out. The constructor reads the stored last index from the buffer and
 * builds one cache segment per string element (indices 0, 1, 4, 6, 7, 8). The DateTime, Boolean,
 * Int32 and Single elements (indices 2, 3, 5, 9) go through ObjectSegmentHelper on every get and
 * set. All of them share one child dirty tracker. Serialize either copies the original bytes
 * unchanged or rebuilds the object element by element in index order.
 */
using System;
using Model.Atlas;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    /// <summary>
    /// Each property is bound to a fixed element index, and those numbers must stay in step with
    /// __elementSizes and with the Serialize sequence below.
    /// </summary>
    public class CfgPathObjectSegment<TTypeResolver> : CfgPath, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The whole serialized object, starting at its size header; the ArraySegment refers to the
        /// caller's array, and GetBufferReference and DirectCopyAll hand it back as is.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor and shared with every cache segment and
        /// fixed-property call; its IsDirty decides whether Serialize may copy the original bytes.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest element index recorded in the stored bytes, read from the Int32 right after the
        /// size; every GetSegment and fixed-property call is given it.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes; whenever it is not null, Serialize takes the rebuilding
        /// path even with a clean tracker.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Cache segments for the six string elements, each built over that element's stored bytes
        /// and bound to __tracker; Serialize passes them by ref to the helper.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _name;
        CacheSegment<TTypeResolver, string> _from;
        CacheSegment<TTypeResolver, string> _to;

        /// <summary>
        /// The steps run in order: the last index must be read before CreateExtraFixedBytes and the
        /// GetSegment calls, because all of them take it.
        /// </summary>
        public CfgPathObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Changes on this object are tracked under a child of the caller's tracker; the
            // parameter is overwritten with the child, and all later calls use the field.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Offset + 4 skips the Int32 size, which the formatter's Deserialize reads at the
            // start of the same bytes.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // 9 is this class's highest index, and __elementSizes gives each element's width; the
            // static table is already set here because static initialisers run before any instance
            // constructor.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 9, __elementSizes);
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // Indices 2 and 3 are skipped because those elements are fixed-length and have no
            // cache segment.
            this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._from = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._to = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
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

        /// <summary>
        /// Fixed-length elements are not cached in this class: each get and set calls
        /// ObjectSegmentHelper with index 2 (12 bytes wide per __elementSizes) plus the shared
        /// buffers and tracker.
        /// </summary>
        public override DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override Boolean deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        public override Int32 ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                _name.Value = value;
            }
        }

        public override string from
        {
            get
            {
                return _from.Value;
            }
            set
            {
                _from.Value = value;
            }
        }

        public override string to
        {
            get
            {
                return _to.Value;
            }
            set
            {
                _to.Value = value;
            }
        }

        public override Single dist
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Single>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Single>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        #region IZeroFormatterSegment

        /// <summary>
        /// Byte width per element index, with 0 marking a variable-length string: DateTime at 2
        /// takes 12, Boolean at 3 takes 1, Int32 at 5 and Single at 9 take 4; its ten entries match
        /// last index 9.
        /// </summary>
        static readonly Int32[] __elementSizes = new Int32[]{0,0,12,1,0,4,0,0,0,4};
        /// <summary>
        /// Looks only at the tracker; unlike Serialize, it ignores __extraFixedBytes.
        /// </summary>
        public Boolean CanDirectCopy()
        {
			return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the stored bytes as they were read, without any edits made through the
        /// properties.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset; targetBytes is passed by ref, so the
        /// helpers can replace the array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
	        // A rebuild is needed when the tracker is dirty or extra fixed bytes exist; otherwise
	        // the stored bytes are already the exact output.
	        if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
	        {
		        var startOffset = offset;
		        // Reserves the header: 48 = 4 for the size + 4 for the last index + 4 × 10 element
		        // offsets for indices 0..9. Adding a property means changing this, the call list
		        // and WriteSize's last index together.
		        offset += 48 ;
		        // Each helper writes one element at offset, is given startOffset and its index so
		        // it can fill that index's slot in the reserved header, and returns the bytes it
		        // used; calls stay in ascending index order.
		        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Boolean>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Int32>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref this._name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._from);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._to);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Single>(ref targetBytes, startOffset, offset, 9, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                // Fills in the total size and last index 9 and returns the size; for example, a
                // 48-byte header plus 60 bytes of elements returns 108.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 9);
	        }
	        else
	        {
		        // The tracker is clean and there are no extra bytes, so the original segment is
		        // copied verbatim and its length returned.
		        return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
	        }
        }

        #endregion
    }
}

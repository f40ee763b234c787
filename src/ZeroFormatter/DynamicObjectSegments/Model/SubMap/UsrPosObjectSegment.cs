/*
 * Presents a serialized UsrPos record as a live object backed by the byte slice it was read from,
 * reading members on demand and rebuilding the encoding only when needed. The constructor reads
 * the stored last slot index from the header. It wraps the string slots 0, 1, 5, 6 and 14 in
 * CacheSegment instances and deserializes the map-point and vector slots 7 to 10 and 15 at once.
 * The fixed-size slots 2, 3, 4, 11, 12 and 13 have no backing field, so each getter and setter
 * calls ObjectSegmentHelper with the original bytes and __extraFixedBytes. All members share one
 * child DirtyTracker, and Serialize checks its state to choose between copying the original bytes
 * as they are and rebuilding the record slot by slot.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    /// <summary>
    /// Overrides the UsrPos properties with slot-backed accessors, and every helper and
    /// CacheSegment here is given TTypeResolver as its resolver type.
    /// </summary>
    public class UsrPosObjectSegment<TTypeResolver> : global::Model.SubMap.UsrPos, global::ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slice the record was decoded from; fixed-slot reads, GetBufferReference and the
        /// direct-copy branch of Serialize all read from it.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// A child of the tracker handed to the constructor; every cache segment and helper call
        /// receives it, and the object-valued setters call Dirty on it directly.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The highest slot index present in the stored bytes, read from the header; it is passed
        /// to every slot lookup and to CreateExtraFixedBytes together with the requested index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from __binaryLastIndex, the highest index 15 and __elementSizes; whenever it is
        /// non-null Serialize takes the rebuild branch, and the fixed-slot getters and setters
        /// receive it along with the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Holds one entry for each slot index from 0 to 15. The non-zero entries sit exactly at 2,
        /// 3, 4, 11, 12 and 13, which are the indexes read through GetFixedProperty, and zero marks
        /// a slot handled as a segment.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 0, 4, 12, 12, 0, 0 };

        /// <summary>
        /// String slots wrapping their original byte ranges; assignment goes through the wrapper's
        /// Value, and Serialize passes each one by ref to SerializeCacheSegment.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _planetId;
        /// <summary>
        /// Object-valued slots deserialized once in the constructor; their setters mark the tracker
        /// before replacing the reference, and only assignment through those setters does so.
        /// </summary>
        global::Model.MapPoint2MF _from;
        global::Model.MapPoint2MF _to;
        global::Model.Vector3MF _fromPhy;
        global::Model.Vector3MF _toPhy;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cellId;
        global::Model.Vector3MF _forward;

        /// <summary>
        /// The order of steps matters here: the last index must be read from the header before
        /// CreateExtraFixedBytes and before every GetSegment or DeserializeSegment call, because
        /// each of them takes it as an argument.
        /// </summary>
        public UsrPosObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            // ReSharper disable once RedundantNameQualifier
            // ReSharper disable once RedundantCast
            this.__originalBytes = originalBytes;
            // Replaces the parameter as well, so the new child tracker, not the caller's, is the
            // one stored and shared by every member below.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Reads the 32-bit value four bytes into the slice, after the first header int; for a
            // slice starting at offset 100 the read happens at 104.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Passes 15, the highest slot index this type uses.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 15, __elementSizes);
            // Slot 0's byte range is looked up and wrapped here, and the same pattern follows for
            // slots 1, 5, 6 and 14.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, this.__tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, this.__binaryLastIndex, this.__tracker));
            this._serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, this.__binaryLastIndex, this.__tracker));
            this._planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, this.__binaryLastIndex, this.__tracker));
            // Slots 7 to 10 and 15 are deserialized now into values held in fields, so their
            // getters below do no further decoding.
            this._from = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 7, this.__binaryLastIndex, this.__tracker);
            this._to = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 8, this.__binaryLastIndex, this.__tracker);
            this._fromPhy = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 9, this.__binaryLastIndex, this.__tracker);
            this._toPhy = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 10, this.__binaryLastIndex, this.__tracker);
            this._cellId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, this.__binaryLastIndex, this.__tracker));
            this._forward = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 15, this.__binaryLastIndex, this.__tracker);
        }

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
        /// Fixed slots have no backing field: each read and write goes through ObjectSegmentHelper
        /// with slot index 2, the original bytes and __extraFixedBytes, so changing the index would
        /// point this property at another member's bytes.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override global::System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string serverId
        {
            get
            {
                return this._serverId.Value;
            }
            set
            {
                this._serverId.Value = value;
            }
        }

        public override string planetId
        {
            get
            {
                return this._planetId.Value;
            }
            set
            {
                this._planetId.Value = value;
            }
        }

        public override global::Model.MapPoint2MF from
        {
            get
            {
                return this._from;
            }
            set
            {
                // Dirty is called before the assignment so that the next Serialize rebuilds the
                // record instead of copying the original bytes, which still hold the old point.
                __tracker.Dirty();
                this._from = value;
            }
        }

        public override global::Model.MapPoint2MF to
        {
            get
            {
                return this._to;
            }
            set
            {
                __tracker.Dirty();
                this._to = value;
            }
        }

        public override global::Model.Vector3MF fromPhy
        {
            get
            {
                return this._fromPhy;
            }
            set
            {
                __tracker.Dirty();
                this._fromPhy = value;
            }
        }

        public override global::Model.Vector3MF toPhy
        {
            get
            {
                return this._toPhy;
            }
            set
            {
                __tracker.Dirty();
                this._toPhy = value;
            }
        }

        /// <summary>
        /// Slot 11 is the only entry of __elementSizes with the value 4, and the helper is given
        /// that same index to find it.
        /// </summary>
        public override global::Model.PosType posType
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.PosType>(this.__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.PosType>(this.__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override global::System.DateTime startedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override global::System.DateTime finishedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string cellId
        {
            get
            {
                return this._cellId.Value;
            }
            set
            {
                this._cellId.Value = value;
            }
        }

        public override global::Model.Vector3MF forward
        {
            get
            {
                return this._forward;
            }
            set
            {
                __tracker.Dirty();
                this._forward = value;
            }
        }

        /// <summary>
        /// True only while no tracked change has been recorded; unlike Serialize, it does not check
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the slice the object was built from, even after members have been changed.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset; targetBytes is passed by ref, so the
        /// helpers may substitute a larger array and the caller will see it.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when anything has changed or when __extraFixedBytes exists; otherwise the
            // stored encoding is reused verbatim.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Skips 4 * 18 = 72 bytes before the first member, so with an offset of 10 the
                // members start at 82; WriteSize later receives startOffset and the final offset.
                offset += 4 * 18;
                // Each call gets startOffset, the current offset and its slot index, and returns
                // the bytes it wrote, which advances offset; the slots are written in ascending
                // index order from 0 to 15.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed slots receive the same original bytes, last index, __extraFixedBytes and
                // tracker that GetFixedProperty uses, plus the output position.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref this._serverId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref this._planetId);
                // Object slots are written from the current field values, so a reference replaced
                // through a setter is what gets encoded.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 7, (this._from));
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 8, (this._to));
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 9, (this._fromPhy));
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 10, (this._toPhy));
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.PosType>(ref targetBytes, startOffset, offset, 11, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 12, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 13, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref this._cellId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 15, (this._forward));
                // Passes 15 rather than __binaryLastIndex, along with the span from startOffset to
                // offset, and its result becomes the method's return value.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 15);
            }
            else
            {
                // On the unchanged path, copies the original slice into targetBytes at offset and
                // returns whatever DirectCopyAll reports.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

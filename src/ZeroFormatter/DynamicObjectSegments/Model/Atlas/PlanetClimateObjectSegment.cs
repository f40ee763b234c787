/*
 * Presents serialized PlanetClimate bytes as a PlanetClimate whose overridden properties read and
 * write the buffer through ObjectSegmentHelper. The four fixed-width elements at indices 0–3 are
 * accessed on every get and set. Only the dictionary at index 4 is wrapped in a cache segment. All
 * of them share one child dirty tracker, which, together with the extra fixed bytes, decides
 * whether Serialize copies the original buffer or rewrites the object element by element.
 */
using System;
using Model;
using Model.Atlas;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class PlanetClimateObjectSegment<TTypeResolver> : PlanetClimate, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The serialized object, starting at its size header; it shares the caller's array and is
        /// returned unchanged by GetBufferReference.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index recorded in the stored bytes, read from the Int32 after the size.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// A non-null result of CreateExtraFixedBytes makes Serialize rebuild even when the tracker
        /// is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only the Dictionary element has a cache segment, bound to __tracker like the
        /// fixed-property calls.
        /// </summary>
        CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<VarType,Double>> _vals;

        public PlanetClimateObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Every element uses this child tracker, so one IsDirty check covers all five
            // properties.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // 4 is this class's last index; __elementSizes is a static field, initialised before
            // any instance constructor runs.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
            // The last index read above must already be set, because GetSegment takes it to locate
            // element 4.
            this._vals = new CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<VarType,Double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// PlanetStatus is stored as a fixed 4-byte element at index 0, per __elementSizes.
        /// </summary>
        public override PlanetStatus status
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, PlanetStatus>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, PlanetStatus>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override Single chance
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Single>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Single>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override Int32 durationMin
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Int32>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Int32>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override Int32 durationMax
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, Int32>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, Int32>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Get and set pass through _vals.Value, and Serialize later writes whatever that cache
        /// segment holds.
        /// </summary>
        public override System.Collections.Generic.Dictionary<VarType,Double> vals
        {
            get
            {
                return _vals.Value;
            }
            set
            {
                _vals.Value = value;
            }
        }

        #region IZeroFormatterSegment

        /// <summary>
        /// Widths for indices 0..4: the enum, the Single and the two Int32s take 4 bytes each, and
        /// 0 marks the variable-length dictionary.
        /// </summary>
        static readonly Int32[] __elementSizes = new Int32[]{4,4,4,4,0};
        /// <summary>
        /// Reports only the tracker state; Serialize also rebuilds when __extraFixedBytes is set.
        /// </summary>
        public Boolean CanDirectCopy()
        {
			return !this.__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the bytes written at offset; targetBytes is passed by ref, so the helpers can
        /// replace the array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
	        if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
	        {
		        var startOffset = offset;
		        // 28 = 4 for the size + 4 for the last index + 4 × 5 offsets, the same header the
		        // formatter reserves.
		        offset += 4 * 7;
                // Elements are written in ascending index order, and each helper returns the bytes
                // it used; for example, the four 4-byte fixed elements add 16 bytes after the
                // 28-byte header, before the dictionary.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, PlanetStatus>(ref targetBytes, startOffset, offset, 0, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Single>(ref targetBytes, startOffset, offset, 1, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Int32>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, Int32>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<VarType,Double>>(ref targetBytes, startOffset, offset, 4, ref this._vals);
                // Completes the header with the total size and last index 4, and returns that
                // size.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 4);
	        }
	        else
	        {
		        // The object is unchanged and has no extra bytes, so the original segment is
		        // copied as is.
		        return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
	        }
        }

        #endregion
    }
}

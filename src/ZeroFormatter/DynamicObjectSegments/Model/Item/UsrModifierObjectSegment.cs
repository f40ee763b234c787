/*
 * Presents serialized UsrModifier bytes as a live UsrModifier without decoding them up front. The
 * constructor reads the header and wraps the four variable-length fields (indexes 0, 1, 5 and 7)
 * in CacheSegment objects. The five fixed-size fields go through ObjectSegmentHelper by index on
 * every get or set. All accessors share one child DirtyTracker. Serialize consults that tracker
 * and __extraFixedBytes to choose between copying the original bytes whole and rebuilding the
 * object from its current values.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class UsrModifierObjectSegment<TTypeResolver> : global::Model.Item.UsrModifier, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slice holding exactly this object, as sized by Deserialize. Fixed-field accessors
        /// are given it, and the unchanged path of Serialize copies it whole.
        /// </summary>
        private readonly global::System.ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index recorded in the bytes, taken from the second header int. It is
        /// compared against this type's own last index 8 when __extraFixedBytes is built.
        /// </summary>
        private readonly int __binaryLastIndex;
        /// <summary>
        /// Built by CreateExtraFixedBytes from __binaryLastIndex, 8 and __elementSizes. Whenever it
        /// is non-null, Serialize rebuilds instead of copying the original bytes.
        /// </summary>
        private readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Cached fields are exactly those whose __elementSizes entry is 0 (indexes 0, 1, 5 and 7),
        /// the ones with no fixed width.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgModifierId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals;

        public UsrModifierObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes) { unchecked
        {
            {
                var data = originalBytes.Array;
                __originalBytes = originalBytes;
                // Creates a child tracker for this object. Assigning it back to the parameter
                // changes only the local copy; __tracker is the reference everything else uses.
                __tracker = dirtyTracker = dirtyTracker.CreateChild();
                // Reads at Offset + 4, skipping the 4-byte total length that comes first in the
                // header.
                __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
                // __elementSizes is static, so it is initialized before any instance constructor
                // runs, even though it is declared at the end of the class.
                __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);
                // Each CacheSegment receives the byte slice GetSegment locates for its index, plus
                // the shared tracker. The indexes here must match the ones the formatter writes.
                this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
                this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
                this._cfgModifierId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
                this._vals = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            }
        }}

        public override string id {
            get { unchecked {
                return _id.Value;
            }}
            set { unchecked {
                _id.Value = value;
            }}
        }

        public override string type {
            get { unchecked {
                return _type.Value;
            }}
            set { unchecked {
                _type.Value = value;
            }}
        }

        public override global::System.DateTime updatedAt {
            get { unchecked {
                // updatedAt is index 2, a 12-byte fixed field per __elementSizes[2]. The helper is
                // given the stored last index and the extra buffer along with the index.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override bool deleted {
            get { unchecked {
                // deleted is index 3 and takes a single byte.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>( __originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>( __originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override global::System.DateTime createdAt {
            get { unchecked {
                // createdAt is index 4, another 12-byte DateTime slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override string cfgModifierId {
            get { unchecked {
                return _cfgModifierId.Value;
            }}
            set { unchecked {
                _cfgModifierId.Value = value;
            }}
        }

        public override global::Model.ModifierType modifierType {
            get { unchecked {
                // The enum modifierType is index 6 and takes 4 bytes per __elementSizes[6].
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ModifierType>( __originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ModifierType>( __originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override global::System.Collections.Generic.Dictionary<global::Model.VarType, double> vals {
            get { unchecked {
                // vals is index 7, variable-length, so it lives in a CacheSegment like the strings
                // rather than in a fixed slot.
                return _vals.Value;
            }}
            set { unchecked {
                _vals.Value = value;
            }}
        }

        public override int weight {
            get { unchecked {
                // weight is index 8, the last one, which is why 8 appears in the constructor and
                // in WriteSize.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>( __originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>( __originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public bool CanDirectCopy() { unchecked {
            // Tests only the tracker. Serialize additionally rebuilds when __extraFixedBytes is
            // non-null, so a true here does not by itself mean Serialize copies.
            return !__tracker.IsDirty;
        }}

        public global::System.ArraySegment<byte> GetBufferReference() { unchecked {
            // Returns the slice itself; its array is the same one this object reads from.
            return __originalBytes;
        }}

        public int Serialize(ref byte[] targetBytes, int offset) { unchecked {
            // Rebuilds when extra fixed bytes exist or the tracker is dirty. Otherwise the
            // original bytes still describe every field.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 44-byte header as UsrModifierFormatter (8 bytes plus nine 4-byte slots), so
                // both writers produce one layout.
                offset += 44;
                // Cached fields serialize from their CacheSegment, passed by ref. Fixed fields are
                // handed __originalBytes, __extraFixedBytes and the tracker to find their current
                // value.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>( ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>( ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>( ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 5, ref _cfgModifierId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ModifierType>( ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>( ref targetBytes, startOffset, offset, 7, ref _vals);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>( ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
            }
            else
            {
                // Copies __originalBytes unchanged, header included, and returns the bytes
                // written.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }}

        /// <summary>
        /// Byte width per field index 0 to 8: 0 marks variable-length fields, 12 the two DateTime
        /// fields, 1 the bool, 4 the enum and the int. For example, entry 2 is 12 for updatedAt.
        /// </summary>
        private static readonly int[] __elementSizes = new int[]{0,0,12,1,12,0,4,0,4};
    }
}

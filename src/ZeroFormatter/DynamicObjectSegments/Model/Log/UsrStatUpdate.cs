/*
 * Writes Model.Log.UsrStatUpdate as an indexed object of twelve members (indexes 0–11) and reads
 * it back as a lazy view over the encoded bytes. UsrStatUpdateFormatter.Serialize either lets an
 * existing segment serialize itself or lays out a 56-byte header followed by each member in index
 * order. Deserialize reads only the leading size and wraps that many bytes in a
 * UsrStatUpdateObjectSegment. The segment decodes its string members through CacheSegment objects
 * built in its constructor, and its fixed-size members straight from the buffer on each access.
 * All of these share one child DirtyTracker, and Serialize copies the original bytes unchanged
 * unless that tracker is dirty or extra fixed storage exists.
 */
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

// NOTE:Formatterが一緒になったクラスはnamespaceを合わせる必要があります。
namespace ZeroFormatter.DynamicObjectSegments.Model.Log
{
    /// <summary>
    /// This formatter is variable-size: GetLength returns null because the string members make the
    /// total length depend on the data.
    /// </summary>
    public class UsrStatUpdateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Log.UsrStatUpdate>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrStatUpdateFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Log.UsrStatUpdate value)
        {
            // An instance produced by Deserialize is already a segment over encoded bytes, so it
            // serializes itself and may copy those bytes instead of re-encoding every property.
            var formatterAsSegments = value as IZeroFormatterSegment;
            if (formatterAsSegments != null)
            {
                return formatterAsSegments.Serialize(ref bytes, offset);
            }
            // Null is encoded as a size of -1 in the first 4 bytes and nothing more; Deserialize
            // checks for this same marker.
            if (value == null) { BinaryUtil.WriteInt32(ref bytes, offset, -1); return 4; }
            var startOffset = offset;

            // Skips the header, which holds the total size at +0, the last index at +4 (read back
            // by the segment constructor), and then one 4-byte entry per index. That gives 8 + 12
            // × 4 = 56 bytes, and the members start right after it.
            offset += 56;/* FixedBufferSize */
            {
                // Each call gets startOffset and the member index, and returns the bytes it wrote
                // so offset moves on to the next member. The index order 0–11 must match
                // __elementSizes and the segment's own Serialize.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 5, value.usrGameAccountId);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 6, value.name);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 7, value.stat);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 8, value.activity);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int64>(ref bytes, startOffset, offset, 9, value.statAdded);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int64>(ref bytes, startOffset, offset, 10, value.statOri);
            }
            {
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int64>(ref bytes, startOffset, offset, 11, value.statNew);
            }
            // WriteSize receives the start, the end and the last index 11 to complete the header,
            // and its result is returned as this object's byte count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 11);
        }

        public override global::Model.Log.UsrStatUpdate Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // A size of -1 is the null marker and occupies only those 4 bytes.
            if (byteSize == -1) { byteSize = 4; return null; }
            // No member is decoded here. The segment holds an ArraySegment view of byteSize bytes
            // starting at offset, which refers to the same array rather than a copy.
            return new global::ZeroFormatter.DynamicObjectSegments.Model.Log.UsrStatUpdateObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// A subclass of UsrStatUpdate whose overridden properties read from and write to the encoded
    /// bytes, so a deserialized object behaves like the model while still holding its buffer.
    /// </summary>
    public class UsrStatUpdateObjectSegment<TTypeResolver> : global::Model.Log.UsrStatUpdate, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Fixed byte size of each member by index: 0 marks the variable-size string members (0, 1,
        /// 5–8), 12 the two DateTime members (2, 4), 1 the Boolean (3) and 8 the three Int64
        /// members (9–11).
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 8, 8, 8 };
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only the six string members are cached; the six fixed-size members are decoded from the
        /// buffer on every access instead.
        /// </summary>
        CacheSegment<TTypeResolver, System.String> _id;

        CacheSegment<TTypeResolver, System.String> _type;

        CacheSegment<TTypeResolver, System.String> _usrGameAccountId;

        CacheSegment<TTypeResolver, System.String> _name;

        CacheSegment<TTypeResolver, System.String> _stat;

        CacheSegment<TTypeResolver, System.String> _activity;

        // can set dirtyTracker(treat as parent)
        public UsrStatUpdateObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array; // allow, in constructor
            __originalBytes = originalBytes;
            // The segment works under a child of the supplied tracker, and the parameter is
            // reassigned too, so nothing below can use the parent by mistake.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index is taken from the 4 bytes after the total size, not assumed to be 11,
            // and every member accessor passes it to the helpers along with the member's index.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // Built from the stored last index, the full last index 11 and the element sizes. The
            // fixed-member helpers receive it, and Serialize rebuilds whenever it is non-null
            // instead of copying the original bytes.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 11, __elementSizes);
            // Each string member gets a CacheSegment over its encoded slice, looked up by index
            // and limited by the stored last index. It shares __tracker, so writes through Value
            // go to the same tracker that Serialize checks.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._stat = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._activity = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
        }

        public override System.String id
        {
            get
            {
                // String members read and write only through their CacheSegment's Value.
                return _id.Value;
            }
            set
            {
                _id.Value = value;
            }
        }

        public override System.String type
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
                // Fixed members have no cache: each get decodes index 2 through the helper, which
                // receives the original view, the stored last index and __extraFixedBytes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter passes __tracker to SetFixedProperty, the same tracker that
                // CanDirectCopy and Serialize read.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Boolean deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        public override System.String usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                _usrGameAccountId.Value = value;
            }
        }

        public override System.String name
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

        public override System.String stat
        {
            get
            {
                return _stat.Value;
            }
            set
            {
                _stat.Value = value;
            }
        }

        public override System.String activity
        {
            get
            {
                return _activity.Value;
            }
            set
            {
                _activity.Value = value;
            }
        }

        public override System.Int64 statAdded
        {
            get
            {
                // Index 9 is one of the 8-byte Int64 members listed in __elementSizes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Int64 statOri
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Int64 statNew
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// This returns true until the tracker reports dirty. It checks only the tracker, whereas
        /// Serialize also rebuilds whenever __extraFixedBytes is non-null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the same ArraySegment that the constructor received.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when the tracker is dirty or extra fixed storage exists; otherwise the
            // whole original byte range is copied as it is.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                // Collect Serialize Result
                var startOffset = offset;

                // Uses the same 56-byte header as UsrStatUpdateFormatter.Serialize, so both paths
                // produce one layout.
                offset += 56;/* FixedBufferSize */

                // String members come from their CacheSegment, passed by ref, and fixed members
                // come from SerializeFixedLength. Indexes run 0–11 in ascending order because
                // offset accumulates.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0,  ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1,  ref this._type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 5,  ref this._usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 6,  ref this._name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 7,  ref this._stat);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 8,  ref this._activity);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int64>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int64>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int64>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Completes the header with the size and last index 11, so the rebuilt object
                // records all twelve members.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 11);
            }
            else
            {
                // direct copy...
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

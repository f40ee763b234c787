/*
 * Serializes and deserializes Vector3MF values made of three 4-byte floats, x, y and z, at indexes
 * 0, 1 and 2. Even though every member has a fixed size, GetLength returns null and each object is
 * written with its own header, so null can be marked with -1. Deserialize wraps the bytes in a
 * Vector3MFObjectSegment. That segment has no cache segments: every get and set goes through
 * ObjectSegmentHelper with the shared buffer, extra fixed bytes and child dirty tracker. Its
 * Serialize either copies the original bytes or rewrites all three floats behind a new header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using System;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class Vector3MFFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Vector3MF>
        where TTypeResolver : ITypeResolver, new()
    {

        public Vector3MFFormatter()
        {
        }

        public override int? GetLength()
        {
            // Returns null despite three fixed floats, since every object carries a header and a
            // null is encoded as a 4-byte -1.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Vector3MF value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                // A deserialized vector writes itself, which can be a direct copy of its original
                // bytes.
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null becomes a single int32 of -1.
                    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                }

                var startOffset = offset;
                // Header: 8 bytes plus 4 for each of indexes 0..2, so 8 + 4 * 3 = 20 bytes come
                // before x is written.
                offset += (8 + 4 * (2 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 0, ((global::Model.Vector3MF)value).x);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 1, ((global::Model.Vector3MF)value).y);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 2, ((global::Model.Vector3MF)value).z);
                // Last index 2 matches the segment class, so both paths give the same layout.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 2);
            }
        }

        public override global::Model.Vector3MF Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int32 is the object's byte size; -1 means null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was consumed, so the caller advances by sizeof(int).
                byteSize = sizeof(int);
                return null;
            }

            // The segment keeps referring to byteSize bytes of the caller's array starting at
            // offset.
            return new Vector3MFObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class Vector3MFObjectSegment<TTypeResolver> : global::Model.Vector3MF, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// All three indexes are fixed at 4 bytes, so no member needs a cache segment.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 4, 4, 4 };
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Stored last member index read from the buffer header; compared with this type's last
        /// index 2.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// When not null, Serialize rebuilds the vector instead of copying its bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        

        public Vector3MFObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The child tracker replaces the parameter and is used by every property helper call
            // below.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Must be read before CreateExtraFixedBytes, which takes it as its first argument.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 2, __elementSizes);
        }



        public override float x
        {
            get
            {
                // Each get reads index 0 through the helper; no float is cached in a field.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Sets go through the helper with __tracker, the same tracker CanDirectCopy and
                // Serialize check.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override float y
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override float z
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // True while the tracker has recorded no change to x, y or z.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A dirty tracker or existing extra fixed bytes forces a rewrite; otherwise the
            // original range is copied whole.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += (8 + 4 * (2 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 0, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // All three members are fixed-length, so each comes from the buffer, the extra
                // bytes or the tracker's state.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize gets the start, the end and last index 2, and its result is returned
                // as the written size.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 2);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }


    }


}

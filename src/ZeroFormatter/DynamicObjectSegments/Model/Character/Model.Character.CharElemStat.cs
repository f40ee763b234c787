/*
 * Serializes CharElemStat objects and reads them back as CharElemStatObjectSegment, a subclass
 * whose overridden properties get and set the five members by index through ObjectSegmentHelper
 * against the deserialized bytes. The formatter writes a 28-byte header and then indexes 0 to 4.
 * Deserialize wraps the size-prefixed range in a segment. The segment keeps that range, a child
 * dirty tracker and the last index stored in the bytes. When nothing forces a rebuild it copies
 * its bytes out unchanged; otherwise it rewrites every index. Member order, types and the size
 * table must stay aligned between the formatter, the properties and the segment's Serialize.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Character
{
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    public class CharElemStatFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Character.CharElemStat>
        where TTypeResolver : ITypeResolver, new()
    {
        public CharElemStatFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Character.CharElemStat value)
        {
            // Segments returned by Deserialize take this branch and serialize themselves, which
            // allows the unchanged-bytes copy in their Serialize.
            var z = value as IZeroFormatterSegment;
            if (z != null)
            {
                return z.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is recorded as size -1 and takes 4 bytes, matching the check in
                // Deserialize.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            else
            {
                var __startOffset = offset;
                // 28 is 8 bytes for the size and last-index Int32 values plus 4 bytes for each of
                // the five indexes 0 to 4.
                offset += 28;
                // Writes indexes 0 to 4 in order. Each index's type here must equal the type the
                // segment property with the same index reads.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ElemType>(ref bytes, __startOffset, offset, 0, value.elemType);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 1, value.df);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 2, value.dfMult);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 3, value.atk);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 4, value.atkMult);
                // The 4 passed here is the last index. It is also the schema last index that the
                // segment's constructor passes to CreateExtraFixedBytes.
                return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 4);
            }
        }

        public override global::Model.Character.CharElemStat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            {
                // A size of -1 marks null; any other value is the full byte length of the object,
                // header included.
                byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
                if (byteSize == -1)
                {
                    byteSize = 4;
                    return null;
                }

                // The ArraySegment refers to the caller's array rather than a copy, so the segment
                // reads from that buffer for as long as it lives.
                return new CharElemStatObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }

    /// <summary>
    /// Every CharElemStat property is overridden to work on the wrapped bytes. Implementing
    /// IZeroFormatterSegment sends the formatter's Serialize back to this class.
    /// </summary>
    public class CharElemStatObjectSegment<TTypeResolver> : global::Model.Character.CharElemStat, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Starts at the object's size prefix and spans its full length, as built by Deserialize.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// The last index recorded in the bytes themselves, read from offset + 4. It can differ
        /// from 4, the last index this class handles.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes, passed to every property access and serialize call; any
        /// non-null value forces Serialize to rebuild.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Byte width for each index 0 to 4: 4+4+8+4+8 gives 28 data bytes. It must follow the
        /// property types in order.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 4, 4, 8, 4, 8 };

        public CharElemStatObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // CreateChild gives this object its own tracker beneath the caller's. The parameter is
            // reassigned too, but it is not read afterwards.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Reads at Offset + 4 because the first Int32 at Offset is the object size.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            // Passes the stored last index, this class's last index 4 and the size table; the
            // result is kept for the object's lifetime.
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
        }

        public override global::Model.ElemType elemType
        {
            get
            {
                // Index 0 with a 4-byte width. The helper also gets the stored last index and the
                // extra bytes, so it can tell whether this index is present in the buffer.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ElemType>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The tracker is passed with the new value; Serialize and CanDirectCopy decide
                // between copying and rebuilding by checking IsDirty on it.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ElemType>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int df
        {
            get
            {
                // Index 1, a 4-byte int.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double dfMult
        {
            get
            {
                // Index 2, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int atk
        {
            get
            {
                // Index 3, a 4-byte int.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double atkMult
        {
            get
            {
                // Index 4, the last 8-byte double, and the highest index this class handles.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // Checks only the tracker, not __extraFixedBytes, unlike the condition in Serialize.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the wrapped range itself, which shares the array given to Deserialize.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when extra bytes exist or a member has changed; otherwise the stored bytes
            // are copied as they are.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var __startOffset = offset;
                // The same 28-byte header space that the formatter reserves for indexes 0 to 4.
                offset += 28;
                // Each SerializeFixedLength call gets the original bytes, the extra bytes and the
                // tracker, along with the index and the stored last index, so it can take each
                // value from whichever holds it.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ElemType>(ref targetBytes, __startOffset, offset, 0, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 4);
            }
            else
            {
                // Nothing changed, so the original range is copied as it is, size prefix included,
                // and its length is returned.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

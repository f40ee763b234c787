/*
 * Serializes CharStat objects, with twelve fixed-width members, and reads them back as
 * CharStatObjectSegment. That subclass overrides every property to get or set its value by index
 * through ObjectSegmentHelper on the deserialized bytes. The formatter reserves a 56-byte header
 * and writes indexes 0 to 11. Deserialize checks the leading size and wraps the range without
 * decoding it. The segment keeps the range, a child tracker, the last index found in the bytes and
 * any extra fixed bytes. When those are absent and nothing is dirty, its Serialize copies the
 * original bytes; otherwise it rewrites all twelve indexes. Index order and types must match
 * across formatter, properties, size table and segment Serialize.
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

    /// <summary>
    /// Generic over TTypeResolver so each member's formatter, for int and double here, is resolved
    /// through it; the resolver needs a parameterless constructor.
    /// </summary>
    public class CharStatFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Character.CharStat>
        where TTypeResolver : ITypeResolver, new()
    {
        public CharStatFormatter()
        {
        }

        public override int? GetLength()
        {
            // Null means no fixed length is reported, so callers rely on the count returned by
            // Serialize.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Character.CharStat value)
        {
            // Values that came from Deserialize are segments and go through their own Serialize,
            // which can copy the stored bytes instead of re-encoding twelve members.
            var z = value as IZeroFormatterSegment;
            if (z != null)
            {
                return z.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is a size of -1 in 4 bytes; Deserialize maps this back to null and a
                // byteSize of 4.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            else
            {
                var __startOffset = offset;
                // 56 is 8 bytes for the size and last-index Int32 values plus 4 bytes for each of
                // the twelve indexes 0 to 11.
                offset += 56;
                // Indexes 0 to 4 are int members and 5 to 11 are double members. That split must
                // match __elementSizes and the property types in the segment.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 0, value.totalPower);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 1, value.hp);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 2, value.df);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 3, value.atk);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 4, value.spd);
                // Index 5 is the first double; from here on each member is 8 bytes wide in the
                // size table.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 5, value.hpMult);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 6, value.dfMult);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 7, value.atkMult);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 8, value.randC);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 9, value.critC);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 10, value.critDmgC);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, __startOffset, offset, 11, value.dex);
                // The 11 is the last index written above. The segment's constructor passes the
                // same value to CreateExtraFixedBytes.
                return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 11);
            }
        }

        public override global::Model.Character.CharStat Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            {
                // The first Int32 is either -1 for null or the full object length, header
                // included.
                byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
                if (byteSize == -1)
                {
                    byteSize = 4;
                    return null;
                }

                // The segment wraps byteSize bytes of the caller's array from offset, so members
                // are read from that buffer when accessed.
                return new CharStatObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }

    /// <summary>
    /// Replaces every CharStat property with index-based access to the wrapped bytes.
    /// IZeroFormatterSegment lets the formatter hand serialization back to this object.
    /// </summary>
    public class CharStatObjectSegment<TTypeResolver> : global::Model.Character.CharStat, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The object's range from its size prefix onward; it refers to the array passed to
        /// Deserialize.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// The last index stored in the bytes, read from offset + 4; it can be lower or higher than
        /// 11, the last index this class handles.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Shared by every getter, setter and serialize call; when it is non-null Serialize always
        /// rebuilds.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Widths for indexes 0 to 11: five 4-byte ints and seven 8-byte doubles, 20 + 56 = 76 data
        /// bytes. The order must track the property types exactly.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 4, 4, 4, 4, 4, 8, 8, 8, 8, 8, 8, 8 };

        public CharStatObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // CreateChild makes a tracker for this object under the caller's tracker. The
            // reassigned parameter is not used afterwards.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The object size sits at Offset, so the stored last index is read 4 bytes further on.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            // Passes the stored last index, this class's last index 11 and the width table; the
            // result is fixed for the object's lifetime.
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 11, __elementSizes);
        }

        public override int totalPower
        {
            get
            {
                // Index 0, 4 bytes. The getter gets the stored last index and the extra bytes
                // along with the buffer, so an index the buffer lacks can still be served.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The setter passes the value and the tracker; IsDirty on that tracker is what
                // Serialize and CanDirectCopy check before copying bytes unchanged.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int hp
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

        public override int df
        {
            get
            {
                // Index 2, a 4-byte int.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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

        public override int spd
        {
            get
            {
                // Index 4, the last of the 4-byte ints.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double hpMult
        {
            get
            {
                // Index 5, the first 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double dfMult
        {
            get
            {
                // Index 6, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double atkMult
        {
            get
            {
                // Index 7, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double randC
        {
            get
            {
                // Index 8, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double critC
        {
            get
            {
                // Index 9, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double critDmgC
        {
            get
            {
                // Index 10, an 8-byte double.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override double dex
        {
            get
            {
                // Index 11, the last index; it matches the 11 passed to CreateExtraFixedBytes and
                // WriteSize.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // Looks only at the tracker; Serialize additionally rebuilds whenever extra fixed
            // bytes exist.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the wrapped range itself, sharing the array passed to Deserialize.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds if the extra bytes were created or any member was changed through the
            // tracker; otherwise it takes the copy branch.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var __startOffset = offset;
                offset += 56;
                // Each call receives the original bytes, the extra bytes and the tracker with the
                // index, so it can take the current value from wherever it is held and return its
                // width.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 0, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // From index 5 the type switches to double, as in the formatter and the
                // properties.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, __startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Writes the final size with last index 11 and returns the total byte count.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 11);
            }
            else
            {
                // No changes and no extra bytes, so the whole original range is copied as it is
                // and its length is returned.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

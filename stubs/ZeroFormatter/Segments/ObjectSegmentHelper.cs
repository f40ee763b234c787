// Stand-in for ZeroFormatter.Segments.ObjectSegmentHelper: the object layout the generated formatters and segments share.
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.Segments
{
    // An object is: int32 total byte size (-1 for null), int32 last index, then one int32 per index 0..last giving
    // the member's position relative to the object's start, then the members. Relative positions let the bytes of
    // an unchanged object be copied anywhere as they are.
    public static class ObjectSegmentHelper
    {
        public static int HeaderSize
        {
            get { return 8; }
        }

        public static int GetRequiredSizeOfHeader(int lastIndex)
        {
            return HeaderSize + (lastIndex + 1) * 4;
        }

        // Absolute position of member index inside originalBytes.Array.
        static int GetPosition(ArraySegment<byte> originalBytes, int index)
        {
            var bytes = originalBytes.Array;
            return originalBytes.Offset + BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + HeaderSize + index * 4);
        }

        static void WriteHeaderEntry(ref byte[] bytes, int startOffset, int offset, int index)
        {
            BinaryUtil.WriteInt32(ref bytes, startOffset + HeaderSize + index * 4, offset - startOffset);
        }

        public static int WriteSize(ref byte[] bytes, int startOffset, int lastOffset, int lastIndex)
        {
            var size = lastOffset - startOffset;
            BinaryUtil.WriteInt32(ref bytes, startOffset, size);
            BinaryUtil.WriteInt32(ref bytes, startOffset + 4, lastIndex);
            return size;
        }

        // The bytes of a variable-length member, running to the end of the object (its formatter knows its own end).
        // Empty when the stored object is older than the class and has no such member.
        public static ArraySegment<byte> GetSegment(ArraySegment<byte> originalBytes, int index, int lastIndex, DirtyTracker tracker)
        {
            if (originalBytes.Array == null || index > lastIndex)
            {
                return default(ArraySegment<byte>);
            }
            var position = GetPosition(originalBytes, index);
            return new ArraySegment<byte>(originalBytes.Array, position, originalBytes.Offset + originalBytes.Count - position);
        }

        // Room for the fixed-size members a stored object (last index binaryLastIndex) lacks, up to schemaLastIndex:
        // a table of int32 positions, one per missing member, then the zeroed members themselves.
        public static byte[] CreateExtraFixedBytes(int binaryLastIndex, int schemaLastIndex, int[] elementSizes)
        {
            if (binaryLastIndex >= schemaLastIndex)
            {
                return null;
            }
            var missing = schemaLastIndex - binaryLastIndex;
            var position = missing * 4;
            var table = new int[missing];
            for (int i = 0; i < missing; i++)
            {
                table[i] = position;
                position += elementSizes[binaryLastIndex + 1 + i];
            }
            var bytes = new byte[position];
            for (int i = 0; i < missing; i++)
            {
                BinaryUtil.WriteInt32(ref bytes, i * 4, table[i]);
            }
            return bytes;
        }

        static int GetExtraPosition(byte[] extraBytes, int index, int lastIndex)
        {
            return BinaryUtil.ReadInt32(ref extraBytes, (index - lastIndex - 1) * 4);
        }

        public static T GetFixedProperty<TTypeResolver, T>(ArraySegment<byte> bytes, int index, int lastIndex, byte[] extraBytes, DirtyTracker tracker)
            where TTypeResolver : ITypeResolver, new()
        {
            int size;
            if (bytes.Array == null)
            {
                return default(T);
            }
            if (index <= lastIndex)
            {
                var array = bytes.Array;
                return Formatter<TTypeResolver, T>.Default.Deserialize(ref array, GetPosition(bytes, index), tracker, out size);
            }
            return Formatter<TTypeResolver, T>.Default.Deserialize(ref extraBytes, GetExtraPosition(extraBytes, index, lastIndex), tracker, out size);
        }

        // A fixed-size member is written over its own bytes, so a direct copy of the object carries the new value.
        public static void SetFixedProperty<TTypeResolver, T>(ArraySegment<byte> bytes, int index, int lastIndex, byte[] extraBytes, T value, DirtyTracker tracker)
            where TTypeResolver : ITypeResolver, new()
        {
            if (bytes.Array == null)
            {
                return;
            }
            if (index <= lastIndex)
            {
                var array = bytes.Array;
                Formatter<TTypeResolver, T>.Default.Serialize(ref array, GetPosition(bytes, index), value);
            }
            else
            {
                Formatter<TTypeResolver, T>.Default.Serialize(ref extraBytes, GetExtraPosition(extraBytes, index, lastIndex), value);
            }
        }

        public static int SerializeFromFormatter<TTypeResolver, T>(ref byte[] bytes, int startOffset, int offset, int index, T value)
            where TTypeResolver : ITypeResolver, new()
        {
            WriteHeaderEntry(ref bytes, startOffset, offset, index);
            return Formatter<TTypeResolver, T>.Default.Serialize(ref bytes, offset, value);
        }

        public static int SerializeFixedLength<TTypeResolver, T>(ref byte[] targetBytes, int startOffset, int offset, int index, int lastIndex, ArraySegment<byte> originalBytes, byte[] extraBytes, DirtyTracker tracker)
            where TTypeResolver : ITypeResolver, new()
        {
            WriteHeaderEntry(ref targetBytes, startOffset, offset, index);
            var length = Formatter<TTypeResolver, T>.Default.GetLength().Value;
            BinaryUtil.EnsureCapacity(ref targetBytes, offset, length);
            if (index <= lastIndex)
            {
                Buffer.BlockCopy(originalBytes.Array, GetPosition(originalBytes, index), targetBytes, offset, length);
            }
            else
            {
                Buffer.BlockCopy(extraBytes, GetExtraPosition(extraBytes, index, lastIndex), targetBytes, offset, length);
            }
            return length;
        }

        public static int SerializeCacheSegment<TTypeResolver, T>(ref byte[] targetBytes, int startOffset, int offset, int index, ref CacheSegment<TTypeResolver, T> segment)
            where TTypeResolver : ITypeResolver, new()
        {
            WriteHeaderEntry(ref targetBytes, startOffset, offset, index);
            return segment.Serialize(ref targetBytes, offset);
        }

        public static T DeserializeSegment<TTypeResolver, T>(ArraySegment<byte> originalBytes, int index, int lastIndex, DirtyTracker tracker)
            where TTypeResolver : ITypeResolver, new()
        {
            if (originalBytes.Array == null || index > lastIndex)
            {
                return default(T);
            }
            var array = originalBytes.Array;
            int size;
            return Formatter<TTypeResolver, T>.Default.Deserialize(ref array, GetPosition(originalBytes, index), tracker, out size);
        }

        public static int SerializeSegment<TTypeResolver, T>(ref byte[] targetBytes, int startOffset, int offset, int index, T segment)
            where TTypeResolver : ITypeResolver, new()
        {
            WriteHeaderEntry(ref targetBytes, startOffset, offset, index);
            return Formatter<TTypeResolver, T>.Default.Serialize(ref targetBytes, offset, segment);
        }

        public static int DirectCopyAll(ArraySegment<byte> originalBytes, ref byte[] targetBytes, int targetOffset)
        {
            BinaryUtil.EnsureCapacity(ref targetBytes, targetOffset, originalBytes.Count);
            Buffer.BlockCopy(originalBytes.Array, originalBytes.Offset, targetBytes, targetOffset, originalBytes.Count);
            return originalBytes.Count;
        }
    }
}

// Stand-in for ZeroFormatter.Internal.BinaryUtil: little-endian reads and writes into a growing byte buffer.
using System;

namespace ZeroFormatter.Internal
{
    /// <summary>
    /// Writes and reads little-endian integers and booleans at an offset; each write first grows
    /// the buffer (64 bytes minimum when null, else at least doubled) and returns its byte count.
    /// </summary>
    public static class BinaryUtil
    {
        // Makes bytes hold at least offset + appendLength bytes, growing it (at least doubling) when it is short.
        public static void EnsureCapacity(ref byte[] bytes, int offset, int appendLength)
        {
            var needed = offset + appendLength;
            if (bytes == null)
            {
                bytes = new byte[Math.Max(needed, 64)];
                return;
            }
            if (bytes.Length < needed)
            {
                var newSize = Math.Max(needed, bytes.Length * 2);
                Array.Resize(ref bytes, newSize);
            }
        }

        public static int WriteBoolean(ref byte[] bytes, int offset, bool value)
        {
            EnsureCapacity(ref bytes, offset, 1);
            bytes[offset] = value ? (byte)1 : (byte)0;
            return 1;
        }

        public static bool ReadBoolean(ref byte[] bytes, int offset)
        {
            return bytes[offset] != 0;
        }

        public static int WriteInt32(ref byte[] bytes, int offset, int value)
        {
            return WriteUInt64(ref bytes, offset, unchecked((uint)value), 4);
        }

        public static int ReadInt32(ref byte[] bytes, int offset)
        {
            return unchecked((int)ReadUInt64(bytes, offset, 4));
        }

        // Writes the low `size` bytes of value, lowest byte first.
        internal static int WriteUInt64(ref byte[] bytes, int offset, ulong value, int size)
        {
            EnsureCapacity(ref bytes, offset, size);
            for (int i = 0; i < size; i++)
            {
                bytes[offset + i] = unchecked((byte)(value >> (8 * i)));
            }
            return size;
        }

        internal static ulong ReadUInt64(byte[] bytes, int offset, int size)
        {
            ulong value = 0;
            for (int i = 0; i < size; i++)
            {
                value |= (ulong)bytes[offset + i] << (8 * i);
            }
            return value;
        }
    }
}

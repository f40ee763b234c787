// Stand-in for ZeroFormatter.Segments.IZeroFormatterSegment: an object read lazily from its serialized bytes.
using System;

namespace ZeroFormatter.Segments
{
    public interface IZeroFormatterSegment
    {
        bool CanDirectCopy();

        ArraySegment<byte> GetBufferReference();

        int Serialize(ref byte[] targetBytes, int offset);
    }
}

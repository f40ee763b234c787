/*
 * Turns NeighborSetup values into a fixed-width binary form and back, and compares them by their
 * integer value. The plain formatter stores a value as one four-byte integer. The nullable
 * formatter puts a one-byte presence flag in front of that same four-byte slot, so it always takes
 * five bytes. In each formatter, Serialize, Deserialize and GetLength must agree on the width, so
 * changing the width in one of them means changing all three. Warnings 219 and 168, about unused
 * local variables, are turned off for the whole file.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples.Algorithms.PathFinding
{
    /// <summary>
    /// Writes the bare integer value with no header, so a value of 3 at offset 20 fills bytes 20 to
    /// 23.
    /// </summary>
    public class NeighborSetupFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NeighborSetupFormatter()
        {
        }

        public override int? GetLength()
        {
            // Fixed at four so that it matches the bytes Serialize writes and the byteSize
            // Deserialize reports.
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any stored integer is cast back, even one that names no NeighborSetup member,
            // because a C# enum cast does not check its range.
            return (global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableNeighborSetupFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableNeighborSetupFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup> value)
        {
            // The flag takes the first byte and the value starts right after it, so at offset 8
            // the flag is byte 8 and the value fills bytes 9 to 12.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // When there is no value, no payload is written, but the buffer is still grown to
                // offset + 5, so the reserved slot exists and the returned 5 stays true.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before the flag is read, so a null result still reports five bytes and the
            // caller steps over the unused slot.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                return null;
            }
            return (global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class NeighborSetupEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup>
    {
        public NeighborSetupEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup x, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.NeighborSetup x)
        {
            // Hashes by the integer value, so any two values that Equals treats as equal, such as
            // two copies of value 2, both hash to 2.
            return (int)x;
        }
    }
}

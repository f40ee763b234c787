/*
 * Handles nullable FEVMaze.MazeAlgorithm values and compares plain MazeAlgorithm values. A
 * nullable value is written as a one-byte presence flag followed by a four-byte integer slot, five
 * bytes in total whether or not a value is present. The comparer decides equality with == and
 * hashes by the integer value.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples
{
    public class NullableFEVMaze_MazeAlgorithmFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullableFEVMaze_MazeAlgorithmFormatter()
        {
        }

        public override int? GetLength()
        {
            // Constant, so callers can lay out nullable MazeAlgorithm fields at fixed offsets.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm> value)
        {
            // The flag byte comes first, and the value, if any, goes at offset + 1, so at offset 2
            // the flag is byte 2 and the value fills bytes 3 to 6.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // Ensures room for the full five bytes even though nothing follows the flag,
                // keeping the size the same as for a present value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five for both outcomes, so the next read starts at offset + 5 either way.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue) {
                return null;
            }
            // The stored integer is cast back to MazeAlgorithm unchecked, so any number
            // round-trips even if no member has it.
            return (global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class FEVMaze_MazeAlgorithmEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm>
    {
        public FEVMaze_MazeAlgorithmEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm x, global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.FEVMaze.MazeAlgorithm x)
        {
            // The hash is the integer value, which keeps it consistent with Equals.
            return (int)x;
        }
    }
}

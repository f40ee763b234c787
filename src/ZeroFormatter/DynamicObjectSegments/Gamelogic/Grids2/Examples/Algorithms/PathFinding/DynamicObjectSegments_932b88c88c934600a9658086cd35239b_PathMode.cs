/*
 * Reads and writes PathMode values at fixed widths and gives them value equality for use in hashed
 * collections. PathModeFormatter stores a plain value in four bytes. NullablePathModeFormatter
 * adds a leading presence flag and always takes five bytes, so a caller moves forward by five
 * whether or not a value is present. The comparer matches and hashes values through their integer
 * form.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids2.Examples.Algorithms.PathFinding
{
    public class PathModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        /// <summary>
        /// Has no state, so every instance writes and reads the same way.
        /// </summary>
        public PathModeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode value)
        {
            // The byte count returned here is whatever WriteInt32 reports, while GetLength and
            // Deserialize both state 4 directly.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reports a fixed 4 and reads from offset onward, so offset 0 reads bytes 0 to 3.
            byteSize = 4;
            return (global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullablePathModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public NullablePathModeFormatter()
        {
        }

        public override int? GetLength()
        {
            // One flag byte plus four value bytes.
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode> value)
        {
            // The flag is written first in both branches, so Deserialize can always decide from
            // byte offset alone.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            } else {
                // Reserves the four value bytes without filling them, which keeps the buffer at
                // least offset + 5 long, the size the return value promises.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::System.Nullable<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag ends the read here, and the value bytes are not read. byteSize was
            // already set to 5, so the whole slot is still skipped.
            if (!hasValue) {
                return null;
            }
            // Reads at offset + 1, past the flag, so a slot starting at 6 takes its value from
            // bytes 7 to 10.
            return (global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    public class PathModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode>
    {
        public PathModeEqualityComparer()
        {
        }

        public bool Equals(global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode x, global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::Gamelogic.Grids2.Examples.Algorithms.PathFinding.PathMode x)
        {
            // Equal values give equal hashes because both checks use the same integer value.
            return (int)x;
        }
    }
}

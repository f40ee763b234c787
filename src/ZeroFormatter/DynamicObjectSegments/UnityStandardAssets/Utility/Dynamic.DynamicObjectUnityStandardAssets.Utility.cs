/*
 * Serializes the waypoint tracker's progress style enum and compares its values. The plain
 * formatter writes the style's integer as four bytes. The nullable formatter precedes that integer
 * with a one-byte presence flag, so its records are always five bytes. The comparer treats styles
 * with the same integer as equal and uses that integer as the hash.
 */
namespace ZeroFormatter.DynamicObjectSegments.UnityStandardAssets.Utility
{
    public class WaypointProgressTracker_ProgressStyleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public WaypointProgressTracker_ProgressStyleFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle value)
        {
            // The bytes used come from WriteInt32 and line up with the fixed length of 4 in
            // GetLength and Deserialize.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast maps any 32-bit value to a progress style, named or not.
            return ((global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable progress style: a flag byte at offset, then the integer at offset + 1.
    /// </summary>
    public class NullableWaypointProgressTracker_ProgressStyleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableWaypointProgressTracker_ProgressStyleFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle> value)
        {
            // The flag is written before branching, so every record begins with it whether or not
            // a value follows.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The value is unwrapped only inside the HasValue branch and written after the
                // flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // The null branch leaves the four payload bytes unwritten but still reports 5, so
                // record boundaries stay fixed.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // Only a true flag leads to reading the integer at offset + 1; otherwise null is
            // returned with byteSize already set to 5.
            if (!hasValue) return default(global::System.Nullable<global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle>);
            return ((global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Compares progress styles by integer, with a matching integer hash.
    /// </summary>
    public class WaypointProgressTracker_ProgressStyleEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle>
    {
        public WaypointProgressTracker_ProgressStyleEqualityComparer()
        {
        }
        public bool Equals(global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle x, global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnityStandardAssets.Utility.WaypointProgressTracker.ProgressStyle x)
        {
            // The integer is the hash, so two equal styles, for example both with value 1, both
            // hash to 1.
            return (System.Int32)x;
        }
    }

}

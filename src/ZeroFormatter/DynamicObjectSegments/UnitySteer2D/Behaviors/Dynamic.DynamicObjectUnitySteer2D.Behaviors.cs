/*
 * Serializes the sprite forward direction enum and compares its values. The non-null formatter
 * stores the enum's integer in four bytes. The nullable formatter writes a presence flag at offset
 * and the integer at offset + 1, five bytes in all. The comparer bases equality and hash on that
 * integer.
 */
namespace ZeroFormatter.DynamicObjectSegments.UnitySteer2D.Behaviors
{
    public class SpriteForwardDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnitySteer2D.Behaviors.SpriteForwardDirection>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public SpriteForwardDirectionFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UnitySteer2D.Behaviors.SpriteForwardDirection value)
        {
            // The bytes used come from WriteInt32, consistent with the 4 that GetLength declares.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UnitySteer2D.Behaviors.SpriteForwardDirection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No range check is done, so an integer outside the named directions is returned as a
            // direction unchanged.
            return ((global::UnitySteer2D.Behaviors.SpriteForwardDirection)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    /// <summary>
    /// Nullable direction record: a one-byte flag, then a four-byte integer.
    /// </summary>
    public class NullableSpriteForwardDirectionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UnitySteer2D.Behaviors.SpriteForwardDirection>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableSpriteForwardDirectionFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UnitySteer2D.Behaviors.SpriteForwardDirection> value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Unwrapping happens only when HasValue is true, since unwrapping null would
                // throw.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // Null still yields a five-byte record: capacity is ensured and 5 is returned,
                // though the integer bytes are not written.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UnitySteer2D.Behaviors.SpriteForwardDirection> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // On a false flag, null is returned without reading the payload, and byteSize remains
            // 5.
            if (!hasValue) return default(global::System.Nullable<global::UnitySteer2D.Behaviors.SpriteForwardDirection>);
            return ((global::UnitySteer2D.Behaviors.SpriteForwardDirection)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

    /// <summary>
    /// Equality and hash both derive from the direction's integer, keeping them in agreement.
    /// </summary>
    public class SpriteForwardDirectionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::UnitySteer2D.Behaviors.SpriteForwardDirection>
    {
        public SpriteForwardDirectionEqualityComparer()
        {
        }
        public bool Equals(global::UnitySteer2D.Behaviors.SpriteForwardDirection x, global::UnitySteer2D.Behaviors.SpriteForwardDirection y)
        {
            return x==y;
        }

        public System.Int32 GetHashCode(global::UnitySteer2D.Behaviors.SpriteForwardDirection x)
        {
            // For example, a direction with integer 2 hashes to 2.
            return (System.Int32)x;
        }
    }

}

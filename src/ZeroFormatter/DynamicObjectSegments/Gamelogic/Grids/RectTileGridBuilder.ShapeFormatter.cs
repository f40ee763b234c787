/*
 * Converts RectTileGridBuilder.Shape to and from a fixed 4-byte Int32 for ZeroFormatter;
 * GetLength, Serialize's count and Deserialize's byteSize stay at 4 so the values after it are
 * read at the right offset.
 */
namespace ZeroFormatter.DynamicObjectSegments.Gamelogic.Grids
{
    public class RectTileGridBuilder_ShapeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Gamelogic.Grids.RectTileGridBuilder.Shape> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public RectTileGridBuilder_ShapeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }
        public override int Serialize(ref byte[] bytes, int offset, global::Gamelogic.Grids.RectTileGridBuilder.Shape value)
        {
            return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Gamelogic.Grids.RectTileGridBuilder.Shape Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // No range check is made, so any Int32 comes back as a Shape, named member or not.
            return (global::Gamelogic.Grids.RectTileGridBuilder.Shape)global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
}

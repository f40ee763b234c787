/*
 * Writes and reads AllianceHelp values in ZeroFormatter's object layout. Serialize hands a value
 * that is already a segment back to that segment, writes a -1 size marker for null, and otherwise
 * writes a header followed by the eight members at indices 0 to 7. Deserialize reads the size
 * back, turns -1 into null, and otherwise wraps the byte range in an AllianceHelpObjectSegment
 * instead of decoding the members now.
 */
using ZeroFormatter;


namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    // can't use in AOT.
    public class AllianceHelpFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.AllianceHelp>
         where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
                
        public AllianceHelpFormatter()
        {
                    }

        /// <summary>
        /// Returns null because the encoded size depends on the string and array contents, so it is
        /// not known before Serialize runs.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.AllianceHelp value)
        {
            // A value that is already a segment writes itself. A null value fails this cast and
            // falls through to the null check below.
            var segment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null) 
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 40 reserves ten 4-byte slots: the size int, the last-index int and one slot for each
            // index 0 to 7. The first member's bytes therefore begin at offset + 40.
            var lastOffset = offset + 40; // (position)headerLength = 10 * 4;
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 0, value.usrGameAccountId);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 1, value.positionId);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, lastOffset, 2, value.cfgThingId);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, lastOffset, 3, value.level);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, lastOffset, 4, value.createdAt);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, lastOffset, 5, value.helpMax);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, lastOffset, 6, value.helpReceived);
            lastOffset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String[]>(ref bytes, startOffset, lastOffset, 7, value.helpedAccIds);

            // The 7 must equal the highest index written above. Adding a member needs a new index,
            // a larger header and a new last index here.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, lastOffset, 7);
        }

        public override global::Model.Multiplayer.AllianceHelp Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the marker Serialize writes for null, and that marker takes 4 bytes, so
            // byteSize is reset to 4.
            if (byteSize == -1) 
            {
                byteSize = 4;
                return null;
            }

            return new AllianceHelpObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

/*
 * Converts Model.Battle.CfgRmBuffAction objects to and from ZeroFormatter's object-segment byte
 * layout, using the type resolver it is specialised on. Serialize either delegates to an instance
 * that is already a segment, or writes a fixed header and then the 38 field values in index order.
 * Deserialize reads only the leading size and hands that byte range to
 * CfgRmBuffActionObjectSegment. Writer and segment share one contract: a leading Int32 size, where
 * -1 marks null, and field indices 0 to 37 that both sides must agree on.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    public class CfgRmBuffActionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.CfgRmBuffAction> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgRmBuffActionFormatter()
        {
        }

        /// <summary>
        /// Returning null marks the encoding as variable-length, since the strings and lists inside
        /// it change size from one instance to the next.
        /// </summary>
        public override global::System.Int32? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgRmBuffAction value)
        {
            // An instance that is already a segment, such as one returned by Deserialize,
            // serializes itself, so its fields are not read one by one here.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                // Null is written as the 4-byte marker -1, the exact value Deserialize tests for.
                if (value == null)
                {
                    ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }
                // startOffset is kept so that each field position and the final size can be
                // measured from the start of this object rather than from the start of the buffer.
                var startOffset = offset;
                // 160 bytes = 4 for the size + 4 for the last index + 38 × 4 for one offset slot
                // per index 0 to 37. The field data starts after this header. Adding a field means
                // raising this reservation by 4 and raising the last index passed to WriteSize,
                // together.
                offset += 160;
                // Each call writes one value at offset, records its position in the header slot
                // for the given index relative to startOffset, and returns the bytes it wrote,
                // which advances offset. The index must match the one the segment reads, so
                // reordering or renumbering these calls changes the layout that existing data was
                // written with.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ActionPos>(ref bytes, startOffset, offset, 6, value.position);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.GameActionType>(ref bytes, startOffset, offset, 7, value.actionType);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 8, value.nextGameActionId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.levelCurveId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 10, value.successChance);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 11, value.nextChance);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 12, value.frequency);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 13, value.percolatePower);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 14, value.nextGameActionIdOnFail);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 15, value.requiredStatus);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 16, value.holdGround);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 17, value.animation);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 18, value.pName);
                // Lists go through the same helper as scalars; the resolver supplies the formatter
                // for List<String> here and for List<Boolean> at index 27.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.String>>(ref bytes, startOffset, offset, 19, value.sName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 20, value.eName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 21, value.pSpeed);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 22, value.pWait);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 23, value.pFromSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 24, value.pToSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 25, value.pFromPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 26, value.pToPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.Boolean>>(ref bytes, startOffset, offset, 27, value.sSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.String>>(ref bytes, startOffset, offset, 28, value.sPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 29, value.range);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 30, value.aoeRange);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 31, value.rmBuffId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 32, value.rmQty);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 33, value.rmMinQty);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 34, value.rmAll);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 35, value.rmScaled);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 36, value.rmOnFail);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 37, value.rmBuffChance);
                // WriteSize fills the header with the total length, offset − startOffset, and the
                // last index 37, and returns that length. For example, 200 bytes of field data
                // gives 160 + 200 = 360.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 37);
            }
        }

        public override global::Model.Battle.CfgRmBuffAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 is the total size that WriteSize stored, or -1 for null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null value takes up only its 4-byte marker, so byteSize is changed from -1 to
                // 4. This lets the caller advance past it correctly.
                byteSize = 4;
                return null;
            }
            // The ArraySegment is a view of byteSize bytes of the same array starting at offset,
            // with no copy. The tracker is passed through to the segment unchanged.
            return new CfgRmBuffActionObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

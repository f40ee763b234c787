/*
 * Converts Model.Farm.CfgTreeNode objects to and from ZeroFormatter's object layout with thirteen
 * indexed fields, from 0 to 12. Serialize either defers to a value that is already a segment or
 * writes each field and fills the header; Deserialize reads the stored size and wraps the bytes in
 * a CfgTreeNodeObjectSegment, or returns null for the -1 marker.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Farm
{
    public class CfgTreeNodeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Farm.CfgTreeNode>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgTreeNodeFormatter()
        {
        }

        /// <summary>
        /// Null because the strings and the int array vary in length.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Farm.CfgTreeNode value)
        {
            // Values produced by Deserialize encode themselves, so one that has not changed can
            // reuse its bytes.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __startOffset = offset;
            // Reserves 8 header bytes plus thirteen 4-byte offset slots for indices 0 to 12: 8 + 4
            // × 13 = 60 bytes before field 0.
            offset += (8 + 4 * (12 + 1));

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BuffTreeType>(ref bytes, __startOffset, offset, 6, value.treeType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 7, value.index);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 8, value.column);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 9, value.row);
            // The int array at index 10 has a variable length, so its size comes from what the
            // call returns and not from a fixed width.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32[]>(ref bytes, __startOffset, offset, 10, value.childIndices);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 11, value.buffName);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 12, value.cfgThingId);


            // Records byte size and last index 12 in the header; that index has to match the
            // highest one written above.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 12);
        }

        public override global::Model.Farm.CfgTreeNode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The returned object wraps the caller's array over [offset, offset + byteSize)
            // without copying it.
            return new CfgTreeNodeObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

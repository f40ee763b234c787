/*
 * Turns UsrFleetPos objects into bytes and back. Serialize has three paths: an object that is
 * already a byte-backed segment serializes itself, null becomes a four-byte -1 marker, and any
 * other object is written field by field into indexed slots 0 through 35 behind a header.
 * Deserialize does not decode fields. It reads the size and wraps that byte range in a
 * UsrFleetPosObjectSegment, which reads fields later by the same slot indices used here.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using Model;
    using Model.SubMap;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class UsrFleetPosFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.SubMap.UsrFleetPos>
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Null reports that the encoded length varies per value, so callers must rely on the count
        /// Serialize returns rather than a fixed size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrFleetPos value)
        {
            // Objects returned by Deserialize are segments; letting them serialize themselves
            // allows an unchanged record to be copied from its original bytes instead of
            // re-encoded.
            var segment = value as IZeroFormatterSegment;
            if(segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            // Null is stored as a size of -1, which Deserialize recognizes, and takes exactly 4
            // bytes.
            if(value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            // startOffset anchors the record: every field position written into the header and the
            // final size are measured from it.
            var startOffset = offset;
            // Reserves a header for last index 35, that is 36 slots, before any field is written.
            offset += ObjectSegmentHelper.GetRequiredSizeOfHeader(35);
            // Each call encodes one property with the resolver's formatter for its type, records
            // its position in header slot N, and returns the bytes used so offset moves past it.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.planetId);
            // Nested model types such as MapPoint2MF and Vector3MF are encoded through their own
            // formatters rather than inlined into this record.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 7, value.from);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 8, value.to);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 9, value.fromPhy);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 10, value.toPhy);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.PosType>(ref bytes, startOffset, offset, 11, value.posType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 12, value.startedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 13, value.finishedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.cellId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 15, value.forward);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 16, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.playerId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 19, value.allianceId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 20, value.alliance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 21, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 22, value.usrStageIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FleetType>(ref bytes, startOffset, offset, 23, value.fleetType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 24, value.targetUsrFleetPos);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 25, value.followerUsrFleetPos);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 26, value.targetEntityId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 27, value.speedMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 28, value.allianceTag);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 29, value.icon);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 30, value.might);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 31, value.power);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 32, value.shieldEndAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 33, value.massSpeedMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 34, value.status);
            // Index 35 is the last slot and matches the 35 passed to the header and to WriteSize;
            // adding a property means raising all three together.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 35, value.statusEndAt);
            // Writes the total encoded size at startOffset and returns that byte count to the
            // caller.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 35);
        }

        /// <summary>
        /// The tracker is passed on to the segment so later edits to the returned object are
        /// tracked, and byteSize tells the caller how far to advance.
        /// </summary>
        public override global::Model.SubMap.UsrFleetPos Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes at offset hold either the record size or the -1 null marker.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // -1 is not a length, so byteSize is reset to 4, the width of the marker alone,
                // which lets the caller step over it.
                byteSize = 4;
                return null;
            }
            // The ArraySegment refers to the same bytes array without copying it, so the segment
            // reads from the caller's buffer and later changes to that array show through.
            return new UsrFleetPosObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

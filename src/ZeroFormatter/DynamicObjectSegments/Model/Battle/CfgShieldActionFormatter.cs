/*
 * Converts a shield-action config object to and from a binary layout made of a header and the
 * encoded field values. The header holds the total size and a table of per-field offsets.
 * Serialize walks the object's 36 members in a fixed index order and hands each one to the
 * formatter the resolver supplies for its type, then writes the header. Deserialize does not
 * decode fields itself; it reads the size prefix and passes the byte range and the dirty tracker
 * to a segment object. A null reference is stored on both sides as the 4-byte marker -1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Generic over the type resolver, so each member's formatter is looked up through the same
    /// resolver used for this object.
    /// </summary>
    public class CfgShieldActionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgShieldAction>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgShieldActionFormatter()
        {
        }

        public override int? GetLength()
        {
            // Returning null reports a variable size, because string, list and other members make
            // the encoded length depend on the data.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgShieldAction value)
        {
            // An object that is already a segment came from Deserialize, so it writes itself from
            // its own buffer instead of being re-encoded member by member.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null is encoded as a length of -1 and nothing else, which Deserialize
                    // recognises; the caller advances past these 4 bytes.
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }

                var startOffset = offset;
                // Reserves the header before any member is written: 152 = 4 bytes for the total
                // size + 4 for the last index + 36 four-byte offset slots for indices 0 through
                // 35. If a member is added, this number and the last index passed to WriteSize
                // must both grow with it.
                offset += 152;

                // Each call gets the object's start so it can record this member's position in
                // header slot 0. It returns the bytes it wrote, which moves offset past the value.
                // The index numbers are the wire layout, so reordering or renumbering them makes
                // existing data read into the wrong members.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ActionPos>(ref bytes, startOffset, offset, 6, value.position);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.GameActionType>(ref bytes, startOffset, offset, 7, value.actionType);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 8, value.nextGameActionId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.levelCurveId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 10, value.successChance);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 11, value.nextChance);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 12, value.frequency);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.percolatePower);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 14, value.nextGameActionIdOnFail);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 15, value.requiredStatus);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 16, value.holdGround);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 17, value.animation);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 18, value.pName);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.String>>(ref bytes, startOffset, offset, 19, value.sName);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 20, value.eName);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 21, value.pSpeed);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.pWait);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 23, value.pFromSelf);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 24, value.pToSelf);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 25, value.pFromPos);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 26, value.pToPos);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.Boolean>>(ref bytes, startOffset, offset, 27, value.sSelf);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.String>>(ref bytes, startOffset, offset, 28, value.sPos);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 29, value.range);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 30, value.aoeRange);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 31, value.shieldC);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 32, value.shieldPerc);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 33, value.constant);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 34, value.duration);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 35, value.round);

                // Finishes the header with the total size measured from startOffset and with 35 as
                // the last index; its result is the byte count this method reports as written.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 35);
            }
        }

        public override global::Model.Battle.CfgShieldAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first four bytes hold the total size written by WriteSize, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // For a null only the marker itself is consumed, so byteSize is set to 4 rather
                // than left at -1.
                byteSize = 4;
                return null;
            }
            // The returned object wraps exactly byteSize bytes starting at offset, along with the
            // tracker, so member values are read from this buffer by the segment type rather than
            // decoded here.
            return new CfgShieldActionObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

/*
 * Turns a CfgDmgAction into bytes and back. Serialize hands an object that is already a
 * byte-backed segment to that object's own Serialize, and writes a -1 marker for null. Otherwise
 * it lays out a header followed by all 43 members at indexes 0 to 42, each written through
 * ObjectSegmentHelper.SerializeFromFormatter with its own type. Deserialize reads the leading size
 * and returns null for the -1 marker. Otherwise it wraps that many bytes in a
 * CfgDmgActionObjectSegment instead of reading the members.
 */
using System;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.DynamicObjectSegments.Model.Battle;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    public class CfgDmgActionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgDmgAction>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgDmgActionFormatter()
        {
        }

        /// <summary>
        /// null means there is no fixed length, because the size depends on the strings and lists.
        /// Callers must rely on the count returned by Serialize and on byteSize from Deserialize.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgDmgAction value)
        {
            // This check comes before the null test, which works because the as cast yields null
            // for a null value, so null still reaches the marker branch below.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                // A segment writes its own bytes, and its byte count is returned unchanged.
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // -1 in the size slot stands for null, and Deserialize treats exactly this value
                // as null. The 4 returned covers just that one int.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header reserve: 180 is 8 bytes for the two leading ints plus 4 bytes for each of the
            // 43 indexes 0 to 42.
            offset += 180;
            // Members are read through the getters of value and written in index order. Each
            // returned count advances offset, and each index names the member's header position.
            // Changing an index or the order of these calls therefore changes the byte layout.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ActionPos>(ref bytes, startOffset, offset, 6, value.position);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.GameActionType>(ref bytes, startOffset, offset, 7, value.actionType);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.nextGameActionId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.levelCurveId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 10, value.successChance);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 11, value.nextChance);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.frequency);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.percolatePower);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.nextGameActionIdOnFail);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 15, value.requiredStatus);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 16, value.holdGround);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.animation);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.pName);
            // List members such as sName, sSelf and sPos go through the same helper with their
            // List type. Their written size varies with the number of elements.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 19, value.sName);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 20, value.eName);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 21, value.pSpeed);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.pWait);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 23, value.pFromSelf);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 24, value.pToSelf);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 25, value.pFromPos);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 26, value.pToPos);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<bool>>(ref bytes, startOffset, offset, 27, value.sSelf);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 28, value.sPos);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 29, value.range);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 30, value.aoeRange);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 31, value.dmgC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 32, value.elemDmgC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ElemType>(ref bytes, startOffset, offset, 33, value.elemAtkType);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 34, value.dmgPercMax);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 35, value.dmgPercCurrent);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 36, value.dmgPercMissing);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 37, value.randC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 38, value.randElemC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 39, value.critC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 40, value.critDmgC);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 41, value.constant);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 42, value.elemConstant);
            // 42 is the highest index written, matching the last member above. The returned value
            // is this object's total byte count.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 42);
        }

        /// <summary>
        /// Returns either null or a segment. In both cases byteSize reports how many bytes the
        /// object occupies, so the caller can continue right after it.
        /// </summary>
        public override global::Model.Battle.CfgDmgAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int at offset is the object's total size, the same value that bounds the
            // ArraySegment below.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null occupies only the 4-byte marker, so byteSize is changed from -1 to 4 and
                // the caller advances past just that int.
                byteSize = 4;
                return null;
            }

            // Wraps byteSize bytes of the caller's array, together with tracker, in the segment
            // type without copying them. Later writes to that range of bytes therefore show
            // through the returned object. This method reads no member itself.
            return new CfgDmgActionObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

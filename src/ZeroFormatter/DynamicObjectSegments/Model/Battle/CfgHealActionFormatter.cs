/*
 * Converts CfgHealAction values to and from ZeroFormatter's object-segment byte layout. Serialize
 * handles three cases: a value that is already a segment writes itself, null becomes a -1 marker,
 * and any other value gets a reserved header followed by each member's payload in ascending index
 * order. Deserialize reads the leading int32 size. It then wraps that byte range in a
 * CfgHealActionObjectSegment instead of reading the members out one by one. The indexes 0 to 35
 * used in Serialize define the layout, so the header reservation, the member calls and the
 * WriteSize call must all agree on 35 as the last index.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using Model;
using Model.Battle;
using UnityEngine;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
   /// <summary>
   /// TTypeResolver is passed to every SerializeFromFormatter call and to the segment, so it
   /// decides which formatter handles each member type.
   /// </summary>
   public class CfgHealActionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgHealAction>
      where TTypeResolver : ITypeResolver, new()
   {
      public CfgHealActionFormatter()
      {
      }

      /// <summary>
      /// Returns null because the encoded size varies: strings and lists make each object's length
      /// depend on its contents.
      /// </summary>
      public override global::System.Nullable<int> GetLength()
      {
         return null;
      }

      public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgHealAction value)
      {
         // A value produced by Deserialize is a segment over existing bytes, so it is asked to
         // write itself rather than being re-encoded member by member.
         var dynObj = value as ZeroFormatter.Segments.IZeroFormatterSegment;
         if (dynObj != null)
         {
            return dynObj.Serialize(ref bytes, offset);
         }
         // Null takes exactly four bytes, a -1 int32, which is the marker Deserialize checks for.
         if (value == null)
         {
            BinaryUtil.WriteInt32(ref bytes, offset, -1);
            return 4;
         }

         // Header slots and the final size are both written relative to startOffset, while offset
         // moves forward past each payload.
         var startOffset = offset;
         // Reserves 8 bytes plus one 4-byte slot for each index 0 through 35, which is 8 + 4 * 36
         // = 152 bytes, before any member data is written.
         offset += 8 + 4 * (35 + 1);

         // Each call is given the object's start, the current write position and the member's
         // index, and returns the number of bytes it wrote; adding that return value is what moves
         // the next member past this one.
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ActionPos>(ref bytes, startOffset, offset, 6, value.position);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.GameActionType>(ref bytes, startOffset, offset, 7, value.actionType);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.nextGameActionId);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.levelCurveId);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 10, value.successChance);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 11, value.nextChance);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.frequency);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.percolatePower);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.nextGameActionIdOnFail);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.StatusEffect>(ref bytes, startOffset, offset, 15, value.requiredStatus);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 16, value.holdGround);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.animation);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.pName);
         // List members go through the same helper, so a list's length is covered by the returned
         // byte count like any other payload.
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 19, value.sName);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 20, value.eName);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 21, value.pSpeed);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.pWait);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 23, value.pFromSelf);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 24, value.pToSelf);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 25, value.pFromPos);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 26, value.pToPos);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<bool>>(ref bytes, startOffset, offset, 27, value.sSelf);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 28, value.sPos);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 29, value.range);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 30, value.aoeRange);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 31, value.healC);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 32, value.healPerc);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 33, value.healMissingPerc);
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 34, value.randC);
         // Index 35 is the last one and matches the 35 used in the header reservation and in
         // WriteSize; adding a member means changing all three.
         offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 35, value.constant);

         // Receives the start, the final end offset and the last index; its return value becomes
         // this method's result, the total number of bytes written for the object.
         return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 35);
      }

      public override global::Model.Battle.CfgHealAction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
      {
         // The first int32 holds either the object's total byte size or -1 for null.
         byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
         if (byteSize == -1)
         {
            // For null, only the 4-byte marker was consumed, so byteSize is reset from -1 to 4 and
            // callers can advance past it correctly.
            byteSize = 4;
            return null;
         }

         // The segment covers the bytes from offset to offset + byteSize and receives the tracker,
         // so members are read from this buffer rather than copied out here.
         return new global::ZeroFormatter.DynamicObjectSegments.Model.Battle.CfgHealActionObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
      }

   }
}

/*
 * Writes a UsrQuest into ZeroFormatter's object layout and reads it back as a
 * UsrQuestObjectSegment over the stored bytes. Serialize reserves a 92-byte header, appends the 21
 * properties in index order 0 to 20, then completes the header with the total size and last index.
 * Deserialize reads only the size and hands that byte range to the segment. A deserialized object
 * is itself an IZeroFormatterSegment, so serializing it again goes through the segment instead of
 * this property loop.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 162

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    using System;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;


    public class UsrQuestFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.UsrQuest>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrQuestFormatter()
        {
        }


        public override int? GetLength()
        {
            // A null length marks the type as variable-sized, so the byte count comes from
            // Serialize's return value and from byteSize in Deserialize.
            return null;
        }



        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.UsrQuest value)
        {
            // An instance produced by Deserialize already wraps its bytes and serializes itself.
            // UsrRewardValObjectSegment.Serialize shows how such a segment either copies or
            // rebuilds its bytes.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            // Null is stored as a lone Int32 of -1 in the size slot, which is the value
            // Deserialize checks for. A null value fails the 'as' cast above, so it reaches this
            // point.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // The header holds 4 bytes of total size, 4 bytes of last index and a 4-byte offset
            // per property: 8 + 21 × 4 = 92 for indexes 0 to 20. Property data begins right after
            // it.
            offset += 92; // skip fixed length properties

            // Each call writes one property at offset and returns the bytes it used, which advance
            // offset. startOffset and the index let the helper tie the data to its header slot.
            // The indexes must stay in this order and must match the ones the object segment
            // reads.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0 /*id*/, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1 /*type*/, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2 /*updatedAt*/, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3 /*deleted*/, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4 /*createdAt*/, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5 /*setId*/, value.setId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.QuestType>(ref bytes, startOffset, offset, 6 /*questType*/, value.questType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7 /*title*/, value.title);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8 /*grade*/, value.grade);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9 /*cfgQuestId*/, value.cfgQuestId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10 /*cfgThingId*/, value.cfgThingId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11 /*cfgRewardBundleId*/, value.cfgRewardBundleId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12 /*achieved*/, value.achieved);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13 /*level*/, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14 /*order*/, value.order);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 15 /*req*/, value.req);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 16 /*started*/, value.started);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 17 /*startAt*/, value.startAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 18 /*featuresToUnlock*/, value.featuresToUnlock);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 19 /*story*/, value.story);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 20 /*mandatory*/, value.mandatory);

            // Runs last, once offset marks the end of the data. It fills in the header with last
            // index 20 and returns the total byte count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 20);
        }

        public override global::Model.Game.UsrQuest Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 is the object's total size, or -1 for null. On null only that marker
            // was consumed, so byteSize is reset to 4 for the caller to step past it.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // Nothing is decoded here: the segment wraps the same array over byteSize bytes from
            // offset and gets tracker to record later changes.
            return new UsrQuestObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 414
#pragma warning restore 162

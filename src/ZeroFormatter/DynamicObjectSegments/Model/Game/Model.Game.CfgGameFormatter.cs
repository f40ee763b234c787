/*
 * Writes a CfgGame object into a byte buffer in ZeroFormatter's indexed-object layout, and reads
 * one back by handing the bytes to a CfgGameObjectSegment. Serialize first reserves a fixed header
 * and then writes each field in index order from 0 to 61. Each field's offset is recorded in the
 * header slot for its index. WriteSize then fills in the total size and the last index.
 * Deserialize reads only the leading size, so field values are decoded later by the segment.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// The TTypeResolver type argument is passed to every field serialization call and to the
    /// segment, so each field's formatter is looked up through the same resolver on both sides.
    /// </summary>
    public class CfgGameFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgGame> where TTypeResolver : ITypeResolver, new()
    {
        public CfgGameFormatter()
        {
        }

        /// <summary>
        /// A null length marks the encoding as variable-sized: the strings, arrays and lists make
        /// the byte count depend on the value, so callers cannot reserve a fixed width.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset. The buffer is passed by ref
        /// because the write helpers may replace it with a larger array when it runs out of room.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgGame value)
        {
            {
                // A value that is already a segment, such as one returned by Deserialize, writes
                // itself through its own Serialize rather than being read property by property.
                var segment = value as IZeroFormatterSegment;
                if (segment != null) return segment.Serialize(ref bytes, offset);
            }
            // Null is encoded as a size of -1 in a single int, so it costs exactly 4 bytes and has
            // no header. Deserialize checks for this marker.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            // startOffset is kept so that every field call and WriteSize can address the header
            // slots relative to the object's start, while offset moves forward past the data.
            var startOffset = offset;
            // Reserves the header before any field data: 4 bytes for the size, 4 for the last
            // index, and 4 per field offset. For last index 61 that is 8 + 62 × 4 = 256. Adding a
            // field with a higher index needs a larger header and a matching last index in
            // WriteSize.
            offset += 256;

            // Each call writes the field at offset, stores that position in the header slot for
            // the given index, and returns the bytes written, which advances offset. The index,
            // not the line order, fixes where a field is found, so renumbering an index changes
            // how existing bytes decode.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 6, value.startingMoney);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 7, value.startingResource1);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.startingResource2);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 9, value.startingResource3);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.startingGem);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.startingMight);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.startingCargo);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 13, value.energyCdr);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.maxEnergy);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 15, value.mightTierConst);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 16, value.restatGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 17, value.restatFameCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 18, value.customizeGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 19, value.heroSlotGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 20, value.skillSlotGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 21, value.equipmentSlotGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 22, value.consumableSlotGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 23, value.regWheelMoneyCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 24, value.premiumWheelGemCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 25, value.premiumWheelGemCost10);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 26, value.offhandModifier);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 27, value.createAllianceCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 28, value.refillEnergyGemCost);
            // Reference-typed fields such as this array go through their own resolved formatter,
            // which decides how null and empty values are encoded inside the field's data.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 29, value.startingPlanetIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 30, value.timeToTravelPerUnit);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 31, value.stampMax);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 32, value.stampMaxTimeLimit);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 33, value.timeFactor);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 34, value.pvpLevelLock);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 35, value.energyPerTravelUnit);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 36, value.energyPerBattle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 37, value.smugglingTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 38, value.miningTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 39, value.mothershipId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 40, value.battleTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 41, value.startingStamp);
            // The list field uses the same per-index offset scheme as scalar fields. Its encoded
            // length depends on the element count and string lengths, so every later field's
            // offset shifts with it.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<string>>(ref bytes, startOffset, offset, 42, value.iapPacksToGrant);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 43, value.mothershipSpd);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 44, value.fleetSpd);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 45, value.allianceCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 46, value.allianceEditCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 47, value.spySpd);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 48, value.capitalDefensePeriod);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 49, value.capitalGracefulPeriod);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 50, value.suggestedPowerMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 51, value.energyPerMiningHour);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 52, value.memberHelpTimeinSecond);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 53, value.memberHelpRewardId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 54, value.memberHelpPerDay);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 55, value.demoStageAId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 56, value.demoStageBId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 57, value.allianceRewardId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 58, value.submapDeployRange);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 59, value.energyPerPvpLandBattle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 60, value.fireFightingInSec);
            // This is the highest index written, and it must equal the last index passed to
            // WriteSize on the next line; otherwise readers would see a header that does not match
            // the data.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 61, value.timeToStayOnLandInSec);
            // Writes the total byte count (offset − startOffset) and last index 61 into the
            // reserved header, and returns that count as the result of Serialize.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 61);
        }

        /// <summary>
        /// byteSize reports how many bytes the encoded object occupies, so a caller reading a
        /// sequence can step to the next item.
        /// </summary>
        public override global::Model.Game.CfgGame Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total size, including the header itself, as written by
            // WriteSize, or the -1 null marker.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // For null only the 4-byte marker was consumed, so the size is reset to 4 instead
                // of the -1 that was read.
                byteSize = 4;
                return null;
            }
            // No fields are decoded here. The segment wraps exactly byteSize bytes from offset and
            // reads fields from this slice when they are accessed, with the tracker recording
            // which fields are changed.
            return new CfgGameObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

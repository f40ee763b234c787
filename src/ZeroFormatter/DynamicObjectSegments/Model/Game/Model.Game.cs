/*
 * Converts a UsrGameAccount to and from ZeroFormatter's indexed object layout. Serialize takes one
 * of three paths. A value that is already a segment writes itself. A null reference gets a -1
 * marker. Anything else reserves a fixed header block, writes each account field in turn with the
 * running offset threaded through every call, and finishes with WriteSize. Deserialize reads the
 * leading 4-byte size, returns null on the -1 marker, and otherwise wraps that byte range and the
 * caller's DirtyTracker in a UsrGameAccountObjectSegment. The resolver chosen as the generic
 * argument decides which formatter handles each field type.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    using global::Model.Game;
    
    
    /// <summary>
    /// TTypeResolver is passed unchanged to every helper call and to the segment type, so each
    /// resolver gets its own closed generic formatter; the new() constraint allows a resolver to be
    /// created without arguments.
    /// </summary>
    public class UsrGameAccountFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.UsrGameAccount>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        /// <summary>
        /// No fields are set, so every call works only from its own arguments.
        /// </summary>
        public UsrGameAccountFormatter()
        {
        }
        
        /// <summary>
        /// Returning null reports a variable length, because the encoded size depends on the
        /// strings, lists and dictionaries inside the value; callers use the size returned by
        /// Serialize or stored in the header rather than a fixed width.
        /// </summary>
        public override System.Nullable<int> GetLength()
        {
            return null;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.UsrGameAccount value)
        {
            // A value that already implements IZeroFormatterSegment is asked to write itself, and
            // the field-by-field path below is skipped; its return value becomes this method's
            // result.
            IZeroFormatterSegment segment = value as IZeroFormatterSegment;
            if ((segment != null))
            {
                // The segment receives the same array and offset; because bytes is passed by ref,
                // a larger array it produces reaches this method's caller as well.
                return segment.Serialize(ref bytes, offset);
            }
            // Null is tested after the segment check, since a null reference fails the as cast
            // anyway; it is encoded as a single Int32 of -1, the same marker Deserialize looks
            // for.
            if ((value == null))
            {
                // bytes is passed by ref throughout so BinaryUtil and the helpers can swap in a
                // larger array when a write would run past the end.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                // The null encoding is exactly 4 bytes, so that is the count reported to the
                // caller.
                return 4;
            }
            // startOffset keeps the object's first byte, so each helper call and WriteSize can
            // find the header while offset moves on past the field data.
            int startOffset = offset;
            // 456 bytes are reserved before any field is written. That equals 8 + 4 × 112: two
            // 4-byte values plus one 4-byte slot for each index from 0 through 111, the last index
            // passed to WriteSize. With startOffset 100, the first field begins at byte 556. This
            // constant and the last index go together.
            offset = (offset + 456);
            // Each call writes one field at offset and passes startOffset and the field's index so
            // the helper can record where the field lands. It returns the number of bytes written,
            // which advances offset for the next field. For example, if id takes 10 bytes starting
            // at 556, type is written from 566.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            // Value types such as DateTime, bool, int and long go through the same helper as
            // reference types; only the generic argument changes which formatter the resolver
            // supplies.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.playerId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.icon);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.allianceId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.alliance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.mainHeroId);
            // Dictionaries of model objects are written by whatever formatter the resolver
            // provides for that dictionary type, so this field depends on the resolver also
            // handling the nested model type.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Item.UsrEquipment>>(ref bytes, startOffset, offset, 12, value.equipmentDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Item.UsrShip>>(ref bytes, startOffset, offset, 13, value.shipDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.equipmentMaxCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 15, value.consumableMaxCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 16, value.energy);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 17, value.energyMaxInc);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 18, value.gemCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 19, value.money);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 20, value.resource1);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 21, value.resource2);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 22, value.resource3);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 23, value.alliancePoints);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 24, value.lastMatchId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 25, value.expCurrent);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 26, value.expToNext);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 27, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 28, value.vipTier);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 29, value.vipPoint);
            // Lists go to the resolver's formatter for List<string>, so their bytes vary with the
            // list's length and contents, and a null list is handed to that formatter like any
            // other value.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 30, value.pvpWinList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 31, value.accountType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 32, value.energyUpdatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 33, value.dailyRewardObtainedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 34, value.activeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UserFriendLink>>(ref bytes, startOffset, offset, 35, value.friendDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 36, value.currentStageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 37, value.pvpOpponentId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 38, value.pvpUsrStageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 39, value.pvpFleetType);
            // No value is passed for index 40 between 39 and 41. Indices are written exactly as
            // given, so a field's slot comes from its number, not from its place in this sequence.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 41, value.startPlanetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 42, value.currentPlanetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 43, value.targetPlanetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 44, value.cfgSmugglingId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 45, value.startTarvelTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 46, value.abortingTravel);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 47, value.startAbortTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 48, value.startMiningTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 49, value.loginTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 50, value.lastLoginTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(ref bytes, startOffset, offset, 51, value.buildingDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Item.UsrThing>>(ref bytes, startOffset, offset, 52, value.thingDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 53, value.researchInProgress);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 54, value.buildingInProgress);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 55, value.prodInProgress);
            // The key type here is Model.VarType rather than string, so the resolver must supply a
            // formatter for a dictionary keyed by that type with double values.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 56, value.vals);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, string>>(ref bytes, startOffset, offset, 57, value.equipIdDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 58, value.repairList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 59, value.startRepairTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 60, value.repairTimeNeeded);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrStage>>(ref bytes, startOffset, offset, 61, value.stageDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardVal>>(ref bytes, startOffset, offset, 62, value.planetVals);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>>(ref bytes, startOffset, offset, 63, value.regularQuests);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 64, value.regularQuestExpiredAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>>(ref bytes, startOffset, offset, 65, value.adventureQuests);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 66, value.latestAdvQuestIndices);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 67, value.featureUnlocked);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 68, value.newMails);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 69, value.delSysMailIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 70, value.unreadMailIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 71, value.readMailIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 72, value.stampPt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 73, value.stampUpdatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 74, value.consecutiveLogin);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 75, value.unlockedstageInPlanets);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 76, value.storyFinished);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 77, value.startSmuggleTime);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 78, value.unlockedstageInEvent);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 79, value.eventStageUpdateAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 80, value.shieldEndAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 81, value.freeDrawLotAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 82, value.purchasedDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::UITutorialHint.Hint, int>>(ref bytes, startOffset, offset, 83, value.hintDict);
            // Each string-to-DateTime dictionary is a separate field with its own index, even when
            // the key and value types repeat.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, System.DateTime>>(ref bytes, startOffset, offset, 84, value.iapPackEndAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, System.DateTime>>(ref bytes, startOffset, offset, 85, value.iapPackGetAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 86, value.iapPackIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 87, value.shownMails);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 88, value.shownAttackEvents);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 89, value.shownDefendEvents);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 90, value.tutorialSkipped);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 91, value.pvpMightRangeHalf);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 92, value.fleetPosToGet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 93, value.allianceTag);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Item.UsrModifier>>(ref bytes, startOffset, offset, 94, value.modifierDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 95, value.consumableDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 96, value.helpSent);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 97, value.helpHashes);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 98, value.landed);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 99, value.pushProvider);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 100, value.pushId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 101, value.ignoreNotifications);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 102, value.language);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 103, value.planetToView);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 104, value.reputations);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Item.ItemOffer>>(ref bytes, startOffset, offset, 105, value.specialOffers);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>>(ref bytes, startOffset, offset, 106, value.dailyQuests);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 107, value.dailyQuestExpiredAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 108, value.status);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 109, value.statusEndAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 110, value.helpResetAt);
            // searchedOpp carries index 111, the highest index written and the same value given to
            // WriteSize as the last index.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, System.DateTime>>(ref bytes, startOffset, offset, 111, value.searchedOpp);
            // WriteSize receives the start, the end offset and 111 as the last index, and its
            // return value is what Serialize returns: the total span from startOffset to offset.
            // For example, with startOffset 100 and a final offset of 2100, the result is 2000.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 111);
        }
        
        /// <summary>
        /// tracker is not used here but is handed to the returned segment; byteSize reports how
        /// many bytes this object occupies, so a caller can step past it.
        /// </summary>
        public override global::Model.Game.UsrGameAccount Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The object's first Int32 is its total size: the value stored by WriteSize for a real
            // object, or the -1 marker for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if ((byteSize == -1))
            {
                // A null takes up only its 4-byte marker, so byteSize is changed from -1 to 4
                // before returning.
                byteSize = 4;
                return null;
            }
            // The ArraySegment covers byteSize bytes starting at offset and refers to the caller's
            // array without copying it. Later changes to those bytes are therefore visible through
            // the view handed to the returned segment.
            return new UsrGameAccountObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

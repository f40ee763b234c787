/*
 * Converts DerivedDict objects to and from ZeroFormatter's binary object layout, where a fixed
 * header is followed by one variable-length body per field index. Serialize has three outcomes: a
 * -1 null marker, a hand-off to an object that is already a segment, or a header plus 107
 * string-keyed dictionaries stored at indices 0 through 106, written one after another by
 * ObjectSegmentHelper. Deserialize reads the leading Int32 size, maps -1 back to null, and
 * otherwise gives the byte range and the DirtyTracker to DerivedDictObjectSegment. The index
 * numbers, the 436-byte header and the last index 106 must stay in step with each other and with
 * DerivedDictObjectSegment, because that type is built over the bytes these calls write.
 */
using ZeroFormatter;
using ZeroFormatter.Formatters;
using System;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.Comparers;
namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// Every nested dictionary is written through SerializeFromFormatter with the same
    /// TTypeResolver, so the resolver chosen by the generic argument decides which formatter
    /// handles each dictionary's value type. The new() constraint lets generic code create the
    /// resolver with no arguments.
    /// </summary>
    public class DerivedDictFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, DerivedDict>
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Returning null marks the encoded size as variable, since it depends on how many entries
        /// each dictionary holds. Callers therefore cannot reserve a fixed number of bytes and must
        /// rely on the count that Serialize returns or the byteSize that Deserialize reports.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Writes value starting at offset and returns the number of bytes written. bytes is passed
        /// by ref so the callees may replace the array, for example to make room, and the caller
        /// has to keep using the reference that comes back.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, DerivedDict value)
        {
            // An object produced by Deserialize is a segment over existing bytes. Its own
            // Serialize then decides how it is written, instead of the field-by-field path below.
            var d = value as IZeroFormatterSegment;
            // The segment's Serialize also returns a byte count, so the return value of this
            // method means the same on both paths.
            if (d != null) return d.Serialize(ref bytes, offset);
            
            // Null is encoded as a single Int32 of -1 in the place where the size would otherwise
            // be. Deserialize tests for exactly this value.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                // Four bytes is the whole encoding of null, so the caller advances by 4 and no
                // header is written.
                return 4;
            }
            
            // __startOffset fixes where this object begins. Each helper call gets it along with
            // the current write position, so it can address this object's header while the field
            // body is written at offset.
            var __startOffset = offset;
            // Skips the header, where 436 = 8 + 107 × 4: eight leading bytes plus a four-byte slot
            // for each of the 107 indices 0 to 106. The helpers fill the slots as fields are
            // written, and WriteSize fills the leading eight at the end. Adding or removing a
            // field means changing this constant together with the indices and WriteSize's last
            // index, or the header and the first body overlap or leave a gap.
            offset += 436;
            // Each call records in the header where the body for its index starts, writes the
            // dictionary at offset, and returns the body's length. That length is added so the
            // next field starts right after it, which means the bodies follow the header in the
            // order of these calls. A null dictionary is still passed to its formatter, which
            // decides how null is stored.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.CbDocument>>(ref bytes, __startOffset, offset, 0, value.dictCbDocument);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.CfgBaseDoc>>(ref bytes, __startOffset, offset, 1, value.dictCfgBaseDoc);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.CfgDoc>>(ref bytes, __startOffset, offset, 2, value.dictCfgDoc);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.ConfigDataVersion>>(ref bytes, __startOffset, offset, 3, value.dictConfigDataVersion);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.UsrBaseDoc>>(ref bytes, __startOffset, offset, 4, value.dictUsrBaseDoc);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.UsrDoc>>(ref bytes, __startOffset, offset, 5, value.dictUsrDoc);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Vector3MF>>(ref bytes, __startOffset, offset, 6, value.dictVector3MF);
            // Types from other namespaces share the same index sequence. A field's index is its
            // identity in the encoded data, so renumbering one changes which slot existing data is
            // read from.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgIncident>>(ref bytes, __startOffset, offset, 7, value.dictCfgIncident);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgIncidentGroup>>(ref bytes, __startOffset, offset, 8, value.dictCfgIncidentGroup);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgPath>>(ref bytes, __startOffset, offset, 9, value.dictCfgPath);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgPlanet>>(ref bytes, __startOffset, offset, 10, value.dictCfgPlanet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgRoute>>(ref bytes, __startOffset, offset, 11, value.dictCfgRoute);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgSchedule>>(ref bytes, __startOffset, offset, 12, value.dictCfgSchedule);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.CfgSmuggling>>(ref bytes, __startOffset, offset, 13, value.dictCfgSmuggling);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.PlanetClimate>>(ref bytes, __startOffset, offset, 14, value.dictPlanetClimate);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.UsrIncident>>(ref bytes, __startOffset, offset, 15, value.dictUsrIncident);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.UsrPlanet>>(ref bytes, __startOffset, offset, 16, value.dictUsrPlanet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.UsrSchedule>>(ref bytes, __startOffset, offset, 17, value.dictUsrSchedule);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Atlas.UsrStageInfo>>(ref bytes, __startOffset, offset, 18, value.dictUsrStageInfo);
            // The indices run in steps of one with no gaps. The number passed, not the position of
            // the line, picks the header slot, so two calls with the same index would collide in
            // one slot and leave another unwritten.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgAddBuffAction>>(ref bytes, __startOffset, offset, 19, value.dictCfgAddBuffAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgAi>>(ref bytes, __startOffset, offset, 20, value.dictCfgAi);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgBattleAction>>(ref bytes, __startOffset, offset, 21, value.dictCfgBattleAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgBuff>>(ref bytes, __startOffset, offset, 22, value.dictCfgBuff);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgDmgAction>>(ref bytes, __startOffset, offset, 23, value.dictCfgDmgAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgHealAction>>(ref bytes, __startOffset, offset, 24, value.dictCfgHealAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgRmBuffAction>>(ref bytes, __startOffset, offset, 25, value.dictCfgRmBuffAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgShieldAction>>(ref bytes, __startOffset, offset, 26, value.dictCfgShieldAction);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgSkill>>(ref bytes, __startOffset, offset, 27, value.dictCfgSkill);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgStage>>(ref bytes, __startOffset, offset, 28, value.dictCfgStage);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.UsrBattle>>(ref bytes, __startOffset, offset, 29, value.dictUsrBattle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.UsrFleet>>(ref bytes, __startOffset, offset, 30, value.dictUsrFleet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.UsrStage>>(ref bytes, __startOffset, offset, 31, value.dictUsrStage);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.CfgClassTitle>>(ref bytes, __startOffset, offset, 32, value.dictCfgClassTitle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.CfgCurve>>(ref bytes, __startOffset, offset, 33, value.dictCfgCurve);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.CfgLevel>>(ref bytes, __startOffset, offset, 34, value.dictCfgLevel);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.Character>>(ref bytes, __startOffset, offset, 35, value.dictCharacter);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.CharElemStat>>(ref bytes, __startOffset, offset, 36, value.dictCharElemStat);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Character.CharStat>>(ref bytes, __startOffset, offset, 37, value.dictCharStat);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.CfgInitialBuilding>>(ref bytes, __startOffset, offset, 38, value.dictCfgInitialBuilding);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.CfgInitialFarm>>(ref bytes, __startOffset, offset, 39, value.dictCfgInitialFarm);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.CfgThingHelp>>(ref bytes, __startOffset, offset, 40, value.dictCfgThingHelp);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.CfgTreeNode>>(ref bytes, __startOffset, offset, 41, value.dictCfgTreeNode);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.UsrBuilding>>(ref bytes, __startOffset, offset, 42, value.dictUsrBuilding);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgAchievement>>(ref bytes, __startOffset, offset, 43, value.dictCfgAchievement);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgGame>>(ref bytes, __startOffset, offset, 44, value.dictCfgGame);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgIapPackage>>(ref bytes, __startOffset, offset, 45, value.dictCfgIapPackage);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgQuest>>(ref bytes, __startOffset, offset, 46, value.dictCfgQuest);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgQuestSet>>(ref bytes, __startOffset, offset, 47, value.dictCfgQuestSet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgRegularQuestSet>>(ref bytes, __startOffset, offset, 48, value.dictCfgRegularQuestSet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgRewardBundle>>(ref bytes, __startOffset, offset, 49, value.dictCfgRewardBundle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgRewardVal>>(ref bytes, __startOffset, offset, 50, value.dictCfgRewardVal);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgServer>>(ref bytes, __startOffset, offset, 51, value.dictCfgServer);
            // Offsets only grow here, because each returned length is added before the next call.
            // A formatter that returned fewer bytes than it wrote would let the next body
            // overwrite its tail.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgStory>>(ref bytes, __startOffset, offset, 52, value.dictCfgStory);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgVip>>(ref bytes, __startOffset, offset, 53, value.dictCfgVip);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrAchievement>>(ref bytes, __startOffset, offset, 54, value.dictUsrAchievement);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrAttackEvent>>(ref bytes, __startOffset, offset, 55, value.dictUsrAttackEvent);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrGameAccount>>(ref bytes, __startOffset, offset, 56, value.dictUsrGameAccount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrMail>>(ref bytes, __startOffset, offset, 57, value.dictUsrMail);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrQuest>>(ref bytes, __startOffset, offset, 58, value.dictUsrQuest);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrRewardBundle>>(ref bytes, __startOffset, offset, 59, value.dictUsrRewardBundle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrRewardVal>>(ref bytes, __startOffset, offset, 60, value.dictUsrRewardVal);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrUpdate>>(ref bytes, __startOffset, offset, 61, value.dictUsrUpdate);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgCorrelation>>(ref bytes, __startOffset, offset, 62, value.dictCfgCorrelation);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgEquipment>>(ref bytes, __startOffset, offset, 63, value.dictCfgEquipment);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgMonster>>(ref bytes, __startOffset, offset, 64, value.dictCfgMonster);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgRecipe>>(ref bytes, __startOffset, offset, 65, value.dictCfgRecipe);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgSalvageRecipe>>(ref bytes, __startOffset, offset, 66, value.dictCfgSalvageRecipe);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgShip>>(ref bytes, __startOffset, offset, 67, value.dictCfgShip);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgThing>>(ref bytes, __startOffset, offset, 68, value.dictCfgThing);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgThingLevel>>(ref bytes, __startOffset, offset, 69, value.dictCfgThingLevel);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.ItemCount>>(ref bytes, __startOffset, offset, 70, value.dictItemCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.LvlLock>>(ref bytes, __startOffset, offset, 71, value.dictLvlLock);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.UsrEquipment>>(ref bytes, __startOffset, offset, 72, value.dictUsrEquipment);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.UsrShip>>(ref bytes, __startOffset, offset, 73, value.dictUsrShip);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.UsrThing>>(ref bytes, __startOffset, offset, 74, value.dictUsrThing);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Selreza.UsrAccount>>(ref bytes, __startOffset, offset, 75, value.dictUsrAccount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.AllianceRank>>(ref bytes, __startOffset, offset, 76, value.dictAllianceRank);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.CfgChatPreset>>(ref bytes, __startOffset, offset, 77, value.dictCfgChatPreset);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.Conversation>>(ref bytes, __startOffset, offset, 78, value.dictConversation);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.ConversationInfo>>(ref bytes, __startOffset, offset, 79, value.dictConversationInfo);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.UserFriendLink>>(ref bytes, __startOffset, offset, 80, value.dictUserFriendLink);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.UsrAlliance>>(ref bytes, __startOffset, offset, 81, value.dictUsrAlliance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.UsrDetails>>(ref bytes, __startOffset, offset, 82, value.dictUsrDetails);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.UsrInfo>>(ref bytes, __startOffset, offset, 83, value.dictUsrInfo);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Multiplayer.UsrRank>>(ref bytes, __startOffset, offset, 84, value.dictUsrRank);
            // The namespaces are not grouped from here on. Only the index ties each dictionary to
            // its slot, so inserting a field in the middle would shift the later numbers and move
            // where already-encoded fields are looked for.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgStoryTrigger>>(ref bytes, __startOffset, offset, 85, value.dictCfgStoryTrigger);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Battle.CfgTactic>>(ref bytes, __startOffset, offset, 86, value.dictCfgTactic);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgDrawLot>>(ref bytes, __startOffset, offset, 87, value.dictCfgDrawLot);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrDownTime>>(ref bytes, __startOffset, offset, 88, value.dictUsrDownTime);
            // document is written the same way as the other fields, as a Dictionary<string,
            // Document> at index 89. Its name stands as it is in DerivedDict.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Document>>(ref bytes, __startOffset, offset, 89, value.document);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.CfgSubMap>>(ref bytes, __startOffset, offset, 90, value.dictCfgSubMap);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Farm.UsrAllianceMap>>(ref bytes, __startOffset, offset, 91, value.dictUsrAllianceMap);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.UsrSubMap>>(ref bytes, __startOffset, offset, 92, value.dictUsrSubMap);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.Uai>>(ref bytes, __startOffset, offset, 93, value.dictUai);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.UsrCell>>(ref bytes, __startOffset, offset, 94, value.dictUsrCell);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.MapPoint2MF>>(ref bytes, __startOffset, offset, 95, value.dictMapPoint2MF);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.CfgEntity>>(ref bytes, __startOffset, offset, 96, value.dictCfgEntity);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.SubMap.UsrEntity>>(ref bytes, __startOffset, offset, 97, value.dictUsrEntity);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgModifier>>(ref bytes, __startOffset, offset, 98, value.dictCfgModifier);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.UsrModifier>>(ref bytes, __startOffset, offset, 99, value.dictUsrModifier);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgOfferSeries>>(ref bytes, __startOffset, offset, 100, value.dictCfgOfferSeries);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Item.CfgItemOffer>>(ref bytes, __startOffset, offset, 101, value.dictCfgItemOffer);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgDrawLotList>>(ref bytes, __startOffset, offset, 102, value.dictCfgDrawLotList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.UsrDrawLotList>>(ref bytes, __startOffset, offset, 103, value.dictUsrDrawLotList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgHint>>(ref bytes, __startOffset, offset, 104, value.dictCfgHint);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgHintLine>>(ref bytes, __startOffset, offset, 105, value.dictCfgHintLine);
            // Index 106 is the highest one written. It is also the number WriteSize receives
            // below, and the 436 header size counts slots up to it.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver,Dictionary<string,global::Model.Game.CfgReputation>>(ref bytes, __startOffset, offset, 106, value.dictCfgReputation);
            // WriteSize completes the header with the object's total length, offset minus
            // __startOffset, and the last index 106, and returns that length. For example, a start
            // at 100 and a final offset of 900 store and return 800, and that 800 includes the 436
            // header bytes.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 106);
        }

        /// <summary>
        /// Reads a DerivedDict whose encoding starts at offset and reports through byteSize how
        /// many bytes it occupies, so the caller can move past it. This method does not use tracker
        /// itself; it only hands it to the new segment.
        /// </summary>
        public override DerivedDict Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 is either the total length that WriteSize stored, which covers
            // header and bodies, or the -1 null marker written by Serialize.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // Only -1 means null. Any other value is used as the length of the ArraySegment, so a
            // negative length, or one that runs past the end of the array, makes the ArraySegment
            // constructor throw.
            if (byteSize == -1)
            {
                // The null marker occupies just its own four bytes, so the stored -1 is replaced
                // by 4 and the caller advances by the same amount Serialize returned for null.
                byteSize = 4;
                return null;
            }
            
            // No field is decoded here. The segment is given the exact range starting at offset
            // and byteSize bytes long, so a stored size of 800 covers offset through offset + 799.
            // ArraySegment refers to the same array rather than copying it.
            return new DerivedDictObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

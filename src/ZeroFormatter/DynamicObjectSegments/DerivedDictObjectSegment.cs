/*
 * Exposes one serialized DerivedDict as 107 string-keyed dictionaries, each wrapped in its own
 * CacheSegment at a fixed index from 0 to 106 of an object segment. The constructor reads the
 * stored last index from the header and creates a child DirtyTracker. It then builds every
 * CacheSegment from the same originalBytes, lastIndex and tracker, and each overriding property
 * simply forwards to its segment's Value. Serialize and CanDirectCopy both read that child
 * tracker. Serialize also checks __extraFixedBytes, then either copies the original bytes back or
 * rebuilds the object table by table in ascending index order and ends with WriteSize. The input
 * array is referenced, not copied, and GetBufferReference hands the same segment back.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    /// <summary>
    /// This is a lazily decoded view over one serialized DerivedDict holding 107 string-keyed
    /// tables. The serialized bytes are kept, each table is decoded only through its cache segment,
    /// and saving copies the bytes back verbatim when nothing changed. Member order on the wire is
    /// fixed by the index numbers 0..106 in the constructor and in Serialize.
    /// </summary>
    public class DerivedDictObjectSegment<TTypeResolver> : global::DerivedDict, ZeroFormatter.Segments.IZeroFormatterSegment
              where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// These are the exact input bytes. GetBufferReference returns them and the direct-copy
        /// path writes them back, so the backing array must not be changed while this object is in
        /// use.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// This is the child made by CreateChild in the constructor, never the tracker that was
        /// passed in. The same instance goes to all 107 CacheSegment constructors and all 107
        /// GetSegment calls, and CanDirectCopy and Serialize both read its IsDirty. Because the
        /// field is readonly, it stays the same object for the whole life of this segment.
        /// </summary>
        readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// This holds the last index found in the input, which may differ from 106 when the stored
        /// data has a different slot count.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// A non-null value forces a full rewrite in Serialize.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        
        /// <summary>
        /// Every table field is a CacheSegment typed by TTypeResolver and its Dictionary&lt;string,
        /// T&gt;. These fields are not readonly because Serialize passes each one by ref to
        /// SerializeCacheSegment, and C# forbids taking a readonly field by ref outside the
        /// constructor. The position of a field in this list does not choose its wire slot; the
        /// index literal in the constructor and in Serialize does, and for this field it is 0.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CbDocument>> _dictCbDocument; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgBaseDoc>> _dictCfgBaseDoc; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgDoc>> _dictCfgDoc; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.ConfigDataVersion>> _dictConfigDataVersion; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrBaseDoc>> _dictUsrBaseDoc; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrDoc>> _dictUsrDoc; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Vector3MF>> _dictVector3MF; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncident>> _dictCfgIncident; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncidentGroup>> _dictCfgIncidentGroup; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPath>> _dictCfgPath; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPlanet>> _dictCfgPlanet; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgRoute>> _dictCfgRoute; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSchedule>> _dictCfgSchedule; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSmuggling>> _dictCfgSmuggling; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.PlanetClimate>> _dictPlanetClimate; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrIncident>> _dictUsrIncident; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>> _dictUsrPlanet; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrSchedule>> _dictUsrSchedule; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrStageInfo>> _dictUsrStageInfo; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAddBuffAction>> _dictCfgAddBuffAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAi>> _dictCfgAi; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBattleAction>> _dictCfgBattleAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBuff>> _dictCfgBuff; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgDmgAction>> _dictCfgDmgAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgHealAction>> _dictCfgHealAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgRmBuffAction>> _dictCfgRmBuffAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgShieldAction>> _dictCfgShieldAction; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgSkill>> _dictCfgSkill; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgStage>> _dictCfgStage; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrBattle>> _dictUsrBattle; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrFleet>> _dictUsrFleet; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrStage>> _dictUsrStage; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgClassTitle>> _dictCfgClassTitle; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgCurve>> _dictCfgCurve; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgLevel>> _dictCfgLevel; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.Character>> _dictCharacter; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharElemStat>> _dictCharElemStat; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharStat>> _dictCharStat; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialBuilding>> _dictCfgInitialBuilding; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialFarm>> _dictCfgInitialFarm; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgThingHelp>> _dictCfgThingHelp; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgTreeNode>> _dictCfgTreeNode; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>> _dictUsrBuilding; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgAchievement>> _dictCfgAchievement; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgGame>> _dictCfgGame; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgIapPackage>> _dictCfgIapPackage; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuest>> _dictCfgQuest; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuestSet>> _dictCfgQuestSet; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRegularQuestSet>> _dictCfgRegularQuestSet; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardBundle>> _dictCfgRewardBundle; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardVal>> _dictCfgRewardVal; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgServer>> _dictCfgServer; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStory>> _dictCfgStory; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgVip>> _dictCfgVip; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAchievement>> _dictUsrAchievement; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAttackEvent>> _dictUsrAttackEvent; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrGameAccount>> _dictUsrGameAccount; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrMail>> _dictUsrMail; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>> _dictUsrQuest; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardBundle>> _dictUsrRewardBundle; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardVal>> _dictUsrRewardVal; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrUpdate>> _dictUsrUpdate; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgCorrelation>> _dictCfgCorrelation; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgEquipment>> _dictCfgEquipment; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgMonster>> _dictCfgMonster; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgRecipe>> _dictCfgRecipe; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgSalvageRecipe>> _dictCfgSalvageRecipe; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgShip>> _dictCfgShip; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThing>> _dictCfgThing; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThingLevel>> _dictCfgThingLevel; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.ItemCount>> _dictItemCount; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.LvlLock>> _dictLvlLock; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrEquipment>> _dictUsrEquipment; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrShip>> _dictUsrShip; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrThing>> _dictUsrThing; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Selreza.UsrAccount>> _dictUsrAccount; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceRank>> _dictAllianceRank; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.CfgChatPreset>> _dictCfgChatPreset; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.Conversation>> _dictConversation; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.ConversationInfo>> _dictConversationInfo; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UserFriendLink>> _dictUserFriendLink; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrAlliance>> _dictUsrAlliance; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrDetails>> _dictUsrDetails; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrInfo>> _dictUsrInfo; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrRank>> _dictUsrRank; 
        /// <summary>
        /// _dictCfgStoryTrigger holds a Model.Game type but sits at slot 85, not next to
        /// _dictCfgStory at 52. Regrouping these declarations by namespace would change nothing on
        /// the wire, but renumbering the index literals to match such a grouping would move tables
        /// to other slots.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStoryTrigger>> _dictCfgStoryTrigger; 
        /// <summary>
        /// _dictCfgTactic takes slot 86, far from the other Model.Battle tables at 19..31. A
        /// table's slot follows the index literal used for it and never its namespace.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgTactic>> _dictCfgTactic; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLot>> _dictCfgDrawLot; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDownTime>> _dictUsrDownTime; 
        /// <summary>
        /// _document is declared between _dictUsrDownTime (88) and _dictCfgSubMap (90). The field
        /// list therefore still reads in index order here, even though the name pattern changes.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Document>> _document; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgSubMap>> _dictCfgSubMap; 
        /// <summary>
        /// _dictUsrAllianceMap holds a Model.Farm type but sits at slot 91 among the Model.SubMap
        /// tables. As with the others, its slot comes from the literal 91 in the constructor and in
        /// Serialize.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrAllianceMap>> _dictUsrAllianceMap; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrSubMap>> _dictUsrSubMap; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.Uai>> _dictUai; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrCell>> _dictUsrCell; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.MapPoint2MF>> _dictMapPoint2MF; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgEntity>> _dictCfgEntity; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrEntity>> _dictUsrEntity; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgModifier>> _dictCfgModifier; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrModifier>> _dictUsrModifier; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgOfferSeries>> _dictCfgOfferSeries; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgItemOffer>> _dictCfgItemOffer; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLotList>> _dictCfgDrawLotList; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDrawLotList>> _dictUsrDrawLotList; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHint>> _dictCfgHint; 
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHintLine>> _dictCfgHintLine; 
        /// <summary>
        /// _dictCfgReputation is the last field and has the highest slot, 106. The literal 106 that
        /// appears in the CreateExtraFixedBytes call, the header reservation and WriteSize is the
        /// index of this table.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgReputation>> _dictCfgReputation; 
        
        /// <summary>
        /// The order is fixed: the tracker and last index must be set before any cache segment is
        /// built, because every segment is constructed from them.
        /// </summary>
        public DerivedDictObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            {
                // The ArraySegment's backing array is taken so the header can be read at absolute
                // positions. The reads add originalBytes.Offset, because the segment need not
                // start at position 0 of the array.
                byte[] validationBytes = originalBytes.Array;
                // The struct is stored as it came in, keeping the caller's array reference, Offset
                // and Count; no bytes are copied. GetBufferReference and DirectCopyAll therefore
                // see whatever that array holds when they run. validationBytes above is that same
                // array object and is used here only to read the header.
                __originalBytes = originalBytes;
                // A child tracker is created and assigned both to the field and back into the
                // parameter. All table segments below are built with this child, so a change in
                // any table shows up in __tracker.IsDirty.
                __tracker = dirtyTracker = dirtyTracker.CreateChild();
                // The last index is read as a 32-bit integer 4 bytes past the segment start. It
                // records how many slots the stored bytes contain, and that count can differ from
                // the 106 this class writes.
                int lastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref validationBytes, originalBytes.Offset + 4);
                // The field keeps the number read from the bytes, and the local lastIndex, which
                // holds the same number, is what the GetSegment calls below receive. For a segment
                // starting at array position 100, that number came from positions 104..107.
                // Whatever value it has is passed to every GetSegment call unchanged.
                __binaryLastIndex = lastIndex;
                // The stored last index is compared against this class's last index, 106, together
                // with the per-index sizes. A non-null result makes Serialize rewrite everything,
                // even when nothing is dirty.
                __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(lastIndex, 106, __elementSizes);
            
                // Every table gets a cache segment over its own slice, found by index 0..106 and
                // bounded by the stored last index. The index order here is the wire order.
                // Reordering these lines or the fields does nothing, but changing an index number
                // moves the table to another slot.
                _dictCbDocument = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CbDocument>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, lastIndex, __tracker));
                // Index 1 uses the same originalBytes, lastIndex and __tracker as index 0. Across
                // all 107 lines, only the index and the dictionary's value type change.
                _dictCfgBaseDoc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgBaseDoc>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, lastIndex, __tracker));
                _dictCfgDoc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgDoc>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 2, lastIndex, __tracker));
                _dictConfigDataVersion = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.ConfigDataVersion>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 3, lastIndex, __tracker));
                _dictUsrBaseDoc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrBaseDoc>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, lastIndex, __tracker));
                _dictUsrDoc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrDoc>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, lastIndex, __tracker));
                _dictVector3MF = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Vector3MF>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, lastIndex, __tracker));
                // Index 7 begins the run of Model.Atlas tables at 7..18. The segment's generic
                // type must match the property that reads it, or the slice would be decoded as the
                // wrong dictionary type.
                _dictCfgIncident = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncident>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, lastIndex, __tracker));
                _dictCfgIncidentGroup = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncidentGroup>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, lastIndex, __tracker));
                _dictCfgPath = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPath>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, lastIndex, __tracker));
                _dictCfgPlanet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPlanet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, lastIndex, __tracker));
                _dictCfgRoute = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgRoute>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, lastIndex, __tracker));
                _dictCfgSchedule = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSchedule>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 12, lastIndex, __tracker));
                _dictCfgSmuggling = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSmuggling>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, lastIndex, __tracker));
                _dictPlanetClimate = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.PlanetClimate>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, lastIndex, __tracker));
                _dictUsrIncident = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrIncident>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, lastIndex, __tracker));
                _dictUsrPlanet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, lastIndex, __tracker));
                _dictUsrSchedule = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrSchedule>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, lastIndex, __tracker));
                _dictUsrStageInfo = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrStageInfo>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, lastIndex, __tracker));
                // Index 19 begins the Model.Battle run at 19..31. The field, the generic type and
                // the index on this line must agree with the SerializeCacheSegment call that uses
                // index 19.
                _dictCfgAddBuffAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAddBuffAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, lastIndex, __tracker));
                _dictCfgAi = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAi>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, lastIndex, __tracker));
                _dictCfgBattleAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBattleAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 21, lastIndex, __tracker));
                _dictCfgBuff = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBuff>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 22, lastIndex, __tracker));
                _dictCfgDmgAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgDmgAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 23, lastIndex, __tracker));
                _dictCfgHealAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgHealAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 24, lastIndex, __tracker));
                _dictCfgRmBuffAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgRmBuffAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, lastIndex, __tracker));
                _dictCfgShieldAction = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgShieldAction>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, lastIndex, __tracker));
                _dictCfgSkill = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgSkill>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 27, lastIndex, __tracker));
                _dictCfgStage = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgStage>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, lastIndex, __tracker));
                _dictUsrBattle = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrBattle>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 29, lastIndex, __tracker));
                _dictUsrFleet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrFleet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 30, lastIndex, __tracker));
                _dictUsrStage = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrStage>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 31, lastIndex, __tracker));
                // Index 32 begins the Model.Character run at 32..37. The next six lines each take
                // one consecutive index.
                _dictCfgClassTitle = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgClassTitle>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 32, lastIndex, __tracker));
                _dictCfgCurve = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgCurve>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 33, lastIndex, __tracker));
                _dictCfgLevel = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgLevel>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 34, lastIndex, __tracker));
                _dictCharacter = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.Character>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 35, lastIndex, __tracker));
                _dictCharElemStat = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharElemStat>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 36, lastIndex, __tracker));
                _dictCharStat = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharStat>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 37, lastIndex, __tracker));
                // Index 38 begins the Model.Farm run at 38..42. One more Model.Farm table appears
                // much later, at index 91.
                _dictCfgInitialBuilding = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialBuilding>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 38, lastIndex, __tracker));
                _dictCfgInitialFarm = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialFarm>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 39, lastIndex, __tracker));
                _dictCfgThingHelp = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgThingHelp>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 40, lastIndex, __tracker));
                _dictCfgTreeNode = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgTreeNode>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 41, lastIndex, __tracker));
                _dictUsrBuilding = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 42, lastIndex, __tracker));
                // Index 43 begins the longest single-namespace run, Model.Game at 43..61.
                _dictCfgAchievement = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgAchievement>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 43, lastIndex, __tracker));
                _dictCfgGame = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgGame>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 44, lastIndex, __tracker));
                _dictCfgIapPackage = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgIapPackage>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 45, lastIndex, __tracker));
                _dictCfgQuest = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuest>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 46, lastIndex, __tracker));
                _dictCfgQuestSet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuestSet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 47, lastIndex, __tracker));
                _dictCfgRegularQuestSet = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRegularQuestSet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 48, lastIndex, __tracker));
                _dictCfgRewardBundle = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardBundle>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 49, lastIndex, __tracker));
                _dictCfgRewardVal = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardVal>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 50, lastIndex, __tracker));
                _dictCfgServer = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgServer>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 51, lastIndex, __tracker));
                _dictCfgStory = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStory>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 52, lastIndex, __tracker));
                _dictCfgVip = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgVip>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 53, lastIndex, __tracker));
                _dictUsrAchievement = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAchievement>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 54, lastIndex, __tracker));
                _dictUsrAttackEvent = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAttackEvent>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 55, lastIndex, __tracker));
                _dictUsrGameAccount = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrGameAccount>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 56, lastIndex, __tracker));
                _dictUsrMail = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrMail>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 57, lastIndex, __tracker));
                _dictUsrQuest = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 58, lastIndex, __tracker));
                _dictUsrRewardBundle = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardBundle>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 59, lastIndex, __tracker));
                _dictUsrRewardVal = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardVal>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 60, lastIndex, __tracker));
                _dictUsrUpdate = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrUpdate>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 61, lastIndex, __tracker));
                // Index 62 begins the first Model.Item run, 62..74. The second Model.Item run
                // comes at 98..101.
                _dictCfgCorrelation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgCorrelation>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 62, lastIndex, __tracker));
                _dictCfgEquipment = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgEquipment>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 63, lastIndex, __tracker));
                _dictCfgMonster = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgMonster>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 64, lastIndex, __tracker));
                _dictCfgRecipe = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgRecipe>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 65, lastIndex, __tracker));
                _dictCfgSalvageRecipe = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgSalvageRecipe>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 66, lastIndex, __tracker));
                _dictCfgShip = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgShip>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 67, lastIndex, __tracker));
                _dictCfgThing = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThing>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 68, lastIndex, __tracker));
                _dictCfgThingLevel = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThingLevel>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 69, lastIndex, __tracker));
                _dictItemCount = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.ItemCount>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 70, lastIndex, __tracker));
                _dictLvlLock = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.LvlLock>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 71, lastIndex, __tracker));
                _dictUsrEquipment = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrEquipment>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 72, lastIndex, __tracker));
                _dictUsrShip = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrShip>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 73, lastIndex, __tracker));
                _dictUsrThing = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrThing>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 74, lastIndex, __tracker));
                // Index 75 is the one table whose value type comes from a namespace used nowhere
                // else in this class. It is built exactly like the others.
                _dictUsrAccount = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Selreza.UsrAccount>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 75, lastIndex, __tracker));
                // Index 76 begins the Model.Multiplayer run at 76..84.
                _dictAllianceRank = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceRank>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 76, lastIndex, __tracker));
                _dictCfgChatPreset = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.CfgChatPreset>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 77, lastIndex, __tracker));
                _dictConversation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.Conversation>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 78, lastIndex, __tracker));
                _dictConversationInfo = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.ConversationInfo>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 79, lastIndex, __tracker));
                _dictUserFriendLink = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UserFriendLink>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 80, lastIndex, __tracker));
                _dictUsrAlliance = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrAlliance>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 81, lastIndex, __tracker));
                _dictUsrDetails = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrDetails>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 82, lastIndex, __tracker));
                _dictUsrInfo = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrInfo>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 83, lastIndex, __tracker));
                _dictUsrRank = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrRank>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 84, lastIndex, __tracker));
                // Slot 85 holds a Model.Game type and slot 86 a Model.Battle type. From here on
                // slots no longer follow namespaces, so a table's slot has to be read from its
                // index literal, not inferred from its neighbours.
                _dictCfgStoryTrigger = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStoryTrigger>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 85, lastIndex, __tracker));
                // _dictCfgTactic gets index 86, and Serialize uses 86 for it as well. Its
                // Model.Battle neighbours at 19..31 have no effect on where it is placed.
                _dictCfgTactic = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgTactic>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 86, lastIndex, __tracker));
                _dictCfgDrawLot = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLot>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 87, lastIndex, __tracker));
                _dictUsrDownTime = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDownTime>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 88, lastIndex, __tracker));
                // This field breaks the dict prefix naming, but it occupies slot 89 like any other
                // table. Its index must stay 89 here and in Serialize.
                _document = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Document>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 89, lastIndex, __tracker));
                // Index 90 comes directly after _document's 89. Indices 0..106 each appear once in
                // this constructor, and Serialize uses the same index for each field.
                _dictCfgSubMap = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgSubMap>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 90, lastIndex, __tracker));
                _dictUsrAllianceMap = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrAllianceMap>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 91, lastIndex, __tracker));
                _dictUsrSubMap = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrSubMap>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 92, lastIndex, __tracker));
                _dictUai = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.Uai>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 93, lastIndex, __tracker));
                _dictUsrCell = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrCell>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 94, lastIndex, __tracker));
                // _dictMapPoint2MF takes index 95 with a value type declared directly in Model,
                // even though it sits among Model.SubMap tables.
                _dictMapPoint2MF = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.MapPoint2MF>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 95, lastIndex, __tracker));
                _dictCfgEntity = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgEntity>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 96, lastIndex, __tracker));
                _dictUsrEntity = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrEntity>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 97, lastIndex, __tracker));
                // Index 98 returns to Model.Item types for 98..101.
                _dictCfgModifier = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgModifier>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 98, lastIndex, __tracker));
                _dictUsrModifier = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrModifier>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 99, lastIndex, __tracker));
                _dictCfgOfferSeries = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgOfferSeries>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 100, lastIndex, __tracker));
                _dictCfgItemOffer = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgItemOffer>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 101, lastIndex, __tracker));
                // Index 102 begins the last run, Model.Game at 102..106.
                _dictCfgDrawLotList = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLotList>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 102, lastIndex, __tracker));
                _dictUsrDrawLotList = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDrawLotList>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 103, lastIndex, __tracker));
                _dictCfgHint = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHint>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 104, lastIndex, __tracker));
                _dictCfgHintLine = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHintLine>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 105, lastIndex, __tracker));
                // Index 106 is the final one and equals the 106 passed to CreateExtraFixedBytes
                // above. A new table would take index 107 here, and __elementSizes would then need
                // 108 entries to cover indices 0..107.
                _dictCfgReputation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgReputation>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 106, lastIndex, __tracker));
                
            }
        }
        
        /// <summary>
        /// Reading goes through the cache segment and decodes the table from its slice. Assigning
        /// replaces the cached table through the segment's Value setter.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.CbDocument> dictCbDocument
        {
            get
            {
                // Every property below has this same shape: the getter returns the field's Value
                // and the setter assigns it. This class adds no check, copy or decoding, so
                // anything of that kind happens inside CacheSegment.
                return _dictCbDocument.Value;
            }
            set
            {
                // An assigned dictionary reaches the output only through Serialize's rewrite
                // branch, which runs when __extraFixedBytes is non-null or __tracker reports
                // dirty. The direct-copy branch writes the original bytes instead.
                _dictCbDocument.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 1, with Model.CfgBaseDoc values. The getter and setter go through _dictCfgBaseDoc,
        /// which the constructor built from index 1 and Serialize writes with index 1. If those two
        /// literals disagree, the table is read back from another slot.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.CfgBaseDoc> dictCfgBaseDoc
        {
            get
            {
                return _dictCfgBaseDoc.Value;
            }
            set
            {
                _dictCfgBaseDoc.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 2, with Model.CfgDoc values, backed by _dictCfgDoc. Like every property here,
        /// reading it does not touch __originalBytes directly; the segment built from index 2 does
        /// that work.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.CfgDoc> dictCfgDoc
        {
            get
            {
                return _dictCfgDoc.Value;
            }
            set
            {
                _dictCfgDoc.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 3, backed by _dictConfigDataVersion with Model.ConfigDataVersion values. It is
        /// built from index 3 and serialized with index 3, between _dictCfgDoc and _dictUsrBaseDoc.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.ConfigDataVersion> dictConfigDataVersion
        {
            get
            {
                return _dictConfigDataVersion.Value;
            }
            set
            {
                _dictConfigDataVersion.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 4, with Model.UsrBaseDoc values, forwarded to _dictUsrBaseDoc. Its slice comes from
        /// GetSegment with index 4 and goes back out through SerializeCacheSegment with index 4.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.UsrBaseDoc> dictUsrBaseDoc
        {
            get
            {
                return _dictUsrBaseDoc.Value;
            }
            set
            {
                _dictUsrBaseDoc.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 5, with Model.UsrDoc values. The setter hands the dictionary to _dictUsrDoc, the
        /// same segment that Serialize passes by ref for index 5.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.UsrDoc> dictUsrDoc
        {
            get
            {
                return _dictUsrDoc.Value;
            }
            set
            {
                _dictUsrDoc.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 6, with Model.Vector3MF values, through _dictVector3MF. This is the last slot whose
        /// value type sits directly in Model before the Model.Atlas run at 7..18.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Vector3MF> dictVector3MF
        {
            get
            {
                return _dictVector3MF.Value;
            }
            set
            {
                _dictVector3MF.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 7, the first of the Model.Atlas tables at 7..18. It forwards to _dictCfgIncident,
        /// which is built from index 7 and serialized with index 7.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncident> dictCfgIncident
        {
            get
            {
                return _dictCfgIncident.Value;
            }
            set
            {
                _dictCfgIncident.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 8, with Model.Atlas.CfgIncidentGroup values, through _dictCfgIncidentGroup. The
        /// index 8 in the constructor and the index 8 in Serialize belong to this table.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncidentGroup> dictCfgIncidentGroup
        {
            get
            {
                return _dictCfgIncidentGroup.Value;
            }
            set
            {
                _dictCfgIncidentGroup.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 9, through _dictCfgPath. Assigning a dictionary here leaves slots 8 and 10
        /// untouched, since each keeps its own CacheSegment field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPath> dictCfgPath
        {
            get
            {
                return _dictCfgPath.Value;
            }
            set
            {
                _dictCfgPath.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 10, with Model.Atlas.CfgPlanet values, through _dictCfgPlanet. The getter asks the
        /// segment for Value on every call; this class keeps no copy of its own.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPlanet> dictCfgPlanet
        {
            get
            {
                return _dictCfgPlanet.Value;
            }
            set
            {
                _dictCfgPlanet.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 11, backed by _dictCfgRoute with Model.Atlas.CfgRoute values, created from index 11
        /// and written with index 11.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgRoute> dictCfgRoute
        {
            get
            {
                return _dictCfgRoute.Value;
            }
            set
            {
                _dictCfgRoute.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 12, with Model.Atlas.CfgSchedule values, in _dictCfgSchedule. The
        /// Model.Atlas.UsrSchedule table is a separate field at slot 17.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSchedule> dictCfgSchedule
        {
            get
            {
                return _dictCfgSchedule.Value;
            }
            set
            {
                _dictCfgSchedule.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 13, through _dictCfgSmuggling. Both accessors delegate straight to Value, so this
        /// property holds no state beyond the field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSmuggling> dictCfgSmuggling
        {
            get
            {
                return _dictCfgSmuggling.Value;
            }
            set
            {
                _dictCfgSmuggling.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 14, the one table in the Model.Atlas run whose name lacks a Cfg or Usr prefix. It
        /// is still served by _dictPlanetClimate with index 14, like the rest.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.PlanetClimate> dictPlanetClimate
        {
            get
            {
                return _dictPlanetClimate.Value;
            }
            set
            {
                _dictPlanetClimate.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 15, with Model.Atlas.UsrIncident values, through _dictUsrIncident. Index 15 appears
        /// in both GetSegment and SerializeCacheSegment for this field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrIncident> dictUsrIncident
        {
            get
            {
                return _dictUsrIncident.Value;
            }
            set
            {
                _dictUsrIncident.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 16, through _dictUsrPlanet. This table is separate from slot 10's _dictCfgPlanet;
        /// the two dictionaries are read and written independently.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet> dictUsrPlanet
        {
            get
            {
                return _dictUsrPlanet.Value;
            }
            set
            {
                _dictUsrPlanet.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 17, with Model.Atlas.UsrSchedule values, held by _dictUsrSchedule and tied to index
        /// 17 in both the constructor and Serialize.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrSchedule> dictUsrSchedule
        {
            get
            {
                return _dictUsrSchedule.Value;
            }
            set
            {
                _dictUsrSchedule.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 18, the last of the Model.Atlas run. _dictUsrStageInfo is built from index 18 and
        /// serialized just before slot 19's _dictCfgAddBuffAction.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrStageInfo> dictUsrStageInfo
        {
            get
            {
                return _dictUsrStageInfo.Value;
            }
            set
            {
                _dictUsrStageInfo.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 19 opens the Model.Battle run at 19..31. It forwards to _dictCfgAddBuffAction,
        /// whose index 19 must stay the same in the constructor and in Serialize.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAddBuffAction> dictCfgAddBuffAction
        {
            get
            {
                return _dictCfgAddBuffAction.Value;
            }
            set
            {
                _dictCfgAddBuffAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 20, with Model.Battle.CfgAi values, through _dictCfgAi. The getter returns whatever
        /// the segment's Value holds at the moment of the call.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAi> dictCfgAi
        {
            get
            {
                return _dictCfgAi.Value;
            }
            set
            {
                _dictCfgAi.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 21, through _dictCfgBattleAction with Model.Battle.CfgBattleAction values, created
        /// and written with index 21.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBattleAction> dictCfgBattleAction
        {
            get
            {
                return _dictCfgBattleAction.Value;
            }
            set
            {
                _dictCfgBattleAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 22, with Model.Battle.CfgBuff values, through _dictCfgBuff. Slots 19 and 25 hold
        /// _dictCfgAddBuffAction and _dictCfgRmBuffAction, each with its own field and slot.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBuff> dictCfgBuff
        {
            get
            {
                return _dictCfgBuff.Value;
            }
            set
            {
                _dictCfgBuff.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 23, backed by _dictCfgDmgAction. The index 23 in GetSegment and in
        /// SerializeCacheSegment ties it to the same header slot in both directions.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgDmgAction> dictCfgDmgAction
        {
            get
            {
                return _dictCfgDmgAction.Value;
            }
            set
            {
                _dictCfgDmgAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 24, through _dictCfgHealAction with Model.Battle.CfgHealAction values. This class
        /// does not validate a dictionary assigned here.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgHealAction> dictCfgHealAction
        {
            get
            {
                return _dictCfgHealAction.Value;
            }
            set
            {
                _dictCfgHealAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 25, with Model.Battle.CfgRmBuffAction values, in _dictCfgRmBuffAction, read from
        /// index 25 and written back with index 25.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgRmBuffAction> dictCfgRmBuffAction
        {
            get
            {
                return _dictCfgRmBuffAction.Value;
            }
            set
            {
                _dictCfgRmBuffAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 26, through _dictCfgShieldAction. Calling the getter changes nothing in this class
        /// itself; any tracking is left to the shared __tracker and the segment.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgShieldAction> dictCfgShieldAction
        {
            get
            {
                return _dictCfgShieldAction.Value;
            }
            set
            {
                _dictCfgShieldAction.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 27, with Model.Battle.CfgSkill values, delegated to _dictCfgSkill, which is built
        /// from index 27.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgSkill> dictCfgSkill
        {
            get
            {
                return _dictCfgSkill.Value;
            }
            set
            {
                _dictCfgSkill.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 28, through _dictCfgStage. Slot 31 holds _dictUsrStage, a separate table with
        /// Model.Battle.UsrStage values.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgStage> dictCfgStage
        {
            get
            {
                return _dictCfgStage.Value;
            }
            set
            {
                _dictCfgStage.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 29, with Model.Battle.UsrBattle values, held in _dictUsrBattle and written with
        /// index 29 between slots 28 and 30.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrBattle> dictUsrBattle
        {
            get
            {
                return _dictUsrBattle.Value;
            }
            set
            {
                _dictUsrBattle.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 30, through _dictUsrFleet. Index 30 must agree between the constructor and
        /// Serialize for the table to come back from the same slot it was written to.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrFleet> dictUsrFleet
        {
            get
            {
                return _dictUsrFleet.Value;
            }
            set
            {
                _dictUsrFleet.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 31, the last Model.Battle table before slot 86's _dictCfgTactic, backed by
        /// _dictUsrStage.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrStage> dictUsrStage
        {
            get
            {
                return _dictUsrStage.Value;
            }
            set
            {
                _dictUsrStage.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 32 starts the Model.Character run at 32..37, forwarding to _dictCfgClassTitle with
        /// index 32 for both reading and writing.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgClassTitle> dictCfgClassTitle
        {
            get
            {
                return _dictCfgClassTitle.Value;
            }
            set
            {
                _dictCfgClassTitle.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 33, with Model.Character.CfgCurve values, through _dictCfgCurve, which is built
        /// from index 33.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgCurve> dictCfgCurve
        {
            get
            {
                return _dictCfgCurve.Value;
            }
            set
            {
                _dictCfgCurve.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 34, through _dictCfgLevel. Slot 69 holds a different table, _dictCfgThingLevel from
        /// Model.Item; the two share no field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgLevel> dictCfgLevel
        {
            get
            {
                return _dictCfgLevel.Value;
            }
            set
            {
                _dictCfgLevel.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 35, with Model.Character.Character as its value type, backed by _dictCharacter and
        /// tied to index 35.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.Character> dictCharacter
        {
            get
            {
                return _dictCharacter.Value;
            }
            set
            {
                _dictCharacter.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 36, through _dictCharElemStat. Callers get the object that Value returns; this
        /// property adds no wrapper or copy.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharElemStat> dictCharElemStat
        {
            get
            {
                return _dictCharElemStat.Value;
            }
            set
            {
                _dictCharElemStat.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 37, the last Model.Character table, through _dictCharStat with index 37.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharStat> dictCharStat
        {
            get
            {
                return _dictCharStat.Value;
            }
            set
            {
                _dictCharStat.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 38 opens the Model.Farm run at 38..42, backed by _dictCfgInitialBuilding.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialBuilding> dictCfgInitialBuilding
        {
            get
            {
                return _dictCfgInitialBuilding.Value;
            }
            set
            {
                _dictCfgInitialBuilding.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 39, through _dictCfgInitialFarm with Model.Farm.CfgInitialFarm values, created from
        /// and written to index 39.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialFarm> dictCfgInitialFarm
        {
            get
            {
                return _dictCfgInitialFarm.Value;
            }
            set
            {
                _dictCfgInitialFarm.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 40, with Model.Farm.CfgThingHelp values, stored in _dictCfgThingHelp. It is
        /// unrelated in storage to slot 68's _dictCfgThing from Model.Item.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgThingHelp> dictCfgThingHelp
        {
            get
            {
                return _dictCfgThingHelp.Value;
            }
            set
            {
                _dictCfgThingHelp.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 41, through _dictCfgTreeNode, with index 41 in both the constructor and Serialize.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgTreeNode> dictCfgTreeNode
        {
            get
            {
                return _dictCfgTreeNode.Value;
            }
            set
            {
                _dictCfgTreeNode.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 42, the last table of the Model.Farm run at 38..42. A further Model.Farm table,
        /// _dictUsrAllianceMap, lives at slot 91.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding> dictUsrBuilding
        {
            get
            {
                return _dictUsrBuilding.Value;
            }
            set
            {
                _dictUsrBuilding.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 43 opens the Model.Game run at 43..61, forwarding to _dictCfgAchievement.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgAchievement> dictCfgAchievement
        {
            get
            {
                return _dictCfgAchievement.Value;
            }
            set
            {
                _dictCfgAchievement.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 44, with Model.Game.CfgGame values, through _dictCfgGame, which is built from index
        /// 44.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgGame> dictCfgGame
        {
            get
            {
                return _dictCfgGame.Value;
            }
            set
            {
                _dictCfgGame.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 45, through _dictCfgIapPackage, read from and written to index 45.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgIapPackage> dictCfgIapPackage
        {
            get
            {
                return _dictCfgIapPackage.Value;
            }
            set
            {
                _dictCfgIapPackage.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 46, with Model.Game.CfgQuest values, held by _dictCfgQuest. The tables at 47 and 48
        /// are separate fields.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuest> dictCfgQuest
        {
            get
            {
                return _dictCfgQuest.Value;
            }
            set
            {
                _dictCfgQuest.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 47, through _dictCfgQuestSet, tied to index 47 for both reading and writing.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuestSet> dictCfgQuestSet
        {
            get
            {
                return _dictCfgQuestSet.Value;
            }
            set
            {
                _dictCfgQuestSet.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 48, with Model.Game.CfgRegularQuestSet values, in _dictCfgRegularQuestSet.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRegularQuestSet> dictCfgRegularQuestSet
        {
            get
            {
                return _dictCfgRegularQuestSet.Value;
            }
            set
            {
                _dictCfgRegularQuestSet.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 49, through _dictCfgRewardBundle. Slot 59 holds the Model.Game.UsrRewardBundle
        /// table, which this class treats as entirely separate.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardBundle> dictCfgRewardBundle
        {
            get
            {
                return _dictCfgRewardBundle.Value;
            }
            set
            {
                _dictCfgRewardBundle.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 50, through _dictCfgRewardVal with index 50. Slot 60 holds _dictUsrRewardVal in its
        /// own field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardVal> dictCfgRewardVal
        {
            get
            {
                return _dictCfgRewardVal.Value;
            }
            set
            {
                _dictCfgRewardVal.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 51, with Model.Game.CfgServer values, forwarded to _dictCfgServer.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgServer> dictCfgServer
        {
            get
            {
                return _dictCfgServer.Value;
            }
            set
            {
                _dictCfgServer.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 52, through _dictCfgStory. _dictCfgStoryTrigger is not next to it but at slot 85.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStory> dictCfgStory
        {
            get
            {
                return _dictCfgStory.Value;
            }
            set
            {
                _dictCfgStory.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 53, with Model.Game.CfgVip values, through _dictCfgVip, which is created from index
        /// 53.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgVip> dictCfgVip
        {
            get
            {
                return _dictCfgVip.Value;
            }
            set
            {
                _dictCfgVip.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 54, through _dictUsrAchievement, written with index 54, eleven slots after
        /// _dictCfgAchievement at 43.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAchievement> dictUsrAchievement
        {
            get
            {
                return _dictUsrAchievement.Value;
            }
            set
            {
                _dictUsrAchievement.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 55, through _dictUsrAttackEvent, with index 55 on both sides.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAttackEvent> dictUsrAttackEvent
        {
            get
            {
                return _dictUsrAttackEvent.Value;
            }
            set
            {
                _dictUsrAttackEvent.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 56, with Model.Game.UsrGameAccount values. It is a different table from slot 75's
        /// _dictUsrAccount, whose type comes from another namespace.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrGameAccount> dictUsrGameAccount
        {
            get
            {
                return _dictUsrGameAccount.Value;
            }
            set
            {
                _dictUsrGameAccount.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 57, backed by _dictUsrMail and built from index 57.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrMail> dictUsrMail
        {
            get
            {
                return _dictUsrMail.Value;
            }
            set
            {
                _dictUsrMail.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 58, through _dictUsrQuest with Model.Game.UsrQuest values.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest> dictUsrQuest
        {
            get
            {
                return _dictUsrQuest.Value;
            }
            set
            {
                _dictUsrQuest.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 59, through _dictUsrRewardBundle with index 59.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardBundle> dictUsrRewardBundle
        {
            get
            {
                return _dictUsrRewardBundle.Value;
            }
            set
            {
                _dictUsrRewardBundle.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 60, with Model.Game.UsrRewardVal values, in _dictUsrRewardVal.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardVal> dictUsrRewardVal
        {
            get
            {
                return _dictUsrRewardVal.Value;
            }
            set
            {
                _dictUsrRewardVal.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 61 closes the Model.Game run at 43..61. More Model.Game tables appear later, at 85,
        /// 87, 88 and 102..106.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrUpdate> dictUsrUpdate
        {
            get
            {
                return _dictUsrUpdate.Value;
            }
            set
            {
                _dictUsrUpdate.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 62 opens the Model.Item run at 62..74, forwarding to _dictCfgCorrelation.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgCorrelation> dictCfgCorrelation
        {
            get
            {
                return _dictCfgCorrelation.Value;
            }
            set
            {
                _dictCfgCorrelation.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 63, through _dictCfgEquipment. Slot 72 holds _dictUsrEquipment separately.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgEquipment> dictCfgEquipment
        {
            get
            {
                return _dictCfgEquipment.Value;
            }
            set
            {
                _dictCfgEquipment.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 64, with Model.Item.CfgMonster values, through _dictCfgMonster and index 64.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgMonster> dictCfgMonster
        {
            get
            {
                return _dictCfgMonster.Value;
            }
            set
            {
                _dictCfgMonster.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 65, through _dictCfgRecipe. The table at 66 is a separate field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgRecipe> dictCfgRecipe
        {
            get
            {
                return _dictCfgRecipe.Value;
            }
            set
            {
                _dictCfgRecipe.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 66, _dictCfgSalvageRecipe, built from and written to index 66.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgSalvageRecipe> dictCfgSalvageRecipe
        {
            get
            {
                return _dictCfgSalvageRecipe.Value;
            }
            set
            {
                _dictCfgSalvageRecipe.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 67, through _dictCfgShip. _dictUsrShip sits at 73.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgShip> dictCfgShip
        {
            get
            {
                return _dictCfgShip.Value;
            }
            set
            {
                _dictCfgShip.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 68, with Model.Item.CfgThing values, through _dictCfgThing.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThing> dictCfgThing
        {
            get
            {
                return _dictCfgThing.Value;
            }
            set
            {
                _dictCfgThing.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 69, through _dictCfgThingLevel with index 69.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThingLevel> dictCfgThingLevel
        {
            get
            {
                return _dictCfgThingLevel.Value;
            }
            set
            {
                _dictCfgThingLevel.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 70, with Model.Item.ItemCount values, in _dictItemCount. Like slot 14, its name
        /// lacks a Cfg or Usr prefix, but it is handled in exactly the same way.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.ItemCount> dictItemCount
        {
            get
            {
                return _dictItemCount.Value;
            }
            set
            {
                _dictItemCount.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 71, through _dictLvlLock with Model.Item.LvlLock values, tied to index 71.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.LvlLock> dictLvlLock
        {
            get
            {
                return _dictLvlLock.Value;
            }
            set
            {
                _dictLvlLock.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 72, through _dictUsrEquipment, nine slots after _dictCfgEquipment.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrEquipment> dictUsrEquipment
        {
            get
            {
                return _dictUsrEquipment.Value;
            }
            set
            {
                _dictUsrEquipment.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 73, with Model.Item.UsrShip values, in _dictUsrShip with index 73.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrShip> dictUsrShip
        {
            get
            {
                return _dictUsrShip.Value;
            }
            set
            {
                _dictUsrShip.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 74 ends the first Model.Item run. The Model.Item tables at 98..101 come much later.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrThing> dictUsrThing
        {
            get
            {
                return _dictUsrThing.Value;
            }
            set
            {
                _dictUsrThing.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 75, through _dictUsrAccount. Its value type's namespace is used by no other table
        /// in this class, yet it is read and written exactly like the others.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Selreza.UsrAccount> dictUsrAccount
        {
            get
            {
                return _dictUsrAccount.Value;
            }
            set
            {
                _dictUsrAccount.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 76 opens the Model.Multiplayer run at 76..84, backed by _dictAllianceRank.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceRank> dictAllianceRank
        {
            get
            {
                return _dictAllianceRank.Value;
            }
            set
            {
                _dictAllianceRank.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 77, through _dictCfgChatPreset with index 77.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.CfgChatPreset> dictCfgChatPreset
        {
            get
            {
                return _dictCfgChatPreset.Value;
            }
            set
            {
                _dictCfgChatPreset.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 78, with Model.Multiplayer.Conversation values, in _dictConversation. Slot 79 holds
        /// _dictConversationInfo as a separate table.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.Conversation> dictConversation
        {
            get
            {
                return _dictConversation.Value;
            }
            set
            {
                _dictConversation.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 79, through _dictConversationInfo.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.ConversationInfo> dictConversationInfo
        {
            get
            {
                return _dictConversationInfo.Value;
            }
            set
            {
                _dictConversationInfo.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 80, through _dictUserFriendLink. Its name spells User in full, unlike the Usr
        /// tables, but its slot is simply index 80.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UserFriendLink> dictUserFriendLink
        {
            get
            {
                return _dictUserFriendLink.Value;
            }
            set
            {
                _dictUserFriendLink.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 81, _dictUsrAlliance. Slot 91's _dictUsrAllianceMap is a different table in a
        /// different namespace.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrAlliance> dictUsrAlliance
        {
            get
            {
                return _dictUsrAlliance.Value;
            }
            set
            {
                _dictUsrAlliance.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 82, through _dictUsrDetails with index 82.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrDetails> dictUsrDetails
        {
            get
            {
                return _dictUsrDetails.Value;
            }
            set
            {
                _dictUsrDetails.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 83, through _dictUsrInfo with Model.Multiplayer.UsrInfo values.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrInfo> dictUsrInfo
        {
            get
            {
                return _dictUsrInfo.Value;
            }
            set
            {
                _dictUsrInfo.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 84 closes the Model.Multiplayer run. Slot 76 holds _dictAllianceRank in another
        /// field.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrRank> dictUsrRank
        {
            get
            {
                return _dictUsrRank.Value;
            }
            set
            {
                _dictUsrRank.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 85, through _dictCfgStoryTrigger, a Model.Game table placed after the Multiplayer
        /// run. Reading it never involves slot 52.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStoryTrigger> dictCfgStoryTrigger
        {
            get
            {
                return _dictCfgStoryTrigger.Value;
            }
            set
            {
                _dictCfgStoryTrigger.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 86, through _dictCfgTactic. The literal 86 in the constructor and in Serialize
        /// fixes its place; this property plays no part in that.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgTactic> dictCfgTactic
        {
            get
            {
                return _dictCfgTactic.Value;
            }
            set
            {
                _dictCfgTactic.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 87, with Model.Game.CfgDrawLot values, in _dictCfgDrawLot. _dictCfgDrawLotList is a
        /// separate table at 102.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLot> dictCfgDrawLot
        {
            get
            {
                return _dictCfgDrawLot.Value;
            }
            set
            {
                _dictCfgDrawLot.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 88, through _dictUsrDownTime, directly before _document at 89.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDownTime> dictUsrDownTime
        {
            get
            {
                return _dictUsrDownTime.Value;
            }
            set
            {
                _dictUsrDownTime.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 89, with Model.Document values, through _document. Callers and overriders reach it
        /// under the name document rather than a dict-prefixed one.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Document> document
        {
            get
            {
                return _document.Value;
            }
            set
            {
                _document.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 90 opens the run 90..97, which is mostly Model.SubMap, backed by _dictCfgSubMap.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgSubMap> dictCfgSubMap
        {
            get
            {
                return _dictCfgSubMap.Value;
            }
            set
            {
                _dictCfgSubMap.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 91, through _dictUsrAllianceMap, a Model.Farm type inside the SubMap run.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrAllianceMap> dictUsrAllianceMap
        {
            get
            {
                return _dictUsrAllianceMap.Value;
            }
            set
            {
                _dictUsrAllianceMap.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 92, through _dictUsrSubMap with index 92.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrSubMap> dictUsrSubMap
        {
            get
            {
                return _dictUsrSubMap.Value;
            }
            set
            {
                _dictUsrSubMap.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 93, forwarded to _dictUai with Model.SubMap.Uai values and index 93 on both sides.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.Uai> dictUai
        {
            get
            {
                return _dictUai.Value;
            }
            set
            {
                _dictUai.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 94, through _dictUsrCell.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrCell> dictUsrCell
        {
            get
            {
                return _dictUsrCell.Value;
            }
            set
            {
                _dictUsrCell.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 95, whose value type is declared directly in Model rather than Model.SubMap, placed
        /// among the SubMap tables and backed by _dictMapPoint2MF.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.MapPoint2MF> dictMapPoint2MF
        {
            get
            {
                return _dictMapPoint2MF.Value;
            }
            set
            {
                _dictMapPoint2MF.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 96, through _dictCfgEntity. _dictUsrEntity follows at 97.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgEntity> dictCfgEntity
        {
            get
            {
                return _dictCfgEntity.Value;
            }
            set
            {
                _dictCfgEntity.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 97, the last of the 90..97 run, through _dictUsrEntity.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrEntity> dictUsrEntity
        {
            get
            {
                return _dictUsrEntity.Value;
            }
            set
            {
                _dictUsrEntity.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 98 returns to Model.Item types for 98..101, backed by _dictCfgModifier.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgModifier> dictCfgModifier
        {
            get
            {
                return _dictCfgModifier.Value;
            }
            set
            {
                _dictCfgModifier.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 99, through _dictUsrModifier.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrModifier> dictUsrModifier
        {
            get
            {
                return _dictUsrModifier.Value;
            }
            set
            {
                _dictUsrModifier.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 100, through _dictCfgOfferSeries. The header space reserved in Serialize already
        /// covers it, because that reservation counts all 107 indices.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgOfferSeries> dictCfgOfferSeries
        {
            get
            {
                return _dictCfgOfferSeries.Value;
            }
            set
            {
                _dictCfgOfferSeries.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 101, _dictCfgItemOffer, the last Model.Item table.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgItemOffer> dictCfgItemOffer
        {
            get
            {
                return _dictCfgItemOffer.Value;
            }
            set
            {
                _dictCfgItemOffer.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 102, through _dictCfgDrawLotList, starting the final Model.Game run at 102..106.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLotList> dictCfgDrawLotList
        {
            get
            {
                return _dictCfgDrawLotList.Value;
            }
            set
            {
                _dictCfgDrawLotList.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 103, through _dictUsrDrawLotList.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDrawLotList> dictUsrDrawLotList
        {
            get
            {
                return _dictUsrDrawLotList.Value;
            }
            set
            {
                _dictUsrDrawLotList.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 104, through _dictCfgHint. _dictCfgHintLine follows at 105.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHint> dictCfgHint
        {
            get
            {
                return _dictCfgHint.Value;
            }
            set
            {
                _dictCfgHint.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 105, through _dictCfgHintLine, the second-to-last index.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHintLine> dictCfgHintLine
        {
            get
            {
                return _dictCfgHintLine.Value;
            }
            set
            {
                _dictCfgHintLine.Value = value;
            }
        }
        
        /// <summary>
        /// Slot 106, the highest index and the one named by the class-wide constant 106, backed by
        /// _dictCfgReputation. A table added after it would take 107.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgReputation> dictCfgReputation
        {
            get
            {
                return _dictCfgReputation.Value;
            }
            set
            {
                _dictCfgReputation.Value = value;
            }
        }
        
        /// <summary>
        /// This returns true only while nothing under the child tracker is dirty. It does not check
        /// __extraFixedBytes, which Serialize does check.
        /// </summary>
        public bool CanDirectCopy()
        {
            // This reads the child tracker from the constructor, not the dirtyTracker that was
            // passed in. The answer therefore reflects the tables of this object through the
            // tracker they were built with.
            return !__tracker.IsDirty;
        }
        
        /// <summary>
        /// This returns the original segment itself, not a copy.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // This class never writes into __originalBytes, so the header here still holds the
            // last index that the constructor read, even after tables have been reassigned.
            return __originalBytes;
        }
        
        /// <summary>
        /// This returns the number of bytes written at offset. targetBytes is passed by ref so the
        /// helpers can replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A full rewrite happens when anything under this object's tracker is dirty, or when
            // the constructor produced extra fixed bytes. Otherwise the original bytes are copied
            // back unchanged.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                // startOffset pins where this object begins in targetBytes, and every later call
                // and WriteSize receives it. For example, with offset 1000 on entry, the first
                // table call below receives offset 1436.
                var startOffset = offset;
                // The header is reserved before any table is written: 8 bytes plus one 4-byte slot
                // for each of the 107 indices 0..106, so 8 + 4 * 107 = 436 bytes. Each table's
                // bytes start at startOffset + 436 or later.
                offset += (8 + 4 * (106 + 1));
                // Each call passes startOffset so its slot in the header can be found, and the
                // current offset so its bytes can be placed. The index argument must equal the one
                // used for the same field in the constructor. Otherwise a table is read back from
                // the wrong slot.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CbDocument>>(ref targetBytes, startOffset, offset, 0, ref _dictCbDocument);
                // The running offset passed here is the one advanced by the previous call's return
                // value, so the calls must stay in sequence. If index 0 returned 20 bytes from
                // offset 1436, index 1 starts at 1456; a call that returns 0 leaves the next table
                // at the same position.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgBaseDoc>>(ref targetBytes, startOffset, offset, 1, ref _dictCfgBaseDoc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.CfgDoc>>(ref targetBytes, startOffset, offset, 2, ref _dictCfgDoc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.ConfigDataVersion>>(ref targetBytes, startOffset, offset, 3, ref _dictConfigDataVersion);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrBaseDoc>>(ref targetBytes, startOffset, offset, 4, ref _dictUsrBaseDoc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.UsrDoc>>(ref targetBytes, startOffset, offset, 5, ref _dictUsrDoc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Vector3MF>>(ref targetBytes, startOffset, offset, 6, ref _dictVector3MF);
                // targetBytes is passed by ref at every call, so if a helper swaps in a larger
                // array, each later call and WriteSize works on that new array through the same
                // variable.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncident>>(ref targetBytes, startOffset, offset, 7, ref _dictCfgIncident);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgIncidentGroup>>(ref targetBytes, startOffset, offset, 8, ref _dictCfgIncidentGroup);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPath>>(ref targetBytes, startOffset, offset, 9, ref _dictCfgPath);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgPlanet>>(ref targetBytes, startOffset, offset, 10, ref _dictCfgPlanet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgRoute>>(ref targetBytes, startOffset, offset, 11, ref _dictCfgRoute);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSchedule>>(ref targetBytes, startOffset, offset, 12, ref _dictCfgSchedule);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.CfgSmuggling>>(ref targetBytes, startOffset, offset, 13, ref _dictCfgSmuggling);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.PlanetClimate>>(ref targetBytes, startOffset, offset, 14, ref _dictPlanetClimate);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrIncident>>(ref targetBytes, startOffset, offset, 15, ref _dictUsrIncident);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>>(ref targetBytes, startOffset, offset, 16, ref _dictUsrPlanet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrSchedule>>(ref targetBytes, startOffset, offset, 17, ref _dictUsrSchedule);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrStageInfo>>(ref targetBytes, startOffset, offset, 18, ref _dictUsrStageInfo);
                // Index 19 starts the Model.Battle block. The generic type argument here must be
                // the same dictionary type that the constructor used for _dictCfgAddBuffAction, or
                // the segment would not match the ref parameter.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAddBuffAction>>(ref targetBytes, startOffset, offset, 19, ref _dictCfgAddBuffAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgAi>>(ref targetBytes, startOffset, offset, 20, ref _dictCfgAi);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBattleAction>>(ref targetBytes, startOffset, offset, 21, ref _dictCfgBattleAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgBuff>>(ref targetBytes, startOffset, offset, 22, ref _dictCfgBuff);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgDmgAction>>(ref targetBytes, startOffset, offset, 23, ref _dictCfgDmgAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgHealAction>>(ref targetBytes, startOffset, offset, 24, ref _dictCfgHealAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgRmBuffAction>>(ref targetBytes, startOffset, offset, 25, ref _dictCfgRmBuffAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgShieldAction>>(ref targetBytes, startOffset, offset, 26, ref _dictCfgShieldAction);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgSkill>>(ref targetBytes, startOffset, offset, 27, ref _dictCfgSkill);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgStage>>(ref targetBytes, startOffset, offset, 28, ref _dictCfgStage);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrBattle>>(ref targetBytes, startOffset, offset, 29, ref _dictUsrBattle);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrFleet>>(ref targetBytes, startOffset, offset, 30, ref _dictUsrFleet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.UsrStage>>(ref targetBytes, startOffset, offset, 31, ref _dictUsrStage);
                // Index 32 starts the Model.Character block. The calls advance offset one after
                // another, so a table's bytes land after all tables with lower indices.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgClassTitle>>(ref targetBytes, startOffset, offset, 32, ref _dictCfgClassTitle);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgCurve>>(ref targetBytes, startOffset, offset, 33, ref _dictCfgCurve);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CfgLevel>>(ref targetBytes, startOffset, offset, 34, ref _dictCfgLevel);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.Character>>(ref targetBytes, startOffset, offset, 35, ref _dictCharacter);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharElemStat>>(ref targetBytes, startOffset, offset, 36, ref _dictCharElemStat);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Character.CharStat>>(ref targetBytes, startOffset, offset, 37, ref _dictCharStat);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialBuilding>>(ref targetBytes, startOffset, offset, 38, ref _dictCfgInitialBuilding);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgInitialFarm>>(ref targetBytes, startOffset, offset, 39, ref _dictCfgInitialFarm);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgThingHelp>>(ref targetBytes, startOffset, offset, 40, ref _dictCfgThingHelp);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.CfgTreeNode>>(ref targetBytes, startOffset, offset, 41, ref _dictCfgTreeNode);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(ref targetBytes, startOffset, offset, 42, ref _dictUsrBuilding);
                // Index 43 starts the Model.Game block at 43..61. Its position in targetBytes
                // depends on the sizes returned for indices 0..42.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgAchievement>>(ref targetBytes, startOffset, offset, 43, ref _dictCfgAchievement);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgGame>>(ref targetBytes, startOffset, offset, 44, ref _dictCfgGame);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgIapPackage>>(ref targetBytes, startOffset, offset, 45, ref _dictCfgIapPackage);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuest>>(ref targetBytes, startOffset, offset, 46, ref _dictCfgQuest);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgQuestSet>>(ref targetBytes, startOffset, offset, 47, ref _dictCfgQuestSet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRegularQuestSet>>(ref targetBytes, startOffset, offset, 48, ref _dictCfgRegularQuestSet);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardBundle>>(ref targetBytes, startOffset, offset, 49, ref _dictCfgRewardBundle);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgRewardVal>>(ref targetBytes, startOffset, offset, 50, ref _dictCfgRewardVal);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgServer>>(ref targetBytes, startOffset, offset, 51, ref _dictCfgServer);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStory>>(ref targetBytes, startOffset, offset, 52, ref _dictCfgStory);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgVip>>(ref targetBytes, startOffset, offset, 53, ref _dictCfgVip);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAchievement>>(ref targetBytes, startOffset, offset, 54, ref _dictUsrAchievement);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrAttackEvent>>(ref targetBytes, startOffset, offset, 55, ref _dictUsrAttackEvent);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrGameAccount>>(ref targetBytes, startOffset, offset, 56, ref _dictUsrGameAccount);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrMail>>(ref targetBytes, startOffset, offset, 57, ref _dictUsrMail);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrQuest>>(ref targetBytes, startOffset, offset, 58, ref _dictUsrQuest);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardBundle>>(ref targetBytes, startOffset, offset, 59, ref _dictUsrRewardBundle);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrRewardVal>>(ref targetBytes, startOffset, offset, 60, ref _dictUsrRewardVal);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrUpdate>>(ref targetBytes, startOffset, offset, 61, ref _dictUsrUpdate);
                // Index 62 starts the first Model.Item block, mirroring the constructor's index 62
                // for _dictCfgCorrelation.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgCorrelation>>(ref targetBytes, startOffset, offset, 62, ref _dictCfgCorrelation);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgEquipment>>(ref targetBytes, startOffset, offset, 63, ref _dictCfgEquipment);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgMonster>>(ref targetBytes, startOffset, offset, 64, ref _dictCfgMonster);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgRecipe>>(ref targetBytes, startOffset, offset, 65, ref _dictCfgRecipe);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgSalvageRecipe>>(ref targetBytes, startOffset, offset, 66, ref _dictCfgSalvageRecipe);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgShip>>(ref targetBytes, startOffset, offset, 67, ref _dictCfgShip);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThing>>(ref targetBytes, startOffset, offset, 68, ref _dictCfgThing);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgThingLevel>>(ref targetBytes, startOffset, offset, 69, ref _dictCfgThingLevel);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.ItemCount>>(ref targetBytes, startOffset, offset, 70, ref _dictItemCount);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.LvlLock>>(ref targetBytes, startOffset, offset, 71, ref _dictLvlLock);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrEquipment>>(ref targetBytes, startOffset, offset, 72, ref _dictUsrEquipment);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrShip>>(ref targetBytes, startOffset, offset, 73, ref _dictUsrShip);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrThing>>(ref targetBytes, startOffset, offset, 74, ref _dictUsrThing);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Selreza.UsrAccount>>(ref targetBytes, startOffset, offset, 75, ref _dictUsrAccount);
                // Index 76 starts the Model.Multiplayer block at 76..84.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceRank>>(ref targetBytes, startOffset, offset, 76, ref _dictAllianceRank);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.CfgChatPreset>>(ref targetBytes, startOffset, offset, 77, ref _dictCfgChatPreset);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.Conversation>>(ref targetBytes, startOffset, offset, 78, ref _dictConversation);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.ConversationInfo>>(ref targetBytes, startOffset, offset, 79, ref _dictConversationInfo);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UserFriendLink>>(ref targetBytes, startOffset, offset, 80, ref _dictUserFriendLink);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrAlliance>>(ref targetBytes, startOffset, offset, 81, ref _dictUsrAlliance);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrDetails>>(ref targetBytes, startOffset, offset, 82, ref _dictUsrDetails);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrInfo>>(ref targetBytes, startOffset, offset, 83, ref _dictUsrInfo);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrRank>>(ref targetBytes, startOffset, offset, 84, ref _dictUsrRank);
                // Index 85 holds a Model.Game table after the Multiplayer block. The literal must
                // match the constructor's 85 for _dictCfgStoryTrigger.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgStoryTrigger>>(ref targetBytes, startOffset, offset, 85, ref _dictCfgStoryTrigger);
                // Index 86 writes _dictCfgTactic, apart from the other Model.Battle tables,
                // exactly as the constructor reads it.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Battle.CfgTactic>>(ref targetBytes, startOffset, offset, 86, ref _dictCfgTactic);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLot>>(ref targetBytes, startOffset, offset, 87, ref _dictCfgDrawLot);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDownTime>>(ref targetBytes, startOffset, offset, 88, ref _dictUsrDownTime);
                // Index 89 writes _document, matching the 89 the constructor used to build it.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Document>>(ref targetBytes, startOffset, offset, 89, ref _document);
                // Index 90 starts the mostly Model.SubMap block at 90..97.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgSubMap>>(ref targetBytes, startOffset, offset, 90, ref _dictCfgSubMap);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrAllianceMap>>(ref targetBytes, startOffset, offset, 91, ref _dictUsrAllianceMap);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrSubMap>>(ref targetBytes, startOffset, offset, 92, ref _dictUsrSubMap);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.Uai>>(ref targetBytes, startOffset, offset, 93, ref _dictUai);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrCell>>(ref targetBytes, startOffset, offset, 94, ref _dictUsrCell);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.MapPoint2MF>>(ref targetBytes, startOffset, offset, 95, ref _dictMapPoint2MF);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.CfgEntity>>(ref targetBytes, startOffset, offset, 96, ref _dictCfgEntity);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.UsrEntity>>(ref targetBytes, startOffset, offset, 97, ref _dictUsrEntity);
                // Index 98 returns to Model.Item tables for 98..101.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgModifier>>(ref targetBytes, startOffset, offset, 98, ref _dictCfgModifier);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.UsrModifier>>(ref targetBytes, startOffset, offset, 99, ref _dictUsrModifier);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgOfferSeries>>(ref targetBytes, startOffset, offset, 100, ref _dictCfgOfferSeries);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Item.CfgItemOffer>>(ref targetBytes, startOffset, offset, 101, ref _dictCfgItemOffer);
                // Index 102 starts the final Model.Game block, 102..106.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgDrawLotList>>(ref targetBytes, startOffset, offset, 102, ref _dictCfgDrawLotList);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.UsrDrawLotList>>(ref targetBytes, startOffset, offset, 103, ref _dictUsrDrawLotList);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHint>>(ref targetBytes, startOffset, offset, 104, ref _dictCfgHint);
                // Index 105 is written just before the last call. At this point offset already
                // covers every table from 0 to 105.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgHintLine>>(ref targetBytes, startOffset, offset, 105, ref _dictCfgHintLine);
                // Index 106 is the last table written. Its return value advances offset to the end
                // of the object, and WriteSize uses that end.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Game.CfgReputation>>(ref targetBytes, startOffset, offset, 106, ref _dictCfgReputation);
                // WriteSize is given the same last index, 106, used for the header reservation. If
                // a table is added, this value, the 106 in the header sum and the 106 passed to
                // CreateExtraFixedBytes must all move together.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 106);
            }
            else
            {
                // This direct copy writes out __originalBytes as they are, so it is only correct
                // while no table has changed. The condition above routes every changed state to
                // the rewrite branch.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
        
        /// <summary>
        /// There are 107 entries, one per index 0..106, and all keep the default value 0. The array
        /// is static and read-only, so it is shared by every instance and every TTypeResolver.
        /// </summary>
        static readonly int[] __elementSizes = new int[107];
    }
}

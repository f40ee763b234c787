/*
 * Bundles one string-keyed Dictionary per model type into a single object that ZeroFormatter can
 * serialize as a whole. Each private field is the storage behind one public virtual property. The
 * Index attribute on that property, not the field or declaration order, fixes where the collection
 * sits in the binary layout. The accessors add no logic: a getter returns the stored dictionary
 * reference and a setter replaces the whole dictionary. The constructor assigns nothing, so every
 * collection is null until a caller or the deserializer sets it.
 */
using ZeroFormatter;
using System.Collections.Generic;

/// <summary>
/// ZeroFormatter reads this attribute to build a formatter for the type. It needs the public
/// parameterless constructor below and public virtual properties marked with Index. Because the
/// constructor creates no dictionaries, code reading a fresh instance must check each property for
/// null before calling Count, Add or the indexer.
/// </summary>
[ZeroFormattable]
public class DerivedDict
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public DerivedDict()
    {
    }
	
    /// <summary>
    /// Backing field for the Index 0 property. Fields are declared in the same order as their
    /// indexes. That order only helps a reader; the serializer looks only at the Index on each
    /// property. A new collection needs both a field here and a matching property below.
    /// </summary>
    private  Dictionary<string, Model.CbDocument> _dictCbDocument;
	
    /// <summary>
    /// Backing fields hold whatever the setters assign, including null. No field is readonly, so
    /// both the setter and code inside the class can replace a whole collection at any time.
    /// </summary>
    private  Dictionary<string, Model.CfgBaseDoc> _dictCfgBaseDoc;
	
    private  Dictionary<string, Model.CfgDoc> _dictCfgDoc;
	
    /// <summary>
    /// Dictionaries from the root Model namespace take indexes 0 through 6, this one at index 3.
    /// </summary>
    private  Dictionary<string, Model.ConfigDataVersion> _dictConfigDataVersion;
	
    private  Dictionary<string, Model.UsrBaseDoc> _dictUsrBaseDoc;
	
    private  Dictionary<string, Model.UsrDoc> _dictUsrDoc;
	
    /// <summary>
    /// Vector3MF sits in the root Model namespace beside the document types, at index 6.
    /// MapPoint2MF further down is the only other root-namespace value type added after these.
    /// </summary>
    private  Dictionary<string, Model.Vector3MF> _dictVector3MF;
	
    /// <summary>
    /// Start of the Model.Atlas group. Fields from here through _dictUsrStageInfo back indexes 7 to
    /// 18 in the same order.
    /// </summary>
    private  Dictionary<string, Model.Atlas.CfgIncident> _dictCfgIncident;
	
    private  Dictionary<string, Model.Atlas.CfgIncidentGroup> _dictCfgIncidentGroup;
	
    private  Dictionary<string, Model.Atlas.CfgPath> _dictCfgPath;
	
    private  Dictionary<string, Model.Atlas.CfgPlanet> _dictCfgPlanet;
	
    private  Dictionary<string, Model.Atlas.CfgRoute> _dictCfgRoute;
	
    private  Dictionary<string, Model.Atlas.CfgSchedule> _dictCfgSchedule;
	
    private  Dictionary<string, Model.Atlas.CfgSmuggling> _dictCfgSmuggling;
	
    /// <summary>
    /// PlanetClimate is the one Atlas value type here without a Cfg or Usr prefix. It still follows
    /// the same key and index pattern, at index 14.
    /// </summary>
    private  Dictionary<string, Model.Atlas.PlanetClimate> _dictPlanetClimate;
	
    private  Dictionary<string, Model.Atlas.UsrIncident> _dictUsrIncident;
	
    private  Dictionary<string, Model.Atlas.UsrPlanet> _dictUsrPlanet;
	
    private  Dictionary<string, Model.Atlas.UsrSchedule> _dictUsrSchedule;
	
    private  Dictionary<string, Model.Atlas.UsrStageInfo> _dictUsrStageInfo;
	
    /// <summary>
    /// Start of the Model.Battle group, indexes 19 to 31. Its action types (add buff, damage, heal,
    /// remove buff, shield) each have their own dictionary rather than sharing one.
    /// </summary>
    private  Dictionary<string, Model.Battle.CfgAddBuffAction> _dictCfgAddBuffAction;
	
    private  Dictionary<string, Model.Battle.CfgAi> _dictCfgAi;
	
    private  Dictionary<string, Model.Battle.CfgBattleAction> _dictCfgBattleAction;
	
    private  Dictionary<string, Model.Battle.CfgBuff> _dictCfgBuff;
	
    private  Dictionary<string, Model.Battle.CfgDmgAction> _dictCfgDmgAction;
	
    private  Dictionary<string, Model.Battle.CfgHealAction> _dictCfgHealAction;
	
    private  Dictionary<string, Model.Battle.CfgRmBuffAction> _dictCfgRmBuffAction;
	
    private  Dictionary<string, Model.Battle.CfgShieldAction> _dictCfgShieldAction;
	
    private  Dictionary<string, Model.Battle.CfgSkill> _dictCfgSkill;
	
    private  Dictionary<string, Model.Battle.CfgStage> _dictCfgStage;
	
    private  Dictionary<string, Model.Battle.UsrBattle> _dictUsrBattle;
	
    private  Dictionary<string, Model.Battle.UsrFleet> _dictUsrFleet;
	
    private  Dictionary<string, Model.Battle.UsrStage> _dictUsrStage;
	
    /// <summary>
    /// Start of the Model.Character group, indexes 32 to 37. Model.Character.Character repeats its
    /// namespace's last segment, so the full name is used here to refer to the class.
    /// </summary>
    private  Dictionary<string, Model.Character.CfgClassTitle> _dictCfgClassTitle;
	
    private  Dictionary<string, Model.Character.CfgCurve> _dictCfgCurve;
	
    private  Dictionary<string, Model.Character.CfgLevel> _dictCfgLevel;
	
    private  Dictionary<string, Model.Character.Character> _dictCharacter;
	
    private  Dictionary<string, Model.Character.CharElemStat> _dictCharElemStat;
	
    private  Dictionary<string, Model.Character.CharStat> _dictCharStat;
	
    /// <summary>
    /// Start of the Model.Farm group, indexes 38 to 42. UsrAllianceMap is also a Farm type but is
    /// declared much later at index 91.
    /// </summary>
    private  Dictionary<string, Model.Farm.CfgInitialBuilding> _dictCfgInitialBuilding;
	
    private  Dictionary<string, Model.Farm.CfgInitialFarm> _dictCfgInitialFarm;
	
    private  Dictionary<string, Model.Farm.CfgThingHelp> _dictCfgThingHelp;
	
    private  Dictionary<string, Model.Farm.CfgTreeNode> _dictCfgTreeNode;
	
    private  Dictionary<string, Model.Farm.UsrBuilding> _dictUsrBuilding;
	
    /// <summary>
    /// Start of the Model.Game group, indexes 43 to 61. Later Game types (CfgStoryTrigger,
    /// CfgDrawLot, UsrDownTime and the hint, draw list and reputation types) come after index 84,
    /// outside this block.
    /// </summary>
    private  Dictionary<string, Model.Game.CfgAchievement> _dictCfgAchievement;
	
    private  Dictionary<string, Model.Game.CfgGame> _dictCfgGame;
	
    private  Dictionary<string, Model.Game.CfgIapPackage> _dictCfgIapPackage;
	
    private  Dictionary<string, Model.Game.CfgQuest> _dictCfgQuest;
	
    private  Dictionary<string, Model.Game.CfgQuestSet> _dictCfgQuestSet;
	
    private  Dictionary<string, Model.Game.CfgRegularQuestSet> _dictCfgRegularQuestSet;
	
    private  Dictionary<string, Model.Game.CfgRewardBundle> _dictCfgRewardBundle;
	
    private  Dictionary<string, Model.Game.CfgRewardVal> _dictCfgRewardVal;
	
    private  Dictionary<string, Model.Game.CfgServer> _dictCfgServer;
	
    private  Dictionary<string, Model.Game.CfgStory> _dictCfgStory;
	
    private  Dictionary<string, Model.Game.CfgVip> _dictCfgVip;
	
    private  Dictionary<string, Model.Game.UsrAchievement> _dictUsrAchievement;
	
    private  Dictionary<string, Model.Game.UsrAttackEvent> _dictUsrAttackEvent;
	
    private  Dictionary<string, Model.Game.UsrGameAccount> _dictUsrGameAccount;
	
    private  Dictionary<string, Model.Game.UsrMail> _dictUsrMail;
	
    private  Dictionary<string, Model.Game.UsrQuest> _dictUsrQuest;
	
    private  Dictionary<string, Model.Game.UsrRewardBundle> _dictUsrRewardBundle;
	
    private  Dictionary<string, Model.Game.UsrRewardVal> _dictUsrRewardVal;
	
    private  Dictionary<string, Model.Game.UsrUpdate> _dictUsrUpdate;
	
    /// <summary>
    /// Start of the Model.Item group, indexes 62 to 74. ItemCount and LvlLock have no Cfg or Usr
    /// prefix, as with PlanetClimate.
    /// </summary>
    private  Dictionary<string, Model.Item.CfgCorrelation> _dictCfgCorrelation;
	
    private  Dictionary<string, Model.Item.CfgEquipment> _dictCfgEquipment;
	
    private  Dictionary<string, Model.Item.CfgMonster> _dictCfgMonster;
	
    private  Dictionary<string, Model.Item.CfgRecipe> _dictCfgRecipe;
	
    private  Dictionary<string, Model.Item.CfgSalvageRecipe> _dictCfgSalvageRecipe;
	
    private  Dictionary<string, Model.Item.CfgShip> _dictCfgShip;
	
    private  Dictionary<string, Model.Item.CfgThing> _dictCfgThing;
	
    private  Dictionary<string, Model.Item.CfgThingLevel> _dictCfgThingLevel;
	
    private  Dictionary<string, Model.Item.ItemCount> _dictItemCount;
	
    private  Dictionary<string, Model.Item.LvlLock> _dictLvlLock;
	
    private  Dictionary<string, Model.Item.UsrEquipment> _dictUsrEquipment;
	
    private  Dictionary<string, Model.Item.UsrShip> _dictUsrShip;
	
    private  Dictionary<string, Model.Item.UsrThing> _dictUsrThing;
	
    /// <summary>
    /// The single Model.Selreza type, backing index 75, between the Item and Multiplayer groups.
    /// </summary>
    private  Dictionary<string, Model.Selreza.UsrAccount> _dictUsrAccount;
	
    /// <summary>
    /// Start of the Model.Multiplayer group, indexes 76 to 84. UserFriendLink is spelled with
    /// "User" rather than "Usr"; the property name dictUserFriendLink keeps that spelling.
    /// </summary>
    private  Dictionary<string, Model.Multiplayer.AllianceRank> _dictAllianceRank;
	
    private  Dictionary<string, Model.Multiplayer.CfgChatPreset> _dictCfgChatPreset;
	
    private  Dictionary<string, Model.Multiplayer.Conversation> _dictConversation;
	
    private  Dictionary<string, Model.Multiplayer.ConversationInfo> _dictConversationInfo;
	
    private  Dictionary<string, Model.Multiplayer.UserFriendLink> _dictUserFriendLink;
	
    private  Dictionary<string, Model.Multiplayer.UsrAlliance> _dictUsrAlliance;
	
    private  Dictionary<string, Model.Multiplayer.UsrDetails> _dictUsrDetails;
	
    private  Dictionary<string, Model.Multiplayer.UsrInfo> _dictUsrInfo;
	
    private  Dictionary<string, Model.Multiplayer.UsrRank> _dictUsrRank;
	
    /// <summary>
    /// From here on, fields are no longer grouped by namespace. Each new type was placed after the
    /// previous highest index, so declaration order still matches index order: 85 here, 86 next,
    /// and so on.
    /// </summary>
    private  Dictionary<string, Model.Game.CfgStoryTrigger> _dictCfgStoryTrigger;
	
    private  Dictionary<string, Model.Battle.CfgTactic> _dictCfgTactic;
	
    private  Dictionary<string, Model.Game.CfgDrawLot> _dictCfgDrawLot;
	
    private  Dictionary<string, Model.Game.UsrDownTime> _dictUsrDownTime;
	
    /// <summary>
    /// This field and its property break the dict-prefix naming (_document, document). Only the
    /// index, 89, matters to the binary layout, so a rename would change no bytes but would break
    /// every caller that uses the name.
    /// </summary>
    private  Dictionary<string, Model.Document> _document;
	
    private  Dictionary<string, Model.SubMap.CfgSubMap> _dictCfgSubMap;

    /// <summary>
    /// A Farm type placed among SubMap fields; it backs index 91 between CfgSubMap at 90 and
    /// UsrSubMap at 92.
    /// </summary>
    private Dictionary<string, Model.Farm.UsrAllianceMap> _dictUsrAllianceMap;

    private Dictionary<string, Model.SubMap.UsrSubMap> _dictUsrSubMap;

    private Dictionary<string, Model.SubMap.Uai> _dictUai;

    private Dictionary<string, Model.SubMap.UsrCell> _dictUsrCell;

    /// <summary>
    /// Second root-namespace value type after Vector3MF, backing index 95.
    /// </summary>
    private Dictionary<string, Model.MapPoint2MF> _dictMapPoint2MF;

    private Dictionary<string, Model.SubMap.CfgEntity> _dictCfgEntity;

    private Dictionary<string, Model.SubMap.UsrEntity> _dictUsrEntity;

    /// <summary>
    /// Modifier and offer types from Model.Item back indexes 98 to 101, far from the main Item
    /// block at 62 to 74.
    /// </summary>
    private Dictionary<string, Model.Item.CfgModifier> _dictCfgModifier;

    private Dictionary<string, Model.Item.UsrModifier> _dictUsrModifier;

    private Dictionary<string, Model.Item.CfgOfferSeries> _dictCfgOfferSeries;

    private Dictionary<string, Model.Item.CfgItemOffer> _dictCfgItemOffer;

	/// <summary>
	/// The Game types here back indexes 102 to 106 in declaration order.
	/// </summary>
	private Dictionary<string, Model.Game.CfgDrawLotList> _dictCfgDrawLotList;

	private Dictionary<string, Model.Game.UsrDrawLotList> _dictUsrDrawLotList;
	
	private Dictionary<string, Model.Game.CfgHint> _dictCfgHint;


	private Dictionary<string, Model.Game.CfgHintLine> _dictCfgHintLine;

	/// <summary>
	/// Last backing field, paired with the highest index, 106.
	/// </summary>
	private Dictionary<string, Model.Game.CfgReputation> _dictCfgReputation;

	/// <summary>
	/// Index values must stay unique and must not be reassigned. ZeroFormatter finds each property
	/// in the bytes by this number, not by name. If indexes 0 and 1 were swapped, data written
	/// earlier would be read into the wrong collection with the wrong value type.
	/// </summary>
	[Index(0)]
	public virtual Dictionary<string, Model.CbDocument> dictCbDocument { get { return this._dictCbDocument; } set { this._dictCbDocument=value; } }
	
	/// <summary>
	/// ZeroFormatter requires the indexed properties to be public and virtual. Dropping virtual
	/// from any one of them makes the type unusable by the formatter, not just that property.
	/// </summary>
	[Index(1)]
	public virtual Dictionary<string, Model.CfgBaseDoc> dictCfgBaseDoc { get { return this._dictCfgBaseDoc; } set { this._dictCfgBaseDoc=value; } }
	
	[Index(2)]
	public virtual Dictionary<string, Model.CfgDoc> dictCfgDoc { get { return this._dictCfgDoc; } set { this._dictCfgDoc=value; } }
	
	[Index(3)]
	public virtual Dictionary<string, Model.ConfigDataVersion> dictConfigDataVersion { get { return this._dictConfigDataVersion; } set { this._dictConfigDataVersion=value; } }
	
	/// <summary>
	/// Getter and setter pass straight to the field. Assigning a dictionary stores that same
	/// instance, so later edits through the caller's reference show up here and in any later
	/// serialization.
	/// </summary>
	[Index(4)]
	public virtual Dictionary<string, Model.UsrBaseDoc> dictUsrBaseDoc { get { return this._dictUsrBaseDoc; } set { this._dictUsrBaseDoc=value; } }
	
	[Index(5)]
	public virtual Dictionary<string, Model.UsrDoc> dictUsrDoc { get { return this._dictUsrDoc; } set { this._dictUsrDoc=value; } }
	
	[Index(6)]
	public virtual Dictionary<string, Model.Vector3MF> dictVector3MF { get { return this._dictVector3MF; } set { this._dictVector3MF=value; } }
	
	/// <summary>
	/// Each Atlas property below carries the index that matches its field's position in the Atlas
	/// block above.
	/// </summary>
	[Index(7)]
	public virtual Dictionary<string, Model.Atlas.CfgIncident> dictCfgIncident { get { return this._dictCfgIncident; } set { this._dictCfgIncident=value; } }
	
	[Index(8)]
	public virtual Dictionary<string, Model.Atlas.CfgIncidentGroup> dictCfgIncidentGroup { get { return this._dictCfgIncidentGroup; } set { this._dictCfgIncidentGroup=value; } }
	
	[Index(9)]
	public virtual Dictionary<string, Model.Atlas.CfgPath> dictCfgPath { get { return this._dictCfgPath; } set { this._dictCfgPath=value; } }
	
	[Index(10)]
	public virtual Dictionary<string, Model.Atlas.CfgPlanet> dictCfgPlanet { get { return this._dictCfgPlanet; } set { this._dictCfgPlanet=value; } }
	
	[Index(11)]
	public virtual Dictionary<string, Model.Atlas.CfgRoute> dictCfgRoute { get { return this._dictCfgRoute; } set { this._dictCfgRoute=value; } }
	
	[Index(12)]
	public virtual Dictionary<string, Model.Atlas.CfgSchedule> dictCfgSchedule { get { return this._dictCfgSchedule; } set { this._dictCfgSchedule=value; } }
	
	[Index(13)]
	public virtual Dictionary<string, Model.Atlas.CfgSmuggling> dictCfgSmuggling { get { return this._dictCfgSmuggling; } set { this._dictCfgSmuggling=value; } }
	
	[Index(14)]
	public virtual Dictionary<string, Model.Atlas.PlanetClimate> dictPlanetClimate { get { return this._dictPlanetClimate; } set { this._dictPlanetClimate=value; } }
	
	[Index(15)]
	public virtual Dictionary<string, Model.Atlas.UsrIncident> dictUsrIncident { get { return this._dictUsrIncident; } set { this._dictUsrIncident=value; } }
	
	[Index(16)]
	public virtual Dictionary<string, Model.Atlas.UsrPlanet> dictUsrPlanet { get { return this._dictUsrPlanet; } set { this._dictUsrPlanet=value; } }
	
	[Index(17)]
	public virtual Dictionary<string, Model.Atlas.UsrSchedule> dictUsrSchedule { get { return this._dictUsrSchedule; } set { this._dictUsrSchedule=value; } }
	
	[Index(18)]
	public virtual Dictionary<string, Model.Atlas.UsrStageInfo> dictUsrStageInfo { get { return this._dictUsrStageInfo; } set { this._dictUsrStageInfo=value; } }
	
	/// <summary>
	/// Battle properties keep the 19 to 31 range. The action dictionaries follow alphabetical order
	/// by type name, not any order of execution.
	/// </summary>
	[Index(19)]
	public virtual Dictionary<string, Model.Battle.CfgAddBuffAction> dictCfgAddBuffAction { get { return this._dictCfgAddBuffAction; } set { this._dictCfgAddBuffAction=value; } }
	
	[Index(20)]
	public virtual Dictionary<string, Model.Battle.CfgAi> dictCfgAi { get { return this._dictCfgAi; } set { this._dictCfgAi=value; } }
	
	[Index(21)]
	public virtual Dictionary<string, Model.Battle.CfgBattleAction> dictCfgBattleAction { get { return this._dictCfgBattleAction; } set { this._dictCfgBattleAction=value; } }
	
	[Index(22)]
	public virtual Dictionary<string, Model.Battle.CfgBuff> dictCfgBuff { get { return this._dictCfgBuff; } set { this._dictCfgBuff=value; } }
	
	[Index(23)]
	public virtual Dictionary<string, Model.Battle.CfgDmgAction> dictCfgDmgAction { get { return this._dictCfgDmgAction; } set { this._dictCfgDmgAction=value; } }
	
	[Index(24)]
	public virtual Dictionary<string, Model.Battle.CfgHealAction> dictCfgHealAction { get { return this._dictCfgHealAction; } set { this._dictCfgHealAction=value; } }
	
	[Index(25)]
	public virtual Dictionary<string, Model.Battle.CfgRmBuffAction> dictCfgRmBuffAction { get { return this._dictCfgRmBuffAction; } set { this._dictCfgRmBuffAction=value; } }
	
	[Index(26)]
	public virtual Dictionary<string, Model.Battle.CfgShieldAction> dictCfgShieldAction { get { return this._dictCfgShieldAction; } set { this._dictCfgShieldAction=value; } }
	
	[Index(27)]
	public virtual Dictionary<string, Model.Battle.CfgSkill> dictCfgSkill { get { return this._dictCfgSkill; } set { this._dictCfgSkill=value; } }
	
	[Index(28)]
	public virtual Dictionary<string, Model.Battle.CfgStage> dictCfgStage { get { return this._dictCfgStage; } set { this._dictCfgStage=value; } }
	
	[Index(29)]
	public virtual Dictionary<string, Model.Battle.UsrBattle> dictUsrBattle { get { return this._dictUsrBattle; } set { this._dictUsrBattle=value; } }
	
	[Index(30)]
	public virtual Dictionary<string, Model.Battle.UsrFleet> dictUsrFleet { get { return this._dictUsrFleet; } set { this._dictUsrFleet=value; } }
	
	[Index(31)]
	public virtual Dictionary<string, Model.Battle.UsrStage> dictUsrStage { get { return this._dictUsrStage; } set { this._dictUsrStage=value; } }
	
	/// <summary>
	/// Character collections take 32 to 37. Replacing the whole dictionary through the setter
	/// discards every entry it held; the old instance is untouched.
	/// </summary>
	[Index(32)]
	public virtual Dictionary<string, Model.Character.CfgClassTitle> dictCfgClassTitle { get { return this._dictCfgClassTitle; } set { this._dictCfgClassTitle=value; } }
	
	[Index(33)]
	public virtual Dictionary<string, Model.Character.CfgCurve> dictCfgCurve { get { return this._dictCfgCurve; } set { this._dictCfgCurve=value; } }
	
	[Index(34)]
	public virtual Dictionary<string, Model.Character.CfgLevel> dictCfgLevel { get { return this._dictCfgLevel; } set { this._dictCfgLevel=value; } }
	
	[Index(35)]
	public virtual Dictionary<string, Model.Character.Character> dictCharacter { get { return this._dictCharacter; } set { this._dictCharacter=value; } }
	
	[Index(36)]
	public virtual Dictionary<string, Model.Character.CharElemStat> dictCharElemStat { get { return this._dictCharElemStat; } set { this._dictCharElemStat=value; } }
	
	[Index(37)]
	public virtual Dictionary<string, Model.Character.CharStat> dictCharStat { get { return this._dictCharStat; } set { this._dictCharStat=value; } }
	
	/// <summary>
	/// Farm collections take 38 to 42.
	/// </summary>
	[Index(38)]
	public virtual Dictionary<string, Model.Farm.CfgInitialBuilding> dictCfgInitialBuilding { get { return this._dictCfgInitialBuilding; } set { this._dictCfgInitialBuilding=value; } }
	
	[Index(39)]
	public virtual Dictionary<string, Model.Farm.CfgInitialFarm> dictCfgInitialFarm { get { return this._dictCfgInitialFarm; } set { this._dictCfgInitialFarm=value; } }
	
	[Index(40)]
	public virtual Dictionary<string, Model.Farm.CfgThingHelp> dictCfgThingHelp { get { return this._dictCfgThingHelp; } set { this._dictCfgThingHelp=value; } }
	
	[Index(41)]
	public virtual Dictionary<string, Model.Farm.CfgTreeNode> dictCfgTreeNode { get { return this._dictCfgTreeNode; } set { this._dictCfgTreeNode=value; } }
	
	[Index(42)]
	public virtual Dictionary<string, Model.Farm.UsrBuilding> dictUsrBuilding { get { return this._dictUsrBuilding; } set { this._dictUsrBuilding=value; } }
	
	/// <summary>
	/// Game collections take 43 to 61, the largest single-namespace block.
	/// </summary>
	[Index(43)]
	public virtual Dictionary<string, Model.Game.CfgAchievement> dictCfgAchievement { get { return this._dictCfgAchievement; } set { this._dictCfgAchievement=value; } }
	
	[Index(44)]
	public virtual Dictionary<string, Model.Game.CfgGame> dictCfgGame { get { return this._dictCfgGame; } set { this._dictCfgGame=value; } }
	
	[Index(45)]
	public virtual Dictionary<string, Model.Game.CfgIapPackage> dictCfgIapPackage { get { return this._dictCfgIapPackage; } set { this._dictCfgIapPackage=value; } }
	
	[Index(46)]
	public virtual Dictionary<string, Model.Game.CfgQuest> dictCfgQuest { get { return this._dictCfgQuest; } set { this._dictCfgQuest=value; } }
	
	[Index(47)]
	public virtual Dictionary<string, Model.Game.CfgQuestSet> dictCfgQuestSet { get { return this._dictCfgQuestSet; } set { this._dictCfgQuestSet=value; } }
	
	[Index(48)]
	public virtual Dictionary<string, Model.Game.CfgRegularQuestSet> dictCfgRegularQuestSet { get { return this._dictCfgRegularQuestSet; } set { this._dictCfgRegularQuestSet=value; } }
	
	[Index(49)]
	public virtual Dictionary<string, Model.Game.CfgRewardBundle> dictCfgRewardBundle { get { return this._dictCfgRewardBundle; } set { this._dictCfgRewardBundle=value; } }
	
	[Index(50)]
	public virtual Dictionary<string, Model.Game.CfgRewardVal> dictCfgRewardVal { get { return this._dictCfgRewardVal; } set { this._dictCfgRewardVal=value; } }
	
	[Index(51)]
	public virtual Dictionary<string, Model.Game.CfgServer> dictCfgServer { get { return this._dictCfgServer; } set { this._dictCfgServer=value; } }
	
	[Index(52)]
	public virtual Dictionary<string, Model.Game.CfgStory> dictCfgStory { get { return this._dictCfgStory; } set { this._dictCfgStory=value; } }
	
	[Index(53)]
	public virtual Dictionary<string, Model.Game.CfgVip> dictCfgVip { get { return this._dictCfgVip; } set { this._dictCfgVip=value; } }
	
	[Index(54)]
	public virtual Dictionary<string, Model.Game.UsrAchievement> dictUsrAchievement { get { return this._dictUsrAchievement; } set { this._dictUsrAchievement=value; } }
	
	[Index(55)]
	public virtual Dictionary<string, Model.Game.UsrAttackEvent> dictUsrAttackEvent { get { return this._dictUsrAttackEvent; } set { this._dictUsrAttackEvent=value; } }
	
	[Index(56)]
	public virtual Dictionary<string, Model.Game.UsrGameAccount> dictUsrGameAccount { get { return this._dictUsrGameAccount; } set { this._dictUsrGameAccount=value; } }
	
	[Index(57)]
	public virtual Dictionary<string, Model.Game.UsrMail> dictUsrMail { get { return this._dictUsrMail; } set { this._dictUsrMail=value; } }
	
	/// <summary>
	/// Keys use the default string comparer, which is ordinal and case-sensitive, so "q1" and "Q1"
	/// are separate entries. Add with an existing key throws ArgumentException, while the indexer
	/// setter overwrites the old value.
	/// </summary>
	[Index(58)]
	public virtual Dictionary<string, Model.Game.UsrQuest> dictUsrQuest { get { return this._dictUsrQuest; } set { this._dictUsrQuest=value; } }
	
	[Index(59)]
	public virtual Dictionary<string, Model.Game.UsrRewardBundle> dictUsrRewardBundle { get { return this._dictUsrRewardBundle; } set { this._dictUsrRewardBundle=value; } }
	
	[Index(60)]
	public virtual Dictionary<string, Model.Game.UsrRewardVal> dictUsrRewardVal { get { return this._dictUsrRewardVal; } set { this._dictUsrRewardVal=value; } }
	
	[Index(61)]
	public virtual Dictionary<string, Model.Game.UsrUpdate> dictUsrUpdate { get { return this._dictUsrUpdate; } set { this._dictUsrUpdate=value; } }
	
	/// <summary>
	/// Item collections take 62 to 74.
	/// </summary>
	[Index(62)]
	public virtual Dictionary<string, Model.Item.CfgCorrelation> dictCfgCorrelation { get { return this._dictCfgCorrelation; } set { this._dictCfgCorrelation=value; } }
	
	[Index(63)]
	public virtual Dictionary<string, Model.Item.CfgEquipment> dictCfgEquipment { get { return this._dictCfgEquipment; } set { this._dictCfgEquipment=value; } }
	
	[Index(64)]
	public virtual Dictionary<string, Model.Item.CfgMonster> dictCfgMonster { get { return this._dictCfgMonster; } set { this._dictCfgMonster=value; } }
	
	[Index(65)]
	public virtual Dictionary<string, Model.Item.CfgRecipe> dictCfgRecipe { get { return this._dictCfgRecipe; } set { this._dictCfgRecipe=value; } }
	
	[Index(66)]
	public virtual Dictionary<string, Model.Item.CfgSalvageRecipe> dictCfgSalvageRecipe { get { return this._dictCfgSalvageRecipe; } set { this._dictCfgSalvageRecipe=value; } }
	
	[Index(67)]
	public virtual Dictionary<string, Model.Item.CfgShip> dictCfgShip { get { return this._dictCfgShip; } set { this._dictCfgShip=value; } }
	
	[Index(68)]
	public virtual Dictionary<string, Model.Item.CfgThing> dictCfgThing { get { return this._dictCfgThing; } set { this._dictCfgThing=value; } }
	
	[Index(69)]
	public virtual Dictionary<string, Model.Item.CfgThingLevel> dictCfgThingLevel { get { return this._dictCfgThingLevel; } set { this._dictCfgThingLevel=value; } }
	
	/// <summary>
	/// A lookup with a missing key through the indexer throws KeyNotFoundException; TryGetValue
	/// returns false instead. Either call on a null property throws NullReferenceException first.
	/// </summary>
	[Index(70)]
	public virtual Dictionary<string, Model.Item.ItemCount> dictItemCount { get { return this._dictItemCount; } set { this._dictItemCount=value; } }
	
	[Index(71)]
	public virtual Dictionary<string, Model.Item.LvlLock> dictLvlLock { get { return this._dictLvlLock; } set { this._dictLvlLock=value; } }
	
	[Index(72)]
	public virtual Dictionary<string, Model.Item.UsrEquipment> dictUsrEquipment { get { return this._dictUsrEquipment; } set { this._dictUsrEquipment=value; } }
	
	[Index(73)]
	public virtual Dictionary<string, Model.Item.UsrShip> dictUsrShip { get { return this._dictUsrShip; } set { this._dictUsrShip=value; } }
	
	[Index(74)]
	public virtual Dictionary<string, Model.Item.UsrThing> dictUsrThing { get { return this._dictUsrThing; } set { this._dictUsrThing=value; } }
	
	/// <summary>
	/// This value type comes from the Model.Selreza namespace. It is the only collection at index
	/// 75 and is serialized like the others.
	/// </summary>
	[Index(75)]
	public virtual Dictionary<string, Model.Selreza.UsrAccount> dictUsrAccount { get { return this._dictUsrAccount; } set { this._dictUsrAccount=value; } }
	
	/// <summary>
	/// Multiplayer collections take 76 to 84, right after the single Selreza entry at 75.
	/// </summary>
	[Index(76)]
	public virtual Dictionary<string, Model.Multiplayer.AllianceRank> dictAllianceRank { get { return this._dictAllianceRank; } set { this._dictAllianceRank=value; } }
	
	[Index(77)]
	public virtual Dictionary<string, Model.Multiplayer.CfgChatPreset> dictCfgChatPreset { get { return this._dictCfgChatPreset; } set { this._dictCfgChatPreset=value; } }
	
	[Index(78)]
	public virtual Dictionary<string, Model.Multiplayer.Conversation> dictConversation { get { return this._dictConversation; } set { this._dictConversation=value; } }
	
	[Index(79)]
	public virtual Dictionary<string, Model.Multiplayer.ConversationInfo> dictConversationInfo { get { return this._dictConversationInfo; } set { this._dictConversationInfo=value; } }
	
	[Index(80)]
	public virtual Dictionary<string, Model.Multiplayer.UserFriendLink> dictUserFriendLink { get { return this._dictUserFriendLink; } set { this._dictUserFriendLink=value; } }
	
	[Index(81)]
	public virtual Dictionary<string, Model.Multiplayer.UsrAlliance> dictUsrAlliance { get { return this._dictUsrAlliance; } set { this._dictUsrAlliance=value; } }
	
	[Index(82)]
	public virtual Dictionary<string, Model.Multiplayer.UsrDetails> dictUsrDetails { get { return this._dictUsrDetails; } set { this._dictUsrDetails=value; } }
	
	[Index(83)]
	public virtual Dictionary<string, Model.Multiplayer.UsrInfo> dictUsrInfo { get { return this._dictUsrInfo; } set { this._dictUsrInfo=value; } }
	
	[Index(84)]
	public virtual Dictionary<string, Model.Multiplayer.UsrRank> dictUsrRank { get { return this._dictUsrRank; } set { this._dictUsrRank=value; } }
	
	/// <summary>
	/// Index 85 begins the entries that mix namespaces. Their indexes still rise by one each with
	/// no gaps through 106.
	/// </summary>
	[Index(85)]
	public virtual Dictionary<string, Model.Game.CfgStoryTrigger> dictCfgStoryTrigger { get { return this._dictCfgStoryTrigger; } set { this._dictCfgStoryTrigger=value; } }
	
	[Index(86)]
	public virtual Dictionary<string, Model.Battle.CfgTactic> dictCfgTactic { get { return this._dictCfgTactic; } set { this._dictCfgTactic=value; } }
	
	[Index(87)]
	public virtual Dictionary<string, Model.Game.CfgDrawLot> dictCfgDrawLot { get { return this._dictCfgDrawLot; } set { this._dictCfgDrawLot=value; } }
	
	[Index(88)]
	public virtual Dictionary<string, Model.Game.UsrDownTime> dictUsrDownTime { get { return this._dictUsrDownTime; } set { this._dictUsrDownTime=value; } }
	
	/// <summary>
	/// Lower-case, prefix-free name for the Model.Document collection at index 89. Callers refer to
	/// it as document, not dictDocument.
	/// </summary>
	[Index(89)]
	public virtual Dictionary<string, Model.Document> document { get { return this._document; } set { this._document=value; } }
	
	/// <summary>
	/// The extra spaces around = in this and later setters do not change behaviour; they still only
	/// store the value.
	/// </summary>
	[Index(90)]
	public virtual Dictionary<string, Model.SubMap.CfgSubMap> dictCfgSubMap { get { return this._dictCfgSubMap; } set { this._dictCfgSubMap = value; } }

	[Index(91)]
	public virtual Dictionary<string, Model.Farm.UsrAllianceMap> dictUsrAllianceMap { get { return this._dictUsrAllianceMap; } set { this._dictUsrAllianceMap = value; } }
	
	[Index(92)]
	public virtual Dictionary<string, Model.SubMap.UsrSubMap> dictUsrSubMap { get { return this._dictUsrSubMap; } set { this._dictUsrSubMap = value; } }
	
	/// <summary>
	/// Uai is a SubMap type whose name has no Cfg or Usr prefix, at index 93.
	/// </summary>
	[Index(93)]
	public virtual Dictionary<string, Model.SubMap.Uai> dictUai { get { return this._dictUai; } set { this._dictUai = value; } }

    [Index(94)]
	public virtual Dictionary<string, Model.SubMap.UsrCell> dictUsrCell { get { return this._dictUsrCell; } set { this._dictUsrCell = value; } }

    /// <summary>
    /// MapPoint2MF is keyed by string like every other collection here; the Index attribute
    /// indentation above differs from earlier lines but has no effect.
    /// </summary>
    [Index(95)]
	public virtual Dictionary<string, Model.MapPoint2MF> dictMapPoint2MF { get { return this._dictMapPoint2MF; } set { this._dictMapPoint2MF = value; } }

    [Index(96)]
	public virtual Dictionary<string, Model.SubMap.CfgEntity> dictCfgEntity { get { return this._dictCfgEntity; } set { this._dictCfgEntity = value; } }

    [Index(97)]
	public virtual Dictionary<string, Model.SubMap.UsrEntity> dictUsrEntity { get { return this._dictUsrEntity; } set { this._dictUsrEntity = value; } }

    /// <summary>
    /// The paired Cfg and Usr modifier collections sit at adjacent indexes 98 and 99.
    /// </summary>
    [Index(98)]
	public virtual Dictionary<string, Model.Item.CfgModifier> dictCfgModifier { get { return this._dictCfgModifier; } set { this._dictCfgModifier = value; } }

    [Index(99)]
	public virtual Dictionary<string, Model.Item.UsrModifier> dictUsrModifier { get { return this._dictUsrModifier; } set { this._dictUsrModifier = value; } }

    /// <summary>
    /// Offer series and item offers take 100 and 101.
    /// </summary>
    [Index(100)]
	public virtual Dictionary<string, Model.Item.CfgOfferSeries> dictCfgOfferSeries { get { return this._dictCfgOfferSeries; } set { this._dictCfgOfferSeries = value; } }

    [Index(101)]
	public virtual Dictionary<string, Model.Item.CfgItemOffer> dictCfgItemOffer { get { return this._dictCfgItemOffer; } set { this._dictCfgItemOffer = value; } }

    /// <summary>
    /// Draw-lot list collections at 102 and 103 are separate from dictCfgDrawLot at 87.
    /// </summary>
    [Index(102)]
	public virtual Dictionary<string, Model.Game.CfgDrawLotList> dictCfgDrawLotList { get { return this._dictCfgDrawLotList; } set { this._dictCfgDrawLotList = value; } }

    [Index(103)]
	public virtual Dictionary<string, Model.Game.UsrDrawLotList> dictUsrDrawLotList { get { return this._dictUsrDrawLotList; } set { this._dictUsrDrawLotList = value; } }
	
	/// <summary>
	/// The hint collections take 104 and 105.
	/// </summary>
	[Index(104)]
	public virtual Dictionary<string, Model.Game.CfgHint> dictCfgHint { get { return this._dictCfgHint; } set { this._dictCfgHint = value; } }
	
	[Index(105)]
	public virtual Dictionary<string, Model.Game.CfgHintLine> dictCfgHintLine { get { return this._dictCfgHintLine; } set { this._dictCfgHintLine = value; } }

	/// <summary>
	/// Highest index in use, 106, so a new collection should take 107. ZeroFormatter's versioning
	/// expects new properties at the end, so data written before the addition stays readable.
	/// </summary>
	[Index(106)]
	public virtual Dictionary<string, Model.Game.CfgReputation> dictCfgReputation { get { return this._dictCfgReputation; } set { this._dictCfgReputation = value; } }


}

/*
 * Defines one large ZeroFormatter-serializable configuration record with fifty-six virtual
 * properties at indices 6 through 61. Most are Int32, and the rest are Double, Single, String,
 * String[] and List<String>. Each getter returns its private field, and each setter forwards the
 * field by reference, with the property name, to the inherited SetDelayedProperty. The class adds
 * no logic of its own beyond UpdateRepository, which hands the instance to the CfgGame repository.
 * The obsolete _unusedMethod only names Dictionary<String, CfgGame> for ahead-of-time builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgGame : CfgDoc
    {
        /// <summary>
        /// The empty constructor assigns nothing, so a zero or null here can mean either a stored
        /// value or one that was never assigned.
        /// </summary>
        private Int32 _startingMoney;
        private Int32 _startingResource1;
        private Int32 _startingResource2;
        private Int32 _startingResource3;
        private Int32 _startingGem;
        private Int32 _startingMight;
        private Int32 _startingCargo;
        /// <summary>
        /// This field is a Double, unlike the Int32 fields around it, so it keeps fractional
        /// values. Changing any field's numeric type also changes its serialized form under
        /// ZeroFormatter.
        /// </summary>
        private Double _energyCdr;
        private Int32 _maxEnergy;
        private Int32 _mightTierConst;
        private Int32 _restatGemCost;
        private Int32 _restatFameCost;
        private Int32 _customizeGemCost;
        private Int32 _heroSlotGemCost;
        private Int32 _skillSlotGemCost;
        private Int32 _equipmentSlotGemCost;
        private Int32 _consumableSlotGemCost;
        private Int32 _regWheelMoneyCost;
        private Int32 _premiumWheelGemCost;
        /// <summary>
        /// The trailing 10 is part of the name. This is a separate Int32 at its own index, and no
        /// code here derives it from premiumWheelGemCost.
        /// </summary>
        private Int32 _premiumWheelGemCost10;
        private Double _offhandModifier;
        private Int32 _createAllianceCost;
        private Int32 _refillEnergyGemCost;
        private String[] _startingPlanetIds;
        /// <summary>
        /// This field is a Single, not a Double, and the class mixes both widths. C# promotes an
        /// expression that combines, for example, timeToTravelPerUnit with energyPerTravelUnit to
        /// Double.
        /// </summary>
        private Single _timeToTravelPerUnit;
        private Int32 _stampMax;
        private Int32 _stampMaxTimeLimit;
        private Single _timeFactor;
        private Int32 _pvpLevelLock;
        private Double _energyPerTravelUnit;
        private Int32 _energyPerBattle;
        private Int32 _smugglingTime;
        private Int32 _miningTime;
        private String _mothershipId;
        private Int32 _battleTime;
        private Int32 _startingStamp;
        private List<String> _iapPacksToGrant;
        private Single _mothershipSpd;
        private Single _fleetSpd;
        private Int32 _allianceCount;
        private Int32 _allianceEditCost;
        private Single _spySpd;
        private Double _capitalDefensePeriod;
        private Double _capitalGracefulPeriod;
        private Single _suggestedPowerMult;
        private Int32 _energyPerMiningHour;
        private Int32 _memberHelpTimeinSecond;
        private String _memberHelpRewardId;
        private Int32 _memberHelpPerDay;
        private String _demoStageAId;
        private String _demoStageBId;
        private String _allianceRewardId;
        private Int32 _submapDeployRange;
        private Int32 _energyPerPvpLandBattle;
        private Int32 _fireFightingInSec;
        private Int32 _timeToStayOnLandInSec;
        #region CfgGame
        /// <summary>
        /// Indices run without gaps from 6 to 61 in declaration order. ZeroFormatter binds by this
        /// number, so a new property should take 62. Reusing or renumbering an existing index makes
        /// older serialized data fill the wrong members.
        /// </summary>
        [IndexAttribute(6)]
        public virtual Int32 startingMoney
        {
            get { return _startingMoney; }
            // Every setter gives SetDelayedProperty the backing field by reference and the
            // property's name as a literal. A rename must change both, because the compiler does
            // not check the literal.
            set { SetDelayedProperty(ref _startingMoney, value, "startingMoney"); }
        }
        [IndexAttribute(7)]
        public virtual Int32 startingResource1
        {
            get { return _startingResource1; }
            set { SetDelayedProperty(ref _startingResource1, value, "startingResource1"); }
        }
        [IndexAttribute(8)]
        public virtual Int32 startingResource2
        {
            get { return _startingResource2; }
            set { SetDelayedProperty(ref _startingResource2, value, "startingResource2"); }
        }
        [IndexAttribute(9)]
        public virtual Int32 startingResource3
        {
            get { return _startingResource3; }
            set { SetDelayedProperty(ref _startingResource3, value, "startingResource3"); }
        }
        [IndexAttribute(10)]
        public virtual Int32 startingGem
        {
            get { return _startingGem; }
            set { SetDelayedProperty(ref _startingGem, value, "startingGem"); }
        }
        [IndexAttribute(11)]
        public virtual Int32 startingMight
        {
            get { return _startingMight; }
            set { SetDelayedProperty(ref _startingMight, value, "startingMight"); }
        }
        [IndexAttribute(12)]
        public virtual Int32 startingCargo
        {
            get { return _startingCargo; }
            set { SetDelayedProperty(ref _startingCargo, value, "startingCargo"); }
        }
        [IndexAttribute(13)]
        public virtual Double energyCdr
        {
            get { return _energyCdr; }
            set { SetDelayedProperty(ref _energyCdr, value, "energyCdr"); }
        }
        [IndexAttribute(14)]
        public virtual Int32 maxEnergy
        {
            get { return _maxEnergy; }
            set { SetDelayedProperty(ref _maxEnergy, value, "maxEnergy"); }
        }
        [IndexAttribute(15)]
        public virtual Int32 mightTierConst
        {
            get { return _mightTierConst; }
            set { SetDelayedProperty(ref _mightTierConst, value, "mightTierConst"); }
        }
        [IndexAttribute(16)]
        public virtual Int32 restatGemCost
        {
            get { return _restatGemCost; }
            set { SetDelayedProperty(ref _restatGemCost, value, "restatGemCost"); }
        }
        [IndexAttribute(17)]
        public virtual Int32 restatFameCost
        {
            get { return _restatFameCost; }
            set { SetDelayedProperty(ref _restatFameCost, value, "restatFameCost"); }
        }
        [IndexAttribute(18)]
        public virtual Int32 customizeGemCost
        {
            get { return _customizeGemCost; }
            set { SetDelayedProperty(ref _customizeGemCost, value, "customizeGemCost"); }
        }
        [IndexAttribute(19)]
        public virtual Int32 heroSlotGemCost
        {
            get { return _heroSlotGemCost; }
            set { SetDelayedProperty(ref _heroSlotGemCost, value, "heroSlotGemCost"); }
        }
        [IndexAttribute(20)]
        public virtual Int32 skillSlotGemCost
        {
            get { return _skillSlotGemCost; }
            set { SetDelayedProperty(ref _skillSlotGemCost, value, "skillSlotGemCost"); }
        }
        [IndexAttribute(21)]
        public virtual Int32 equipmentSlotGemCost
        {
            get { return _equipmentSlotGemCost; }
            set { SetDelayedProperty(ref _equipmentSlotGemCost, value, "equipmentSlotGemCost"); }
        }
        [IndexAttribute(22)]
        public virtual Int32 consumableSlotGemCost
        {
            get { return _consumableSlotGemCost; }
            set { SetDelayedProperty(ref _consumableSlotGemCost, value, "consumableSlotGemCost"); }
        }
        [IndexAttribute(23)]
        public virtual Int32 regWheelMoneyCost
        {
            get { return _regWheelMoneyCost; }
            set { SetDelayedProperty(ref _regWheelMoneyCost, value, "regWheelMoneyCost"); }
        }
        [IndexAttribute(24)]
        public virtual Int32 premiumWheelGemCost
        {
            get { return _premiumWheelGemCost; }
            set { SetDelayedProperty(ref _premiumWheelGemCost, value, "premiumWheelGemCost"); }
        }
        [IndexAttribute(25)]
        public virtual Int32 premiumWheelGemCost10
        {
            get { return _premiumWheelGemCost10; }
            set { SetDelayedProperty(ref _premiumWheelGemCost10, value, "premiumWheelGemCost10"); }
        }
        [IndexAttribute(26)]
        public virtual Double offhandModifier
        {
            get { return _offhandModifier; }
            set { SetDelayedProperty(ref _offhandModifier, value, "offhandModifier"); }
        }
        [IndexAttribute(27)]
        public virtual Int32 createAllianceCost
        {
            get { return _createAllianceCost; }
            set { SetDelayedProperty(ref _createAllianceCost, value, "createAllianceCost"); }
        }
        [IndexAttribute(28)]
        public virtual Int32 refillEnergyGemCost
        {
            get { return _refillEnergyGemCost; }
            set { SetDelayedProperty(ref _refillEnergyGemCost, value, "refillEnergyGemCost"); }
        }
        /// <summary>
        /// The getter returns the stored array itself, so replacing an element in place changes
        /// this record without calling the setter. Only a whole new array goes through
        /// SetDelayedProperty.
        /// </summary>
        [IndexAttribute(29)]
        public virtual String[] startingPlanetIds
        {
            get { return _startingPlanetIds; }
            set { SetDelayedProperty(ref _startingPlanetIds, value, "startingPlanetIds"); }
        }
        [IndexAttribute(30)]
        public virtual Single timeToTravelPerUnit
        {
            get { return _timeToTravelPerUnit; }
            set { SetDelayedProperty(ref _timeToTravelPerUnit, value, "timeToTravelPerUnit"); }
        }
        [IndexAttribute(31)]
        public virtual Int32 stampMax
        {
            get { return _stampMax; }
            set { SetDelayedProperty(ref _stampMax, value, "stampMax"); }
        }
        [IndexAttribute(32)]
        public virtual Int32 stampMaxTimeLimit
        {
            get { return _stampMaxTimeLimit; }
            set { SetDelayedProperty(ref _stampMaxTimeLimit, value, "stampMaxTimeLimit"); }
        }
        [IndexAttribute(33)]
        public virtual Single timeFactor
        {
            get { return _timeFactor; }
            set { SetDelayedProperty(ref _timeFactor, value, "timeFactor"); }
        }
        [IndexAttribute(34)]
        public virtual Int32 pvpLevelLock
        {
            get { return _pvpLevelLock; }
            set { SetDelayedProperty(ref _pvpLevelLock, value, "pvpLevelLock"); }
        }
        [IndexAttribute(35)]
        public virtual Double energyPerTravelUnit
        {
            get { return _energyPerTravelUnit; }
            set { SetDelayedProperty(ref _energyPerTravelUnit, value, "energyPerTravelUnit"); }
        }
        [IndexAttribute(36)]
        public virtual Int32 energyPerBattle
        {
            get { return _energyPerBattle; }
            set { SetDelayedProperty(ref _energyPerBattle, value, "energyPerBattle"); }
        }
        [IndexAttribute(37)]
        public virtual Int32 smugglingTime
        {
            get { return _smugglingTime; }
            set { SetDelayedProperty(ref _smugglingTime, value, "smugglingTime"); }
        }
        [IndexAttribute(38)]
        public virtual Int32 miningTime
        {
            get { return _miningTime; }
            set { SetDelayedProperty(ref _miningTime, value, "miningTime"); }
        }
        [IndexAttribute(39)]
        public virtual String mothershipId
        {
            get { return _mothershipId; }
            set { SetDelayedProperty(ref _mothershipId, value, "mothershipId"); }
        }
        [IndexAttribute(40)]
        public virtual Int32 battleTime
        {
            get { return _battleTime; }
            set { SetDelayedProperty(ref _battleTime, value, "battleTime"); }
        }
        [IndexAttribute(41)]
        public virtual Int32 startingStamp
        {
            get { return _startingStamp; }
            set { SetDelayedProperty(ref _startingStamp, value, "startingStamp"); }
        }
        /// <summary>
        /// This is a List&lt;String&gt;, not an array like startingPlanetIds. Add or Remove on the
        /// returned list edits this record directly and bypasses SetDelayedProperty, which only
        /// sees whole-list assignments.
        /// </summary>
        [IndexAttribute(42)]
        public virtual List<String> iapPacksToGrant
        {
            get { return _iapPacksToGrant; }
            set { SetDelayedProperty(ref _iapPacksToGrant, value, "iapPacksToGrant"); }
        }
        [IndexAttribute(43)]
        public virtual Single mothershipSpd
        {
            get { return _mothershipSpd; }
            set { SetDelayedProperty(ref _mothershipSpd, value, "mothershipSpd"); }
        }
        [IndexAttribute(44)]
        public virtual Single fleetSpd
        {
            get { return _fleetSpd; }
            set { SetDelayedProperty(ref _fleetSpd, value, "fleetSpd"); }
        }
        [IndexAttribute(45)]
        public virtual Int32 allianceCount
        {
            get { return _allianceCount; }
            set { SetDelayedProperty(ref _allianceCount, value, "allianceCount"); }
        }
        [IndexAttribute(46)]
        public virtual Int32 allianceEditCost
        {
            get { return _allianceEditCost; }
            set { SetDelayedProperty(ref _allianceEditCost, value, "allianceEditCost"); }
        }
        [IndexAttribute(47)]
        public virtual Single spySpd
        {
            get { return _spySpd; }
            set { SetDelayedProperty(ref _spySpd, value, "spySpd"); }
        }
        /// <summary>
        /// capitalDefensePeriod and capitalGracefulPeriod are Double, while battleTime,
        /// smugglingTime and miningTime are Int32, so only these two can hold fractions.
        /// </summary>
        [IndexAttribute(48)]
        public virtual Double capitalDefensePeriod
        {
            get { return _capitalDefensePeriod; }
            set { SetDelayedProperty(ref _capitalDefensePeriod, value, "capitalDefensePeriod"); }
        }
        [IndexAttribute(49)]
        public virtual Double capitalGracefulPeriod
        {
            get { return _capitalGracefulPeriod; }
            set { SetDelayedProperty(ref _capitalGracefulPeriod, value, "capitalGracefulPeriod"); }
        }
        [IndexAttribute(50)]
        public virtual Single suggestedPowerMult
        {
            get { return _suggestedPowerMult; }
            set { SetDelayedProperty(ref _suggestedPowerMult, value, "suggestedPowerMult"); }
        }
        [IndexAttribute(51)]
        public virtual Int32 energyPerMiningHour
        {
            get { return _energyPerMiningHour; }
            set { SetDelayedProperty(ref _energyPerMiningHour, value, "energyPerMiningHour"); }
        }
        [IndexAttribute(52)]
        public virtual Int32 memberHelpTimeinSecond
        {
            get { return _memberHelpTimeinSecond; }
            set { SetDelayedProperty(ref _memberHelpTimeinSecond, value, "memberHelpTimeinSecond"); }
        }
        [IndexAttribute(53)]
        public virtual String memberHelpRewardId
        {
            get { return _memberHelpRewardId; }
            set { SetDelayedProperty(ref _memberHelpRewardId, value, "memberHelpRewardId"); }
        }
        [IndexAttribute(54)]
        public virtual Int32 memberHelpPerDay
        {
            get { return _memberHelpPerDay; }
            set { SetDelayedProperty(ref _memberHelpPerDay, value, "memberHelpPerDay"); }
        }
        [IndexAttribute(55)]
        public virtual String demoStageAId
        {
            get { return _demoStageAId; }
            set { SetDelayedProperty(ref _demoStageAId, value, "demoStageAId"); }
        }
        [IndexAttribute(56)]
        public virtual String demoStageBId
        {
            get { return _demoStageBId; }
            set { SetDelayedProperty(ref _demoStageBId, value, "demoStageBId"); }
        }
        [IndexAttribute(57)]
        public virtual String allianceRewardId
        {
            get { return _allianceRewardId; }
            set { SetDelayedProperty(ref _allianceRewardId, value, "allianceRewardId"); }
        }
        [IndexAttribute(58)]
        public virtual Int32 submapDeployRange
        {
            get { return _submapDeployRange; }
            set { SetDelayedProperty(ref _submapDeployRange, value, "submapDeployRange"); }
        }
        [IndexAttribute(59)]
        public virtual Int32 energyPerPvpLandBattle
        {
            get { return _energyPerPvpLandBattle; }
            set { SetDelayedProperty(ref _energyPerPvpLandBattle, value, "energyPerPvpLandBattle"); }
        }
        [IndexAttribute(60)]
        public virtual Int32 fireFightingInSec
        {
            get { return _fireFightingInSec; }
            set { SetDelayedProperty(ref _fireFightingInSec, value, "fireFightingInSec"); }
        }
        [IndexAttribute(61)]
        public virtual Int32 timeToStayOnLandInSec
        {
            get { return _timeToStayOnLandInSec; }
            set { SetDelayedProperty(ref _timeToStayOnLandInSec, value, "timeToStayOnLandInSec"); }
        }
        #endregion CfgGame

        /// <summary>
        /// The constructor is public and parameterless and assigns nothing, so all fifty-six fields
        /// keep their defaults until set.
        /// </summary>
        public CfgGame()
        {
        }
        
        /// <summary>
        /// Overrides the base member to pass this record to RepositoryDao&lt;CfgGame&gt;, the
        /// repository for its own type.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgGame>.AddIfNotExist(this);
        }
        
        /// <summary>
        /// The error flag stops any call from compiling. CfgGame has no dictionary properties, so
        /// this body names no merge or delete helpers, only Dictionary&lt;String, CfgGame&gt;.
        /// </summary>
        [Obsolete("This method is only used to generate persistent types for AOT. Never use it.", true)]
        void _unusedMethod()
        {
            var _unused = new Dictionary<String, CfgGame>();
        }
    }
}

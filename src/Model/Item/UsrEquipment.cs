/*
 * Represents one piece of user-owned equipment that is stored with ZeroFormatter and linked to a
 * base character, its config entry and other equipment records. Every stored property writes
 * through SetDelayedProperty, while the IgnoreFormat members derive values on each read from the
 * shared RepositoryDao stores. Linked equipment is resolved from equipIdDict into equipDict, which
 * backs the equipment, CalculateWithEquipment and MaxLandTroopToBattle members. Level lookups walk
 * the config's levelMax tiers, and the upgrade checks compare those tiers with the current
 * account's balances. Calculate clones the character and adds class-based multipliers from a vals
 * table plus passive skill buffs, and CalculateWithEquipment then merges in the first linked
 * equipment's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Game;
using Service;
using ZeroFormatter;

namespace Model.Item {
    
    /// <summary>
    /// The Index values 11 through 22 fix each property's slot in the ZeroFormatter layout, so
    /// renumbering or reusing one changes how stored data is read back; members marked IgnoreFormat
    /// are left out of that layout.
    /// </summary>
    [ZeroFormattable]
    public class UsrEquipment : UsrThing {
        
        /// <summary>
        /// Each backing field is assigned only through its property setter, which passes it by ref
        /// with the property name to SetDelayedProperty; writing a field directly skips that call.
        /// </summary>
        private string _dataId;
        private int _ver;
        private string _usrGameAccountId;
        private CharacterClass _classType;
        private string _icon;
        private Model.Character.Character _character;
        /// <summary>
        /// Maps each slot to a string that equipDict matches first against record ids and then
        /// against cfgThingId values.
        /// </summary>
        private Dictionary<EquipmentSlot, string> _equipIdDict;
        private bool _equipped;
        private int _star;
        private double _might;
        /// <summary>
        /// Named numeric values for this item, read by Calculate's callers as the multiplier source
        /// and by MaxLandTroopToBattle.
        /// </summary>
        private Dictionary<VarType, double> _vals;
        private bool _inFleet;
        
        public UsrEquipment() {
        }

        
        [Index(11)]
        public virtual string dataId {
            get {
                return _dataId;
            }
            set {
                SetDelayedProperty(ref _dataId, value, "dataId");
            }
        }
        
        [Index(12)]
        public virtual int ver {
            get {
                return _ver;
            }
            set {
                SetDelayedProperty(ref _ver, value, "ver");
            }
        }
        
        [Index(13)]
        public virtual string usrGameAccountId {
            get {
                return _usrGameAccountId;
            }
            set {
                SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
            }
        }
        
        [Index(14)]
        public virtual CharacterClass classType {
            get {
                return _classType;
            }
            set {
                SetDelayedProperty(ref _classType, value, "classType");
            }
        }
        
        [Index(15)]
        public virtual string icon {
            get {
                return _icon;
            }
            set {
                SetDelayedProperty(ref _icon, value, "icon");
            }
        }
        
        /// <summary>
        /// Calculate clones this character as the base for every stat result, so it must be set
        /// before Calculate, CalculateWithEquipment or Power is called.
        /// </summary>
        [Index(16)]
        public virtual Model.Character.Character character {
            get {
                return _character;
            }
            set {
                SetDelayedProperty(ref _character, value, "character");
            }
        }
        
        [Index(17)]
        public virtual Dictionary<EquipmentSlot, string> equipIdDict {
            get {
                return _equipIdDict;
            }
            set {
                SetDelayedProperty(ref _equipIdDict, value, "equipIdDict");
            }
        }
        
        [Index(18)]
        public virtual bool equipped {
            get {
                return _equipped;
            }
            set {
                SetDelayedProperty(ref _equipped, value, "equipped");
            }
        }
        
        /// <summary>
        /// Besides the starMaxed cap of 5, star limits how many skills Calculate checks for passive
        /// buffs: star 2 checks skill indexes 0, 1 and 2.
        /// </summary>
        [Index(19)]
        public virtual int star {
            get {
                return _star;
            }
            set {
                SetDelayedProperty(ref _star, value, "star");
            }
        }
        
        [Index(20)]
        public virtual double might {
            get {
                return _might;
            }
            set {
                SetDelayedProperty(ref _might, value, "might");
            }
        }
        
        [Index(21)]
        public virtual Dictionary<VarType, double> vals {
            get {
                return _vals;
            }
            set {
                SetDelayedProperty(ref _vals, value, "vals");
            }
        }
        
        [Index(22)]
        public virtual bool inFleet {
            get {
                return _inFleet;
            }
            set {
                SetDelayedProperty(ref _inFleet, value, "inFleet");
            }
        }

        /// <summary>
        /// Prefers dataId when it is neither null nor empty, so a record with dataId "" is keyed by
        /// its id.
        /// </summary>
        [IgnoreFormat]
        public override string repoId {
            get {
                if (dataId != null && dataId != string.Empty) {
                    return dataId;
                }
                return id;
            }
        }
        
        /// <summary>
        /// A single dictionary instance is reused: every read of equipDict clears and refills it,
        /// so a reference obtained earlier changes under the caller on the next read.
        /// </summary>
        private Dictionary<EquipmentSlot, UsrEquipment> _equipDict = new Dictionary<EquipmentSlot, UsrEquipment>();
        
        /// <summary>
        /// For each slot it first looks for a record whose id equals the stored string, then falls
        /// back to a record with that cfgThingId under the same usrGameAccountId; slots with no
        /// match are left out of the result. Each slot scans the whole repository up to twice.
        /// </summary>
        [IgnoreFormat]
        public virtual Dictionary<EquipmentSlot, UsrEquipment> equipDict {
            get {
                _equipDict.Clear();
                if (equipIdDict != null)
                {
                    foreach (var kvp in equipIdDict)
                    {
                        // The match is recorded by a flag set inside the predicate instead of by
                        // testing the returned element, because a miss returns a default key/value
                        // pair.
                        var found = false;
                        var it = RepositoryDao<UsrEquipment>.GetAll().FirstOrDefault(e =>
                        {
                            if (e.Value.id == kvp.Value)
                            {
                                found = true;
                                return true;
                            }

                            return false;
                        });
                        if (found)
                        {
                            _equipDict[kvp.Key] = it.Value;
                            continue;
                        }
                        // The fallback match needs both the config id and the owning account to
                        // agree, so records of the same config owned by another account are not
                        // picked.
                        var it2 = RepositoryDao<UsrEquipment>.GetAll().FirstOrDefault(u =>
                        {
                            if (u.Value.cfgThingId == kvp.Value && u.Value.usrGameAccountId == usrGameAccountId)
                            {
                                found = true;
                                return true;
                            }

                            return false;
                        });
                        if (found)
                        {
                            _equipDict[kvp.Key] = it2.Value;
                            continue;
                        }
                    }
                }
                return _equipDict;
            }
        }
        
        /// <summary>
        /// Returns whichever entry the dictionary enumerates first, or null when no slot resolved;
        /// each read rebuilds equipDict twice, once for Count and once for First.
        /// </summary>
        [IgnoreFormat]
        public UsrEquipment equipment {
            get {
                return equipDict.Count > 0 ? equipDict.First().Value : null;
            }
        }
        
        public int Power(Dictionary<VarType, double> vals) {
            return character.stat.totalPower;
        }
        
        /// <summary>
        /// Looked up by cfgThingId on each access, so the result follows whatever is currently in
        /// the config repository.
        /// </summary>
        [IgnoreFormat]
        public CfgEquipment cfgEquipment {
            get {
                return RepositoryDao<CfgEquipment>.Get(cfgThingId);
            }
        }
        
        /// <summary>
        /// Level 0 means no tier. Otherwise it picks the first tier whose levelMax is at least
        /// level: with levelMax [10, 20, 30], level 15 gives tier 1, level 10 gives tier 0 and
        /// level 31 gives null.
        /// </summary>
        [IgnoreFormat]
        public override CfgThingLevel currentLevel {
            get {
                if (level == 0) {
                    return null;
                }
                var cfg = cfgEquipment;
                int ind = -1;
                for (int i = 0; i < cfg.levelMax.Length; i++) {
                    // level [1, levelMax]
                    if (level <= cfg.levelMax[i]) {
                        ind = i;
                        break;
                    }
                }
                if (ind < 0) {
                    return null;
                }
                return cfgEquipment.Level(ind);
            }
        }
        
        /// <summary>
        /// Uses level + 1 to find the tier that the next level falls in: with levelMax [10, 20,
        /// 30], level 10 gives tier 1 and level 30 gives null.
        /// </summary>
        [IgnoreFormat]
        public override CfgThingLevel nextLevel {
            get {
                var cfg = cfgEquipment;
                int ind = -1;
                for (int i = 0; i < cfg.levelMax.Length; i++) {
                    if (level + 1 <= cfg.levelMax[i]) {
                        ind = i;
                        break;
                    }
                }
                if (ind < 0) {
                    return null;
                }
                return cfgEquipment.Level(ind);
            }
        }
        
        /// <summary>
        /// True only when level equals the last entry of cfgThing.levelMax exactly.
        /// </summary>
        [IgnoreFormat]
        public override bool levelMaxed {
            get {
                return cfgThing.levelMax[cfgThing.levelMax.Length - 1] == level;
            }
        }
        
        [IgnoreFormat]
        public bool starMaxed {
            get {
                return star >= 5;
            }
        }
        
        /// <summary>
        /// Needs the account to hold this item's shard in consumableDict with at least
        /// UnlockShardCount(star + 1) of it; for example, star 2 is checked against the count for
        /// star 3. A missing shard entry or a maxed star gives false.
        /// </summary>
        public virtual bool CanStartUp(UsrGameAccount acc) {
            if (starMaxed) {
                return false;
            }
            var cfg = (CfgEquipment) cfgThing;
            if (acc.consumableDict.ContainsKey(cfg.shardId)) {
                var node = cfg.UnlockShardCount(star + 1);
                if (acc.consumableDict[cfg.shardId] >= node) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Once level is below the maximum, it compares money and the three resources with the next
        /// tier's costs, then compares each consumable in next.consumeDict with its amount scaled
        /// by ReqForUpgradeCrew(level) and rounded; for example, 10 with a multiplier of 1.5 needs
        /// 15. With no current account it returns true, and with a null consumableDict the
        /// consumable checks are skipped.
        /// </summary>
        [IgnoreFormat]
        public override bool canLevelUp {
            get {
                if (levelMaxed) {
                    return false;
                }
                var next = nextLevel;
                var acc = GameAccountService.GetUsrGameAccount();
                if (acc != null) {
                    if (acc.money < next.money || acc.resource1 < next.resource1
                        || acc.resource2 < next.resource2 || acc.resource3 < next.resource3) {
                        return false;
                    }
                    var mult = CfgThing.ReqForUpgradeCrew(level);
                    foreach (var node in next.consumeDict) {
                        var key = node.Key;
                        if (acc.consumableDict != null) {
                            if (!acc.consumableDict.ContainsKey(key) || acc.consumableDict[key] < (int)Math.Round(node.Value * mult)) {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
        }
        
        /// <summary>
        /// Computes this item and its first linked equipment separately with the same vals and
        /// includeBuff, then adds the second result into the first; with no linked equipment the
        /// plain Calculate result is returned.
        /// </summary>
        public virtual Model.Character.Character CalculateWithEquipment(Dictionary<VarType, double> vals,
            bool includeBuff) {
            var ch = Calculate(vals, includeBuff);
            Model.Character.Character eqCh = null;
            var eq = equipment;
            if (eq != null) {
                eqCh = eq.Calculate(vals, includeBuff);
            }
            if (eqCh != null) {
                // Attack, defence and HP are summed from each side's AtkForDisplay, DefForDisplay
                // and Hp results, and the three multipliers are then set to zero, so any later use
                // of ch.stat works from those sums alone.
                ch.stat.atk = ch.AtkForDisplay() + eqCh.AtkForDisplay();
                ch.stat.df = ch.DefForDisplay() + eqCh.DefForDisplay();
                ch.stat.hp = ch.Hp() + eqCh.Hp();
                ch.stat.atkMult = ch.stat.dfMult = ch.stat.hpMult = 0;
                ch.stat.spd = ch.stat.spd + eqCh.stat.spd;
                ch.stat.randC = ch.stat.randC + eqCh.stat.randC;
                ch.stat.critC = ch.stat.critC + eqCh.stat.critC;
                ch.stat.critDmgC = ch.stat.critDmgC + eqCh.stat.critDmgC;
                ch.stat.dex = ch.stat.dex + eqCh.stat.dex;
                ch.stat.totalPower = ch.stat.totalPower + eqCh.stat.totalPower;
                // Only elements present on both sides are merged, so an element that exists only
                // on the linked equipment is dropped.
                foreach (var kvp in ch.elemStatDict) {
                    if (eqCh.elemStatDict.ContainsKey(kvp.Key)) {
                        var e2 = eqCh.elemStatDict[kvp.Key];
                        ch.elemStatDict[kvp.Key].atk += e2.atk;
                        ch.elemStatDict[kvp.Key].atkMult += e2.atkMult;
                        ch.elemStatDict[kvp.Key].df += e2.df;
                        ch.elemStatDict[kvp.Key].dfMult += e2.dfMult;
                    }
                }
            }
            return ch;
        }
        
        /// <summary>
        /// Works on a clone, so the stored character is not modified. Multipliers are summed from
        /// vals by thingType and classType and then added to the stat and every element entry,
        /// after which passive skill buffs are applied when includeBuff is set.
        /// </summary>
        public virtual Model.Character.Character Calculate(Dictionary<VarType, double> vals, bool includeBuff = true) {
            var ch = character.Clone();
            var multAtk = 0.0;
            var multEAtk = 0.0;
            var multDef = 0.0;
            var multEDef = 0.0;
            var multHp = 0.0;
            // With null vals no multipliers are added; the buff step below still runs.
            if (vals != null) {
                // Each ship class adds its class-specific key plus its family-wide key: a Tank
                // with TroopCvAtkMult 0.1 and TroopAtkMult 0.05 gets +0.15 attack multiplier. Keys
                // absent from vals add 0, and a class outside these cases adds nothing.
                if (thingType == ThingType.Ship) {
                    switch (classType) {
                    case CharacterClass.Tank:
                        multAtk += vals.GetValueOrDefault(VarType.TroopCvAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopCvAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopCvDfMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopCvDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopCvHpMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopHpMult);
                        break;
                    case CharacterClass.Speeder:
                        multAtk += vals.GetValueOrDefault(VarType.TroopDsAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopDsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopDsDfMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopDsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopDsHpMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopHpMult);
                        break;
                    case CharacterClass.Ranger:
                        multAtk += vals.GetValueOrDefault(VarType.TroopFgAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopFgAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.TroopAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopFgDfMult);
                        multDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopFgDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.TroopDfMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopFgHpMult);
                        multHp += vals.GetValueOrDefault(VarType.TroopHpMult);
                        break;
                    case CharacterClass.LandTank:
                        multAtk += vals.GetValueOrDefault(VarType.LandCvAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandCvAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.LandCvDfMult);
                        multDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandCvDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multHp += vals.GetValueOrDefault(VarType.LandCvHpMult);
                        multHp += vals.GetValueOrDefault(VarType.LandHpMult);
                        break;
                    case CharacterClass.LandSpeeder:
                        multAtk += vals.GetValueOrDefault(VarType.LandDsAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandDsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.LandDsDfMult);
                        multDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandDsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multHp += vals.GetValueOrDefault(VarType.LandDsHpMult);
                        multHp += vals.GetValueOrDefault(VarType.LandHpMult);
                        break;
                    case CharacterClass.LandRanger:
                        multAtk += vals.GetValueOrDefault(VarType.LandFgAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandFgAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.LandAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.LandFgDfMult);
                        multDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandFgDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.LandDfMult);
                        multHp += vals.GetValueOrDefault(VarType.LandFgHpMult);
                        multHp += vals.GetValueOrDefault(VarType.LandHpMult);
                        break;
                    case CharacterClass.BsTank:
                        multAtk += vals.GetValueOrDefault(VarType.BsCvAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsCvAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.BsCvDfMult);
                        multDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsCvDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multHp += vals.GetValueOrDefault(VarType.BsCvHpMult);
                        multHp += vals.GetValueOrDefault(VarType.BsHpMult);
                        break;
                    case CharacterClass.BsSpeeder:
                        multAtk += vals.GetValueOrDefault(VarType.BsDsAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsDsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.BsDsDfMult);
                        multDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsDsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multHp += vals.GetValueOrDefault(VarType.BsDsHpMult);
                        multHp += vals.GetValueOrDefault(VarType.BsHpMult);
                        break;
                    case CharacterClass.BsRanger:
                        multAtk += vals.GetValueOrDefault(VarType.BsFgAtkMult);
                        multAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsFgAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.BsAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.BsFgDfMult);
                        multDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsFgDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.BsDfMult);
                        multHp += vals.GetValueOrDefault(VarType.BsFgHpMult);
                        multHp += vals.GetValueOrDefault(VarType.BsHpMult);
                        break;
                    // Mothership has no family-wide key, so only the Ms keys are added.
                    case CharacterClass.Mothership:
                        multAtk += vals.GetValueOrDefault(VarType.MsAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.MsAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.MsDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.MsDfMult);
                        multHp += vals.GetValueOrDefault(VarType.MsHpMult);
                        break;
                    }
                } else {
                    // Crew uses its own keys; thing types other than Ship and Crew get no
                    // multipliers from vals.
                    if (thingType == ThingType.Crew) {
                        multAtk += vals.GetValueOrDefault(VarType.CrewAtkMult);
                        multEAtk += vals.GetValueOrDefault(VarType.CrewAtkMult);
                        multDef += vals.GetValueOrDefault(VarType.CrewDfMult);
                        multEDef += vals.GetValueOrDefault(VarType.CrewDfMult);
                        multHp += vals.GetValueOrDefault(VarType.CrewHpMult);
                    }
                }
            }
            ch.stat.atkMult = ch.stat.atkMult + multAtk;
            ch.stat.dfMult = ch.stat.dfMult + multDef;
            ch.stat.hpMult = ch.stat.hpMult + multHp;
            // The elemental multipliers always equal the stat multipliers and are added to every
            // element entry.
            foreach (var kvp in ch.elemStatDict) {
                ch.elemStatDict[kvp.Key].atkMult += multEAtk;
                ch.elemStatDict[kvp.Key].dfMult += multEDef;
            }
            if (includeBuff) {
                // The loop stops at the end of the skill list or after index star, whichever comes
                // first.
                for (int i = 0; i < ch.gameSkillList.Count && i <= star; i++) {
                    var sk = RepositoryDao<Model.Battle.CfgSkill>.Get(ch.gameSkillList[i]);
                    // Only passive skills with a buffId that is neither empty nor "0" contribute.
                    if (sk != null && sk.isPassive
                        && sk.buffId != string.Empty && sk.buffId != "0") {
                        var cfgBuff = RepositoryDao<Model.Battle.CfgBuff>.Get(sk.buffId);
                        if (cfgBuff != null) {
                            // Buff stats are scaled by skillPower and the flat ones are truncated
                            // to int: atk 33 with skillPower 1.5 adds 49, not 49.5. randC is added
                            // without scaling.
                            ch.stat.atk += (int)(cfgBuff.stat.atk * sk.skillPower);
                            ch.stat.atkMult += cfgBuff.stat.atkMult * sk.skillPower;
                            ch.stat.df += (int)(cfgBuff.stat.df * sk.skillPower);
                            ch.stat.dfMult += cfgBuff.stat.dfMult * sk.skillPower;
                            ch.stat.hp += (int)(cfgBuff.stat.hp * sk.skillPower);
                            ch.stat.hpMult += cfgBuff.stat.hpMult * sk.skillPower;
                            ch.stat.spd += (int)(cfgBuff.stat.spd * sk.skillPower);
                            ch.stat.randC += cfgBuff.stat.randC;
                            ch.stat.critC += cfgBuff.stat.critC * sk.skillPower;
                            ch.stat.critDmgC += (int)(cfgBuff.stat.critDmgC * sk.skillPower);
                            ch.stat.dex += cfgBuff.stat.dex * sk.skillPower;
                            // An element buff of ElemType.All goes to every element entry, and any
                            // other element type goes only to the matching entry; these values are
                            // not scaled by skillPower.
                            foreach (var buffElemStatKvp in ch.elemStatDict) {
                                var chElemStat = buffElemStatKvp.Value;
                                if (cfgBuff.elemStat.elemType == ElemType.All ||
                                    cfgBuff.elemStat.elemType == chElemStat.elemType) {
                                    ch.elemStatDict[buffElemStatKvp.Key].atk += cfgBuff.elemStat.atk;
                                    ch.elemStatDict[buffElemStatKvp.Key].atkMult += cfgBuff.elemStat.atkMult;
                                    ch.elemStatDict[buffElemStatKvp.Key].df += cfgBuff.elemStat.df;
                                    ch.elemStatDict[buffElemStatKvp.Key].dfMult += cfgBuff.elemStat.dfMult;
                                }
                            }
                        }
                    }
                }
            }
            return ch;
        }
        
        /// <summary>
        /// Adds this item's own value, truncated to int, to the totals of all resolved linked
        /// equipment, recursing through each one: own 2 with one linked item worth 3 gives 5. With
        /// null vals it returns 0 without visiting linked items.
        /// </summary>
        public int MaxLandTroopToBattle() {
            if (vals == null) {
                return 0;
            }
            var n = (int)vals.GetValueOrDefault(VarType.MaxLandTroopToBatle);
            foreach (var kvp in equipDict) {
                var u = kvp.Value;
                n += u.MaxLandTroopToBattle();
            }
            return n;
        }

        /// <summary>
        /// Registers this instance in the equipment repository only when no entry for it exists
        /// yet.
        /// </summary>
        public override void UpdateRepository() {
            RepositoryDao<UsrEquipment>.AddIfNotExist(this);
        }

        private void _unusedMethod() {
            var d = new Dictionary<string, UsrEquipment>();
            RepositoryDao<UsrEquipment>.MergeNonCbDictionary<ElemType, Model.Character.CharElemStat>(null, null);
            RepositoryDao<UsrEquipment>.MergeDictionary<ElemType, Model.Character.CharElemStat>(null, null);
            RepositoryDao<UsrEquipment>.DeleteDictionary<ElemType, Model.Character.CharElemStat>(
                new Dictionary<ElemType, Model.Character.CharElemStat>(), null, false);
            RepositoryDao<UsrEquipment>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrEquipment>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<UsrEquipment>.DeleteDictionary<VarType, double>(
                new Dictionary<VarType, double>(), null, false);
        }
        
    }
}

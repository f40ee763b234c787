/*
 * Tracks one active buff on a character: stat and elemental bonuses scaled by level, a stack
 * count, and a lifetime measured in rounds, in seconds of Time.time, or unlimited for passives.
 * The constructor copies a CfgBuff, adds the requested stacks, applies the level curve to the stat
 * fields and builds the optional trigger action. During battle, AddStack, ConsumeStack and
 * ConsumeRound change that state, and IsValid reports whether the buff still applies. GetData and
 * SetData move the mutable part to and from the serializable Data class so it can be stored and
 * restored.
 */
using Newtonsoft.Json;
using System;
using Model.Character;
using UnityEngine;

namespace Model.Battle
{
    /// <summary>
    /// Game buff
    /// </summary>
    public class GBuff : GObject
    {
        /// <summary>
        /// Serialized data to be stored for each gbuff objects
        /// </summary>
        [Serializable]
        public class Data
        {
            /// <summary>
            /// buff data ID
            /// </summary>
            public string buffId;
            /// <summary>
            /// Buff start time
            /// </summary>
            public float startTime;
            /// <summary>
            /// Buff remaining round
            /// </summary>
            public int remainingRound;
            /// <summary>
            /// Buff stack if any
            /// </summary>
            public int stack;
            /// <summary>
            /// Base power of the buff. Stat upgrade only now
            /// </summary>
            public double basePower;
            /// <summary>
            /// Gives JsonConvert a parameterless constructor to create Data instances in
            /// Deserialize.
            /// </summary>
            public Data() { }

            /// <summary>
            /// Round-trips with Deserialize. Only the fields declared in Data go into the string;
            /// stat values, duration and level are not part of it.
            /// </summary>
            public static string Serialize(Data _data) { return JsonConvert.SerializeObject(_data).ToString(); }

            public static Data Deserialize(string _dataString) { return JsonConvert.DeserializeObject<Data>(_dataString); }

        }

        #region NotifyProperty

        private string _buffId;
        public string buffId { get { return _buffId; } set { SetProperty(ref _buffId, value); } }

        private string _levelCurveId;
        public string levelCurveId { get { return _levelCurveId; } set { SetProperty(ref _levelCurveId, value); } }

        private float _duration;
        public float duration { get { return _duration; } set { SetProperty(ref _duration, value); } }

        private int _round;
        public int round { get { return _round; } set { SetProperty(ref _round, value); } }

        private string _buffIcon;
        public string buffIcon { get { return _buffIcon; } set { SetProperty(ref _buffIcon, value); } }

        private int _maxStack;
        public int maxStack { get { return _maxStack; } set { SetProperty(ref _maxStack, value); } }

        private CharStat _stat;
        public CharStat stat { get { return _stat; } set { SetProperty(ref _stat, value); } }

        private CharElemStat _elemStat;
        public CharElemStat elemStat { get { return _elemStat; } set { SetProperty(ref _elemStat, value); } }

        private bool _isBuff;
        public bool isBuff { get { return _isBuff; } set { SetProperty(ref _isBuff, value); } }

        private bool _isPassive;
        public bool isPassive { get { return _isPassive; } set { SetProperty(ref _isPassive, value); } }

        private string _cfgBattleActionId;
        public string cfgBattleActionId { get { return _cfgBattleActionId; } set { SetProperty(ref _cfgBattleActionId, value); } }

        private BattleTrigger _trigger;
        public BattleTrigger trigger { get { return _trigger; } set { SetProperty(ref _trigger, value); } }

        private StatusEffect _status;
        public StatusEffect status { get { return _status; } set { SetProperty(ref _status, value); } }

        private CfgBuff _cfgBuff;
        /// <summary>
        /// Loaded on first read by buffId and cached afterwards. The constructor does not set it,
        /// so the first access calls the battle service.
        /// </summary>
        public CfgBuff cfgBuff { get { if (_cfgBuff == null) { _cfgBuff = Service.BattleService.GetBuffFromId(buffId); }        return _cfgBuff; } }

        private float _startTime;
        public float startTime { get { return _startTime; } private set { SetProperty(ref _startTime, value); } }

        private int _remainingRound;
        public int remainingRound { get { return _remainingRound; } private set { SetProperty(ref _remainingRound, value); } }

        private int _stack;
        public int stack { get { return _stack; } private set { SetProperty(ref _stack, value); } }

        /// <summary>
        /// Power of a single stack, set by the constructor and by SetData.
        /// </summary>
        public double basePower { get; private set; }

        /// <summary>
        /// Total power scales with the stack count: basePower 10 with 3 stacks gives 30, and a buff
        /// with stack 0 gives 0.
        /// </summary>
        public double power { get { return basePower * stack; } }

        /// <summary>
        /// A buff stays valid while any one of three holds: rounds remain, elapsed seconds are
        /// below duration plus the accumulated extension, or it is passive. Example: duration 5,
        /// started at t=10, one interval consumed (extension 5): it stays valid until t=20 even
        /// after remainingRound reaches 0.
        /// </summary>
        public bool IsValid { get { return (remainingRound > 0 || Time.time - startTime < duration + _timeExtension || isPassive); } }

        private int _level;
        public int level { get { return _level; } private set { SetProperty(ref _level, value); } }

        /// <summary>
        /// Seconds added to duration by ExtendTime. AddStack and SetData reset it to 0, and GetData
        /// folds it into the saved start time.
        /// </summary>
        private float _timeExtension;

        #endregion NotifyProperty

        #region ForBattle

        /// <summary>
        /// On trigger action from skill activation: Add, remove / consume buff
        /// </summary>
        private GBattleAction _triggerAction;
        /// <summary>
        /// Built from cfgBattleActionId in the constructor at the buff's level. It is null when
        /// that id is "0" or empty.
        /// </summary>
        public GBattleAction triggerAction { get { return _triggerAction; } }

        #endregion ForBattle

        
        #region Constructors

        /// <summary>
        /// stackQty defaults to 1. With 0, no AddStack runs, so stack, remainingRound and startTime
        /// keep their default of 0.
        /// </summary>
        public GBuff(CfgBuff buff, double bPower, int plevel, int stackQty = 1)
        {
            // Stack starts at 0 so the AddStack loop below counts up from an empty buff.
            stack = 0;
            basePower = bPower;
            _buffId = buff.dataId;
            _levelCurveId = buff.levelCurveId;
            _duration = (float)buff.duration;
            _round = buff.round;
            _buffIcon = buff.buffIcon;
            _round = buff.round;
            // maxStack must be set before the AddStack loop, which clamps against it. With
            // maxStack 0, every AddStack leaves stack at 0.
            _maxStack = buff.maxStack;
            _stat = buff.stat;
            _elemStat = buff.elemStat;
            _isBuff = buff.isBuff;
            _isPassive = buff.isPassive;
            _cfgBattleActionId = buff.cfgBattleActionId;
            _trigger = buff.trigger;
            _status = buff.status;

            // Stored before the curve step, which reads level.
            _level = plevel;

            //Add as many stacks as needed
            for (int i = 0; i < stackQty; i++)
            {
                // AddStack raises the stack by one, capped at maxStack, and resets startTime to
                // Time.time, remainingRound to round and the extension to 0. Several stacks
                // therefore end with one fresh timer. Example: stackQty 5 with maxStack 3 gives
                // stack 3.
                AddStack(bPower);
            }

            // Unlike the action classes, a null id also counts as no curve here. The curve record
            // is another CfgBuff; only its positive stat and elemStat fields replace the copied
            // values, each computed by the curve service from the curve value, the current value
            // and the level.
            if (levelCurveId != "0" && levelCurveId != string.Empty && levelCurveId != null)
            {
                CfgBuff levelBuff = RepositoryDao<CfgBuff>.Get(levelCurveId);

                // Example of the rule: a curve record with atk 0 and critC 0.2 changes critC only,
                // and atk keeps the config value.
                if (levelBuff.stat.atk > 0)
                {
                    _stat.atk = Service.CurveService.Get(levelBuff.stat.atk, stat.atk, level);
                }

                if (levelBuff.stat.atkMult > 0d)
                {
                    _stat.atkMult = Service.CurveService.Get(levelBuff.stat.atkMult, stat.atkMult, level);
                }

                if (levelBuff.stat.df > 0)
                {
                    _stat.df = Service.CurveService.Get(levelBuff.stat.df, stat.df, level);
                }

                if (levelBuff.stat.dfMult > 0d)
                {
                    _stat.dfMult = Service.CurveService.Get(levelBuff.stat.dfMult, stat.dfMult, level);
                }

                if (levelBuff.stat.critC > 0d)
                {
                    _stat.critC = Service.CurveService.Get(levelBuff.stat.critC, stat.critC, level);
                }

                if (levelBuff.stat.critDmgC > 0d)
                {
                    _stat.critDmgC = Service.CurveService.Get(levelBuff.stat.critDmgC, stat.critDmgC, level);
                }

                if (levelBuff.stat.dex > 0d)
                {
                    _stat.dex = Service.CurveService.Get(levelBuff.stat.dex, stat.dex, level);
                }

                if (levelBuff.stat.hp > 0)
                {
                    _stat.hp = Service.CurveService.Get(levelBuff.stat.hp, stat.hp, level);
                }

                if (levelBuff.stat.hpMult > 0d)
                {
                    _stat.hpMult = Service.CurveService.Get(levelBuff.stat.hpMult, stat.hpMult, level);
                }

                if (levelBuff.stat.randC > 0d)
                {
                    _stat.randC = Service.CurveService.Get(levelBuff.stat.randC, stat.randC, level);
                }

                if (levelBuff.stat.spd > 0)
                {
                    _stat.spd = Service.CurveService.Get(levelBuff.stat.spd, stat.spd, level);
                }

                // Elemental stats follow the same rule, but only atk, atkMult, df and dfMult of
                // elemStat are scaled here.
                if (levelBuff.elemStat.atk > 0)
                {
                    _elemStat.atk = Service.CurveService.Get(levelBuff.elemStat.atk, elemStat.atk, level);
                }

                if (levelBuff.elemStat.atkMult > 0d)
                {
                    _elemStat.atkMult = Service.CurveService.Get(levelBuff.elemStat.atkMult, elemStat.atkMult, level);
                }

                if (levelBuff.elemStat.df > 0)
                {
                    _elemStat.df = Service.CurveService.Get(levelBuff.elemStat.df, elemStat.df, level);
                }

                if (levelBuff.elemStat.dfMult > 0d)
                {
                    _elemStat.dfMult = Service.CurveService.Get(levelBuff.elemStat.dfMult, elemStat.dfMult, level);
                }
            }

            //Set the trigger action if any
            if (cfgBattleActionId != "0" && cfgBattleActionId != string.Empty)
            {
                // "0" and empty mean no trigger action.
                _triggerAction = Service.BattleService.GetGBattleActionFromId(cfgBattleActionId, level);
            }
            else
            {
                _triggerAction = null;
            }

        }

        #endregion Constructors

        #region Buff Action

        /// <summary>
        /// Add a stack -> NO MORE BUFFS APPLIED HERE
        /// </summary>
        public void AddStack(double pPower)
        {
            //Current stack
            stack = Math.Min(stack + 1, maxStack);
            //Refresh interval
            startTime = Time.time;
            //Remaining round
            remainingRound = round;
            //Time extension
            _timeExtension = 0;
        }

        /// <summary>
        /// Consume stack
        /// </summary>
        public void ConsumeStack(int stackQty)
        {
            // Removes stackQty stacks only if that many exist; otherwise nothing changes and an
            // OverflowException is thrown. Removing every stack leaves power at 0 but does not by
            // itself make IsValid false.
            if (stack >= stackQty)
            {
                stack -= stackQty;
            }
            else
            {
                throw new OverflowException("Stack cannot be negative");
            }
        }

        /// <summary>
        /// Consume round / interval. Return whether the duration is valid or not
        /// consumeDuration = true, only case when duration is important
        /// </summary>
        public bool ConsumeRound(bool consumeDuration = false)
        {
            // Passive buffs never use up rounds and always report success.
            if (isPassive)
            {
                return true;
            }

            // At 0 rounds the call throws, so callers must not call it once remainingRound has
            // reached 0, even if IsValid is still true from remaining time.
            if (remainingRound > 0)
            {
                // consumeDuration picks which kind of buff this call ticks. With true, only timed
                // buffs (duration > 0) lose a round; with false, only untimed ones do. The other
                // combinations fall through and return false without any change.
                if (duration > 0 && consumeDuration)
                {
                    //When time is up
                    if (Time.time - startTime >= duration + _timeExtension)
                    {
                        // Pushing the deadline back by one duration, while startTime stays fixed,
                        // makes the next round due one interval later. Example: duration 5,
                        // startTime 10: at t=15 the extension becomes 5 and a round is spent; the
                        // next one is spent at t>=20.
                        ExtendTime(duration);
                        remainingRound--;
                        return true;
                    }
                }
                else if (duration <= 0 && !consumeDuration)
                {
                    // Round-based buffs lose one round per call.
                    remainingRound--;
                    return true;
                }
            }
            else
            {
                throw new OverflowException("Remaining round can't be consumed when at 0");
            }


            // Reached when a timed buff's interval has not yet elapsed, or when consumeDuration
            // does not match the buff's kind.
            return false;
        }

        /// <summary>
        /// Extend duration time
        /// </summary>
        public void ExtendTime(float t)
        {
            // Extensions accumulate and count toward both IsValid and ConsumeRound.
            _timeExtension += t;
        }

        /// <summary>
        /// Get data for storing
        /// </summary>
        public Data GetData()
        {
            // The extension is added to the saved start time, so the stored value is the start of
            // the current interval and no separate extension field is needed.
            return new Data()
            {
                buffId = buffId,
                stack = stack,
                startTime = startTime + _timeExtension,
                remainingRound = remainingRound,
                basePower = basePower
            };
        }

        /// <summary>
        /// Set data, ignore buffId for safety
        /// </summary>
        public void SetData(Data _data)
        {
            // Resets the extension because the saved startTime already includes it. buffId, level
            // and the stat values stay as the constructor built them.
            startTime = _data.startTime;
            _timeExtension = 0;
            remainingRound = _data.remainingRound;
            stack = _data.stack;
            basePower = _data.basePower;
        }

        /// <summary>
        /// Simple reset of start time. Used by battle simulation
        /// </summary>
        public void ResetStartTime()
        {
            // Only moves the start; remainingRound, stack and the extension keep their values.
            startTime = Time.time;
        }

        #endregion BuffAction
    }
}

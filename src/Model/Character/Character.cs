/*
 * Represents a character: its name, level, a CharStat block, the names of the skills in use and a
 * per-element CharElemStat map, all serialized with ZeroFormatter through SetDelayedProperty
 * setters. Clone builds a copy that shares none of the stat block, element stats or skill list
 * with the source. The remaining methods turn stored stats into effective numbers by applying each
 * multiplier as 1 + mult and truncating the result to int.
 */
namespace Model.Character
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;

    [ZeroFormattable]
    public class Character : Document
    {
        private string _name;
        private int _level;
        private CharStat _stat;
        private List<string> _gameSkillList;
        private Dictionary<ElemType, CharElemStat> _elemStatDict;

        /// <summary>
        /// 이름
        /// </summary>
        [Index(0)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value); }
        }

        /// <summary>
        /// 레벨
        /// </summary>
        [Index(1)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value); }
        }

        /// <summary>
        /// 스탯
        /// </summary>
        [Index(2)]
        public virtual CharStat stat
        {
            get { return _stat; }
            set { SetDelayedProperty(ref _stat, value); }
        }

        /// <summary>
        /// 게임안에서 사용중인 스킬 목록
        /// </summary>
        [Index(3)]
        public virtual List<string> gameSkillList
        {
            get { return _gameSkillList; }
            set { SetDelayedProperty(ref _gameSkillList, value); }
        }

        /// <summary>
        /// 속성별 보유 능력치
        /// </summary>
        [Index(4)]
        public virtual Dictionary<ElemType, CharElemStat> elemStatDict
        {
            get { return _elemStatDict; }
            set { SetDelayedProperty(ref _elemStatDict, value); }
        }

        /// <summary>
        /// MemberwiseClone copies references, so stat, elemStatDict and gameSkillList are replaced
        /// below. stat and elemStatDict must be non-null, or this throws NullReferenceException.
        /// </summary>
        public Character Clone()
        {
            var output = (Character) MemberwiseClone();
            output.stat = stat.Clone();

            // The keys are read while output.elemStatDict still points at the source dictionary,
            // before it is swapped for a new one.
            var tempElemDict = new List<ElemType>(output.elemStatDict.Keys);
            output.elemStatDict = new Dictionary<ElemType, CharElemStat>();

            foreach (var elemType in tempElemDict)
            {
                output.elemStatDict[elemType] = elemStatDict[elemType].Clone();
            }

            // A null skill list becomes an empty list in the copy, so every clone carries a
            // non-null gameSkillList.
            if (gameSkillList != null)
            {
                output.gameSkillList = new List<string>(gameSkillList);
            }
            else
            {
                output.gameSkillList = new List<string>();
            }

            return output;
        }

        //////////////////////////////////////////

        public int ElemAtk(ElemType elemType)
        {
            // Uses only this element's own entry and ignores stat.atk: atk 100 with atkMult 0.25
            // gives (int)(100 * 1.25) = 125, and an element missing from the map gives 0.
            var pivotAtk = 0;
            var atkMultRatio = 1d;
            foreach (var elem in elemStatDict)
            {
                if (elemType == elem.Key)
                {
                    pivotAtk += elem.Value.atk;
                    atkMultRatio += elem.Value.atkMult;
                }
            }

            var pivotFinal = (int) (pivotAtk * atkMultRatio);

            return pivotFinal;
        }

        /// <summary>
        /// Follows the same rule as ElemAtk for defense: df 40 with dfMult 0.5 gives 60, and a
        /// missing element gives 0.
        /// </summary>
        public int ElemDef(ElemType elemType)
        {
            var pivotDef = 0;
            var defMultRatio = 1d;
            foreach (var elem in elemStatDict)
            {
                if (elemType == elem.Key)
                {
                    pivotDef += elem.Value.df;
                    defMultRatio += elem.Value.dfMult;
                }
            }

            var pivotFinal = (int) (pivotDef * defMultRatio);

            return pivotFinal;
        }

        //////////////////////////////////////////

        public virtual int AtkForDisplay()
        {
            // The cast truncates toward zero, e.g. atk 99 with atkMult 0.1 gives 108.9, which is
            // returned as 108.
            return (int) (stat.atk * (1 + stat.atkMult));
        }

        public virtual int DefForDisplay()
        {
            return (int) (stat.df * (1 + stat.dfMult));
        }

        public virtual int Hp()
        {
            return (int) (stat.hp * (1 + stat.hpMult));
        }

        /// <summary>
        /// 10배 계산. 1 공격 후 10 딜레이
        /// </summary>
        public virtual int Spd()
        {
            // For example, spd 3 returns 30.
            return stat.spd * 10;
        }


        //////////////////////////////////////////

        public virtual double CriticHitChance()
        {
            return stat.critC;
        }

        /// <summary>
        /// Builds on the already truncated display attack: atk 100, atkMult 0.5 and critDmgC 0.5
        /// give 150, then (int)(1.5 * 150) = 225.
        /// </summary>
        public virtual int CriticHitDamageC()
        {
            return (int) ((1 + stat.critDmgC) * AtkForDisplay());
        }

        public virtual double RandomC()
        {
            // For example, randC 0.5 returns 50.
            return stat.randC * 100;
        }
        //////////////////////////////////////////

        private void _unusedMethod()
        {
            var _doc = new Dictionary<string, Character>();
            RepositoryDao<CbDocument>.MergeNonCbDictionary<ElemType, CharElemStat>(null, null);
            RepositoryDao<CbDocument>.MergeDictionary<ElemType, CharElemStat>(null, null);
            RepositoryDao<CbDocument>.DeleteDictionary<ElemType, CharElemStat>(new Dictionary<ElemType, CharElemStat>(), null, false);
        }
    }
}

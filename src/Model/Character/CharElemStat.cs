/*
 * Holds attack and defense for one element, each as a flat value plus a multiplier, serialized
 * with ZeroFormatter. Clone copies it through the property setters, and the + operator merges two
 * stats of the same element field by field.
 */
namespace Model.Character
{
    using System;
    using System.Collections.Generic;

    using ZeroFormatter;

    /// <summary>
    /// 방어력, 공격력이 속성별로 존재하며, 관리 UI에서 속성별로 추가 스탯을 투여한다.
    /// 추가로 들어오는 버프 정보에 따라, 보유 스탯에 곱연산할 수 있다.
    /// </summary>
    [ZeroFormattable]
    public class CharElemStat : Document
    {
        private ElemType _elemType;
        private int _df;
        /// <summary>
        /// Multipliers are additive bonuses that Character.ElemAtk and ElemDef apply as 1 + mult,
        /// so 0 leaves the flat value unchanged.
        /// </summary>
        private double _dfMult;
        private int _atk;
        private double _atkMult;

        [Index(0)]
        public virtual ElemType elemType
        {
            get { return _elemType; }
            set { SetDelayedProperty(ref _elemType, value); }
        }

        [Index(1)]
        public virtual int df
        {
            get { return _df; }
            set { SetDelayedProperty(ref _df, value); }
        }

        [Index(2)]
        public virtual double dfMult
        {
            get { return _dfMult; }
            set { SetDelayedProperty(ref _dfMult, value); }
        }

        [Index(3)]
        public virtual int atk
        {
            get { return _atk; }
            set { SetDelayedProperty(ref _atk, value); }
        }

        [Index(4)]
        public virtual double atkMult
        {
            get { return _atkMult; }
            set { SetDelayedProperty(ref _atkMult, value); }
        }

        /// <summary>
        /// Every field is copied through its setter, so the copy passes through SetDelayedProperty
        /// like any other assignment.
        /// </summary>
        public CharElemStat Clone()
        {
            var output = new CharElemStat
            {
                elemType = elemType,
                df = df,
                dfMult = dfMult,
                atk = atk,
                atkMult = atkMult,
            };

            return output;
        }

        /// <summary>
        /// Adds flat values and multipliers alike, e.g. atk 10/atkMult 0.1 plus atk 5/atkMult 0.2
        /// gives atk 15/atkMult 0.3, and it writes the backing fields directly, bypassing
        /// SetDelayedProperty.
        /// </summary>
        public static CharElemStat operator +(CharElemStat c1, CharElemStat c2)
        {
            //속성이 같아야만 더할 수 있음
            if (c1._elemType == c2._elemType)
            {
                return new CharElemStat
                {
                    _elemType = c1._elemType,
                    _df = c1._df + c2._df,
                    _dfMult = c1._dfMult + c2._dfMult,
                    _atk = c1._atk + c2._atk,
                    _atkMult = c1._atkMult + c2._atkMult,
                };
            }

            // When the elements differ, the result is c1 itself rather than a copy, so later
            // changes to the result also change c1.
            return c1;
        }

        private void _unusedMethod()
        {
            var _doc = new Dictionary<string, CharElemStat>();
        }
    }
}

/*
 * Holds a character's base stats as a ZeroFormatter-serialized document: flat hp, defense, attack
 * and speed, additive multipliers for the first three, and fractional coefficients for random,
 * critical chance, critical damage and dex, plus a totalPower figure. Every setter goes through
 * SetDelayedProperty. Character reads these values to compute effective and displayed numbers.
 * Clone produces an independent copy, and + merges two stat blocks.
 */
namespace Model.Character
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;

    [ZeroFormattable]
    public class CharStat : Document
    {
        private int _totalPower;
        private int _hp;
        private int _df;
        private int _atk;
        private int _spd;
        /// <summary>
        /// Multipliers are bonuses over 1: Character computes hp * (1 + hpMult), so an hpMult of
        /// 0.2 on an hp of 500 yields 600.
        /// </summary>
        private double _hpMult;
        private double _dfMult;
        private double _atkMult;
        /// <summary>
        /// Character.RandomC reports randC scaled by 100, while CriticHitChance returns critC
        /// unchanged.
        /// </summary>
        private double _randC;
        private double _critC;
        /// <summary>
        /// Character.CriticHitDamageC multiplies the displayed attack by (1 + critDmgC).
        /// </summary>
        private double _critDmgC;
        private double _dex;

        [Index(0)]
        public virtual int totalPower
        {
            get { return _totalPower; }
            set { SetDelayedProperty(ref _totalPower, value); }
        }

        [Index(1)]
        public virtual int hp
        {
            get { return _hp; }
            set { SetDelayedProperty(ref _hp, value); }
        }

        [Index(2)]
        public virtual int df
        {
            get { return _df; }
            set { SetDelayedProperty(ref _df, value); }
        }

        [Index(3)]
        public virtual int atk
        {
            get { return _atk; }
            set { SetDelayedProperty(ref _atk, value); }
        }

        [Index(4)]
        public virtual int spd
        {
            get { return _spd; }
            set { SetDelayedProperty(ref _spd, value); }
        }

        [Index(5)]
        public virtual double hpMult
        {
            get { return _hpMult; }
            set { SetDelayedProperty(ref _hpMult, value); }
        }

        [Index(6)]
        public virtual double dfMult
        {
            get { return _dfMult; }
            set { SetDelayedProperty(ref _dfMult, value); }
        }

        [Index(7)]
        public virtual double atkMult
        {
            get { return _atkMult; }
            set { SetDelayedProperty(ref _atkMult, value); }
        }

        [Index(8)]
        public virtual double randC
        {
            get { return _randC; }
            set { SetDelayedProperty(ref _randC, value); }
        }

        [Index(9)]
        public virtual double critC
        {
            get { return _critC; }
            set { SetDelayedProperty(ref _critC, value); }
        }

        [Index(10)]
        public virtual double critDmgC
        {
            get { return _critDmgC; }
            set { SetDelayedProperty(ref _critDmgC, value); }
        }

        [Index(11)]
        public virtual double dex
        {
            get { return _dex; }
            set { SetDelayedProperty(ref _dex, value); }
        }

        /// <summary>
        /// All twelve values are copied through the setters into a separate object, so changing the
        /// copy leaves the source untouched.
        /// </summary>
        public CharStat Clone()
        {
            var output = new CharStat
            {
                totalPower = totalPower,
                hp = hp,
                atk = atk,
                df = df,
                spd = spd,
                hpMult = hpMult,
                dfMult = dfMult,
                atkMult = atkMult,
                randC = randC,
                critC = critC,
                critDmgC = critDmgC,
                dex = dex,
            };

            return output;
        }

        /// <summary>
        /// Sums each pair, e.g. hp 100 + 50 gives 150 and atkMult 0.1 + 0.2 gives 0.3, and writes
        /// the backing fields directly without SetDelayedProperty. totalPower is not assigned, so
        /// the result keeps the default of 0. A null operand throws NullReferenceException.
        /// </summary>
        public static CharStat operator +(CharStat c1, CharStat c2)
        {
            return new CharStat
            {
                _hp = c1._hp + c2._hp,
                _df = c1._df + c2._df,
                _atk = c1._atk + c2._atk,
                _spd = c1._spd + c2._spd,
                _hpMult = c1._hpMult + c2._hpMult,
                _dfMult = c1._dfMult + c2._dfMult,
                _atkMult = c1._atkMult + c2._atkMult,
                _randC = c1._randC + c2._randC,
                _critC = c1._critC + c2._critC,
                _critDmgC = c1._critDmgC + c2._critDmgC,
                _dex = c1._dex + c2._dex,
            };
        }

        private void _unusedMethod()
        {
            var _doc = new Dictionary<string, CharStat>();
        }
    }
}

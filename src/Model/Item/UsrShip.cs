/*
 * Extends UsrEquipment with saved fleet data: formation, unit counts, size, cargo, mass and a
 * string-keyed dictionary of UsrModifier. currentLevel and nextLevel replace the base lookups with
 * star tiers found in CfgShip.levelMax. TroopSpeedMult and BsSpeedMult map a grade or star number
 * to a multiplier. UpdateRepository registers the ship and then each of its modifiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

namespace Model.Item
{
    [ZeroFormattable]
    public class UsrShip : UsrEquipment
    {
        #region [Save Game] Properties
        private Formation       _formation;
        [Index(23)] public virtual Formation formation
        {
            get { return _formation; }
            set { this.SetDelayedProperty(ref _formation, value, "formation"); }
        }

        private int             _count;
        [Index(24)] public virtual int count
        {
            get { return _count; }
            set { this.SetDelayedProperty(ref _count, value, "count"); }
        }

        private int             _damaged;
        [Index(25)] public virtual int damaged
        {
            get { return _damaged; }
            set { SetDelayedProperty(ref _damaged, value, "damaged"); }
        }

        private int            _repairing;
        [Index(26)] public virtual int repairing
        {
            get { return _repairing; }
            set { this.SetDelayedProperty(ref _repairing, value, "repairing"); }
        }

        private double          _size;
        [Index(27)] public virtual double size
        {
            get { return _size; }
            set { this.SetDelayedProperty(ref _size, value, "size"); }
        }

        private long            _cargo;
        [Index(28)] public virtual long cargo
        {
            get { return _cargo; }
            set { this.SetDelayedProperty(ref _cargo, value, "cargo"); }
        }

        private Dictionary<string, UsrModifier> _modifierDict;
        [Index(29)] public virtual Dictionary<string, UsrModifier> modifierDict
        {
            get { return _modifierDict; }
            set { this.SetDelayedProperty(ref _modifierDict, value, "modifierDict"); }
        }

        private int             _mass;
        [Index(30)] public virtual int mass
        {
            get { return _mass; }
            set { this.SetDelayedProperty(ref _mass, value, "mass"); }
        }
        #endregion

        [IgnoreFormat] public CfgShip cfgShip
        {
            // Resolved from cfgThingId on every read and kept out of the save.
            get { return RepositoryDao<CfgShip>.Get(cfgThingId); }
        }

        [IgnoreFormat] public override CfgThingLevel currentLevel
        {
            get
            {
                // Level 0 has no tier, so there is no current level config.
                if (level == 0)
                    return null;
                else
                {
                    CfgShip cfgShip = this.cfgShip;
                    int star = -1;
                    // levelMax is scanned from the start, so it must be ascending for the first
                    // match to be the right tier. With levelMax {10, 20, 30} and level 15, the
                    // first cap of 10 fails and 20 matches, so star is 1 and Level(1) is returned.
                    for (int i = 0; i < cfgShip.levelMax.Length; i++)
                    {
                        if (level <= cfgShip.levelMax[i])
                        {
                            star = i;
                            break;
                        }
                    }
                    // A level above the last cap matches no tier and yields null.
                    if (star < 0)
                        return null;
                    return cfgShip.Level(star);
                }
            }
        }

        [IgnoreFormat] public override CfgThingLevel nextLevel
        {
            get
            {
                CfgShip cfgShip = this.cfgShip;
                int star = -1;
                for (int i = 0; i < cfgShip.levelMax.Length; i++)
                {
                    // The same scan is run for level + 1. With levelMax {10, 20, 30}, level 10
                    // gives star 1 and level 30 gives null. There is no level-0 guard here, so
                    // level 0 resolves the tier for level 1.
                    if (level + 1 <= cfgShip.levelMax[i])
                    {
                        star = i;
                        break;
                    }
                }
                if (star < 0)
                    return null;
                return cfgShip.Level(star);
            }
        }

        public static float TroopSpeedMult(int grade)
        {
            // Grades 1 to 3 give 10, 8 and 6. Grade 4 and every other value, including 0 and
            // negatives, give 5.
            switch (grade)
            {
                case 1:
                    return 10f;
                case 2:
                    return 8f;
                case 3:
                    return 6f;
                case 4:
                    return 5f;
                default:
                    return 5f;
            }
        }

        public static float BsSpeedMult(int star)
        {
            // Returns the same values as TroopSpeedMult. Stars 4 and 5 and any other value all
            // give 5.
            switch (star)
            {
                case 1:
                    return 10f;
                case 2:
                    return 8f;
                case 3:
                    return 6f;
                case 4:
                case 5:
                    return 5f;
                default:
                    return 5f;
            }
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrShip>.AddIfNotExist(this);
            // The ship is added before its modifiers. modifierDict must be non-null, or the loop
            // throws.
            foreach (KeyValuePair<string, UsrModifier> pair in this.modifierDict)
                pair.Value.UpdateRepository();
        }

        private void _unusedMethod()
        {
            Dictionary<string, UsrShip> _1 = new Dictionary<string, UsrShip>();
            RepositoryDao<UsrShip>.MergeDictionary<string, UsrModifier>(null, null);
            RepositoryDao<UsrShip>.MergeNonCbDictionary<string, UsrModifier>(null, null);
            RepositoryDao<UsrShip>.DeleteDictionary<string, UsrModifier>(new Dictionary<string, UsrModifier>(), null, false);
        }
    }
}

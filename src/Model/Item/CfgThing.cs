/*
 * Holds the config for one thing: its type, icon, text, per-level maxima and the ids of its
 * CfgThingLevel entries, which Level() resolves by index. Static helpers turn a level and star
 * into multipliers, upgrade and build times, build costs and speed-up gem prices. Instance helpers
 * price money and three resources in gems through tiered rates. IsBlding and IsTech classify a
 * ThingType by its name against the IsBuilding and IsResearch enums.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
    [ZeroFormattable]
    public class CfgThing : CfgBaseDoc
    {
        ThingType _thingType;
        [Index(6)]
        public virtual ThingType thingType
        {
            get { return _thingType; }
            set { SetDelayedProperty(ref _thingType, value); }
        }
        string _icon;
        [Index(7)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value); }
        }
        string _iconText;
        [Index(8)]
        public virtual string iconText
        {
            get { return _iconText; }
            set { SetDelayedProperty(ref _iconText, value); }
        }
        string _name;
        [Index(9)]
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value); }
        }
        string _desc;
        [Index(10)]
        public virtual string desc
        {
            get { return _desc; }
            set { SetDelayedProperty(ref _desc, value); }
        }
        int[] _levelMax;
        [Index(11)]
        public virtual int[] levelMax
        {
            get { return _levelMax; }
            set { SetDelayedProperty(ref _levelMax, value); }
        }
        string[] _thingLevelIds;
        [Index(12)]
        public virtual string[] thingLevelIds
        {
            get { return _thingLevelIds; }
            set { SetDelayedProperty(ref _thingLevelIds, value); }
        }
        public virtual CfgThingLevel Level(int index = 0)
        {
            // Indexes outside the array, negatives included, give null; otherwise the id at that
            // position is fetched from the CfgThingLevel repository.
            if (index >= 0 && index < thingLevelIds.Length)
                return RepositoryDao<CfgThingLevel>.Get(thingLevelIds[index]);
            else
                return null;
        }

        //ship avg val multiple for each level
        public static float ValueOfShipMultiple(int level, int star)
        {
            // Level 1 star 1 gives 1.0. Level 5 star 2 gives 4 + 15*1*1.4 = 25 inside the
            // brackets, so the result is 1 + 0.05*25 = 2.25.
            return 1F + 0.05F * (level - 1 + 15 * (star - 1) * Mathf.Pow(1.4f, star - 1));
        }

        public static float PercentValueOfShipMultiple(int level, int star)
        {
            // The inner sum uses integer math; star*(star-1) is always even, so halving it loses
            // nothing. Level 3 star 2 gives 2 + 15 = 17, then 1.34 * 1.1 = 1.474.
            return (1F + 0.02F * (level - 1 + 15 * star * (star - 1) / 2))
                * (1 + (star - 1) * 0.1f);
        }

        //hour needed
        public static float TimeNeededForUpgrade(int level, int star)
        {
            // This uses the same inner sum as ValueOfShipMultiple: level 1 star 1 gives 0.2, and
            // level 5 star 2 gives 0.2 + 0.22*25 = 5.7.
            return 0.2F + 0.22F * (level - 1 + 15 * (star - 1) * Mathf.Pow(1.4f, star - 1));
        }
        //req for upgrade
        public static float ReqForUpgradeShip(int level, int star)
        {
            // star is ignored; the level is returned as a float.
            return level;
        }
        public static float ReqForUpgradeCrew(int currentLevel)
        {
            // Rounds a fifth of the level up: 7 gives 2, 10 gives 2 and 11 gives 3.
            return Mathf.CeilToInt(currentLevel * 0.2f);
        }
        public static float ValueOfCrewMultiple(int level, int star)
        {
            // This works like PercentValueOfShipMultiple with a 0.03 step: level 3 star 2 gives
            // 1.51 * 1.1 = 1.661.
            return (1F + 0.03F * (level - 1 + 15 * star * (star - 1) / 2)) 
                * (1 + (star - 1) * 0.1f);
        }

        //ship build cost for each level
        public static int ValueForBuildingShip(double initialVal, int level, int star)
        {
            // With n = level-1 + 10*(star-1), the cost is initialVal * (5 - 2.5*atan(n))^n,
            // truncated to an int. atan stays below pi/2, so the base stays above 1, and Max(1,
            // ...) only matters for negative n. For example, initialVal 100 at level 2 star 1
            // gives n = 1, a base of about 3.04 and a cost of 303.
            return (int)(initialVal * Mathf.Max(1F, Mathf.Pow(
                5F - Mathf.Atan(level - 1 + (star - 1) * 10) * 2.5F * 1, level - 1 + (star - 1) * 10)));
        }

        //building time cost
        public static int TimeReqForBuilding(double initialVal, int level, int star)
        {
            // level is ignored. The time doubles for each star above 1, so star 3 gives 4 *
            // initialVal, and star 0 or 1 gives initialVal.
            return (int)(initialVal * Mathf.Pow(2, Mathf.Max(0, star - 1)));
        }

        public static int SpeedUpGemCost(double minuteRemaining)
        {
            // The factor falls from about 0.97 toward about 0.2 as the minutes rise, so cost grows
            // more slowly than time. For example, 10 minutes gives a factor near 0.83 and a cost
            // of 41.5, rounded up to 42 gems.
            double change = 1 - 0.5063291077162285 * Math.Atan(minuteRemaining * 0.03 + 0.05);
            double gemCost = minuteRemaining * change * 5;
            return (int)Math.Ceiling(gemCost);
        }





        /// <summary>
        /// The bracket is picked by the whole amount, and its rate applies to all of it. For
        /// example, 20000 lands in the second bracket and costs 20000 * 0.0032 = 64 gems.
        /// </summary>
        public virtual int MoneyToGemCost(int resource)
        {
            //change curve to smooth
            if (resource < 10000)
                return ((int)Math.Round(resource * 0.004f));
            else if (resource < 50000)
                return ((int)Math.Round(resource * 0.0032f));
            else if (resource < 150000)
                return ((int)Math.Round(resource * 0.0026667f));
            else if (resource < 500000)
                return ((int)Math.Round(resource * 0.0024f));
            else if (resource < 1500000)
                return ((int)Math.Round(resource * 0.0022f));
            else if (resource < 5000000)
                return ((int)Math.Round(resource * 0.0020f));
            else
                return ((int)Math.Round(resource * 0.00186667f));

        }

        /// <summary>
        /// Uses the same brackets and rates as MoneyToGemCost.
        /// </summary>
        public virtual int Resource1ToGemCost(int resource)
        {
            //change curve for smooth
            if (resource < 10000)
                return ((int)Math.Round(resource * 0.004f));
            else if (resource < 50000)
                return ((int)Math.Round(resource * 0.0032f));
            else if (resource < 150000)
                return ((int)Math.Round(resource * 0.0026667f));
            else if (resource < 500000)
                return ((int)Math.Round(resource * 0.0024f));
            else if (resource < 1500000)
                return ((int)Math.Round(resource * 0.0022f));
            else if (resource < 5000000)
                return ((int)Math.Round(resource * 0.0020f));
            else
                return ((int)Math.Round(resource * 0.00186667f));

        }

        /// <summary>
        /// Thresholds here are three times those for money, and the rates are about a third. So
        /// 60000 of this resource costs 64 gems, as 20000 money does.
        /// </summary>
        public virtual int Resource2ToGemCost(int resource)
        {
            //change curve for smooth
            if (resource < 30000)
                return ((int)Math.Round(resource * 0.0013333f));
            else if (resource < 150000)
                return ((int)Math.Round(resource * 0.00106667f));
            else if (resource < 450000)
                return ((int)Math.Round(resource * 0.0008888f));
            else if (resource < 1500000)
                return ((int)Math.Round(resource * 0.0008f));
            else if (resource < 4500000)
                return ((int)Math.Round(resource * 0.0007333f));
            else if (resource < 15000000)
                return ((int)Math.Round(resource * 0.00066667f));
            else
                return ((int)Math.Round(resource * 0.00062222f));

        }

        /// <summary>
        /// Thresholds here are four times those for money, and the rates are a quarter: 80000 costs
        /// 80000 * 0.0008 = 64 gems.
        /// </summary>
        public virtual int Resource3ToGemCost(int resource)
        {
            //change curve for smooth
            if (resource < 40000)
                return ((int)Math.Round(resource * 0.001f));
            else if (resource < 200000)
                return ((int)Math.Round(resource * 0.0008f));
            else if (resource < 600000)
                return ((int)Math.Round(resource * 0.00066667f));
            else if (resource < 2000000)
                return ((int)Math.Round(resource * 0.0006f));
            else if (resource < 6000000)
                return ((int)Math.Round(resource * 0.00055f));
            else if (resource < 20000000)
                return ((int)Math.Round(resource * 0.0005f));
            else
                return ((int)Math.Round(resource * 0.000466667f));

        }

        public static bool IsBlding(ThingType thingType)
        {
            IsBuilding isBuilding = IsBuilding.None;
            try
            {
                // A name with no IsBuilding member makes Enum.Parse throw, and the empty catch
                // then keeps None. So only names that map to an IsBuilding value above zero return
                // true.
                isBuilding = (IsBuilding)Enum.Parse(typeof(IsBuilding), thingType.ToString());
            }
            catch { }
            return isBuilding > 0;
        }
        public static bool IsTech(ThingType thingType)
        {
            IsResearch isResearch = IsResearch.None;
            try
            {
                // Uses the same name match as IsBlding, against IsResearch.
                isResearch = (IsResearch)Enum.Parse(typeof(IsResearch), thingType.ToString());
            }
            catch { }
            return isResearch > 0;
        }
        public static bool IsShip(ThingType thingType)
        {
            return thingType == ThingType.Ship;
        }
		public override void UpdateRepository()
		{
			RepositoryDao<CfgThing>.AddIfNotExist(this);
		}
		
		
		void _unusedMethod()
		{
			Dictionary<string, CfgThing> dict = new Dictionary<string, CfgThing>();
		}
    }
}

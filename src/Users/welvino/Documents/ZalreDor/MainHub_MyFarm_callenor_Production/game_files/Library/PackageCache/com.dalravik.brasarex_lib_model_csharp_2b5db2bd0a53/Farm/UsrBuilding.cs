/*
 * A user's placed building, adding serialized production data (position, start time, chosen config
 * id and count, production status) and unserialized runtime values that the update methods
 * recompute. UpdateProgress runs the base update, clears full for demolished or demolishing
 * buildings, then calls UpdateProdProgress. That method turns prodStatus, start time and account
 * speed bonuses into remaining minutes, a 0 to 1 progress and a time text. UpdateAutoProduction
 * sends the four resource-producing types to UpdateMine, which derives accumulated output, the
 * full flag and readiness from elapsed time and level values.
 */
#region Using Directives

using ZeroFormatter;
using System;
using System.Collections.Generic;
using DataContext;

using Model.Item;
using Model.Game;

#endregion

namespace Model.Farm {
    [ZeroFormattable]
    public class UsrBuilding : UsrThing {
        #region instance fields
        Vector3MF _position;
        string _positionId;
        System.DateTime _prodStartAt;
        string _prodCfgId;
        int _prodChosen;
        BuildingStatus _prodStatus;
        bool _cancelProd;
        bool _prodReady;
        bool _harvesting;
        bool _full;
        int _prodAccumulated;
        float _prodProgress;
        double _minutesToFinishProd;
        string _timeToFinishProd;
        #endregion
        /// <summary>
        /// Keys 11 to 16 hold the stored production data; the properties marked IgnoreFormat below
        /// are not written and are rebuilt by the update methods.
        /// </summary>
        [Index(11)]
        public virtual Vector3MF position {
            get {
                return _position;
            }
            set {
                SetDelayedProperty(ref _position, value, "position");
            }
        }
        [Index(12)]
        public virtual string positionId {
            get {
                return _positionId;
            }
            set {
                SetDelayedProperty(ref _positionId, value, "positionId");
            }
        }
        /// <summary>
        /// Start time for both timers: UpdateProdProgress measures elapsed time through
        /// TimeService.TimeElapsed, while UpdateMine converts it with ToLocalTime and subtracts it
        /// from DateTime.Now.
        /// </summary>
        [Index(13)]
        public virtual System.DateTime prodStartAt {
            get {
                return _prodStartAt;
            }
            set {
                SetDelayedProperty(ref _prodStartAt, value, "prodStartAt");
            }
        }
        [Index(14)]
        public virtual string prodCfgId {
            get {
                return _prodCfgId;
            }
            set {
                SetDelayedProperty(ref _prodCfgId, value, "prodCfgId");
            }
        }
        /// <summary>
        /// Count chosen for production; GetProductionTime multiplies the per-unit time by it, so 0
        /// gives a total time of 0.
        /// </summary>
        [Index(15)]
        public virtual int prodChosen {
            get {
                return _prodChosen;
            }
            set {
                SetDelayedProperty(ref _prodChosen, value, "prodChosen");
            }
        }
        /// <summary>
        /// UpdateProdProgress reads this status: Upgrading and Demolishing start their timers, and
        /// any other value resets the timer fields.
        /// </summary>
        [Index(16)]
        public virtual BuildingStatus prodStatus {
            get {
                return _prodStatus;
            }
            set {
                SetDelayedProperty(ref _prodStatus, value, "prodStatus");
            }
        }
        /// <summary>
        /// These runtime values use SetProperty rather than SetDelayedProperty, and IgnoreFormat
        /// keeps them out of serialized data.
        /// </summary>
        [IgnoreFormat]
        public virtual bool cancelProd {
            get {
                return _cancelProd;
            }
            set {
                SetProperty(ref _cancelProd, value, "cancelProd");
            }
        }
        [IgnoreFormat]
        public virtual bool prodReady {
            get {
                return _prodReady;
            }
            set {
                SetProperty(ref _prodReady, value, "prodReady");
            }
        }
        /// <summary>
        /// While true, UpdateMine returns false at once and leaves accumulation untouched.
        /// </summary>
        [IgnoreFormat]
        public virtual bool harvesting {
            get {
                return _harvesting;
            }
            set {
                SetProperty(ref _harvesting, value, "harvesting");
            }
        }
        /// <summary>
        /// Set by UpdateMine when the account already holds at least its cap of that resource, and
        /// cleared by UpdateProgress for demolished or demolishing buildings.
        /// </summary>
        [IgnoreFormat]
        public virtual bool full {
            get {
                return _full;
            }
            set {
                SetProperty(ref _full, value, "full");
            }
        }
        [IgnoreFormat]
        public virtual int prodAccumulated {
            get {
                return _prodAccumulated;
            }
            set {
                SetProperty(ref _prodAccumulated, value, "prodAccumulated");
            }
        }
        [IgnoreFormat]
        public virtual float prodProgress {
            get {
                return _prodProgress;
            }
            set {
                SetProperty(ref _prodProgress, value, "prodProgress");
            }
        }
        /// <summary>
        /// Goes below zero once elapsed time passes the total; prodProgress is clamped to 1 in that
        /// case.
        /// </summary>
        [IgnoreFormat]
        public virtual double minutesToFinishProd {
            get {
                return _minutesToFinishProd;
            }
            set {
                SetProperty(ref _minutesToFinishProd, value, "minutesToFinishProd");
            }
        }
        [IgnoreFormat]
        public virtual string timeToFinishProd {
            get {
                return _timeToFinishProd;
            }
            set {
                SetProperty(ref _timeToFinishProd, value, "timeToFinishProd");
            }
        }

        public override void UpdateProgress(UsrGameAccount acc) {
            base.UpdateProgress (acc);

            // Only the building's own status is checked here; the production timing below depends
            // on prodStatus instead.
            if (status == BuildingStatus.Demolished || status == BuildingStatus.Demolishing) {
                full = false;
            }
            
            UpdateProdProgress(acc);
        }

        public void UpdateProdProgress(UsrGameAccount acc) {
            // Stays 0 for building types not listed, so their times get no speed bonus; the
            // attributes come from GameAccountService, not from the acc argument.
            var prodSpdInc = 0f;
            switch (thingType) {
                case ThingType.CvYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.TroopCvProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.TroopProdSpdMult));
                    break;

                case ThingType.DsYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.TroopDsProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.TroopProdSpdMult));
                    break;

                case ThingType.FgYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.TroopFgProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.TroopProdSpdMult));
                    break;

                case ThingType.CvLandYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.LandCvProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.LandProdSpdMult));
                    break;

                case ThingType.DsLandYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.LandDsProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.LandProdSpdMult));
                    break;

                case ThingType.FgLandYard:
                    prodSpdInc = (float)(Service.GameAccountService.GetAttribute(VarType.LandFgProdSpdMult) + Service.GameAccountService.GetAttribute(VarType.LandProdSpdMult));
                    break;

                // BsYard uses only its own multiplier, with no general one added as for the other
                // yards.
                case ThingType.BsYard:
                    prodSpdInc = (float)Service.GameAccountService.GetAttribute(VarType.BsProdSpdMult);
                    break;
            }

            if (prodStatus == BuildingStatus.Upgrading) {
                // Production time divided by 1 + bonus and by 60, then scaled by TimeFactor: 600
                // with a 0.5 bonus and factor 1 gives 600 / 1.5 / 60 ≈ 6.67 minutes; after 2
                // minutes about 4.67 remain and progress is about 0.3.
                var totalTime = GetProductionTime(acc) / (1f + prodSpdInc) / 60f * Service.GameAccountService.TimeFactor;
                minutesToFinishProd = totalTime -  Service.TimeService.TimeElapsed(prodStartAt).TotalMinutes;
                prodProgress = UnityEngine.Mathf.Clamp (1f - (float)minutesToFinishProd/totalTime, 0f, 1f);
                timeToFinishProd = Helpers.FormatTime(minutesToFinishProd);
            } else if (prodStatus == BuildingStatus.Demolishing) {
                // Demolition divides by 120 instead of 60, half the upgrade minutes, with a
                // 5-minute floor before TimeFactor: the same 600 and 0.5 bonus give 3.33, raised
                // to 5.
                var totalTime = UnityEngine.Mathf.Max(GetProductionTime(acc) / (1f + prodSpdInc) / 120f, 5) * Service.GameAccountService.TimeFactor;
                minutesToFinishProd = totalTime -  Service.TimeService.TimeElapsed(prodStartAt).TotalMinutes;
                prodProgress = UnityEngine.Mathf.Clamp (1f - (float)minutesToFinishProd/totalTime, 0f, 1f);
                timeToFinishProd = Helpers.FormatTime(minutesToFinishProd);
            } else {
                minutesToFinishProd = 0;
                prodProgress = 1f;
                timeToFinishProd = string.Empty;
            }
        }

       
        /// <summary>
        /// Looks up the chosen production config; only an empty-string id yields null without a
        /// lookup.
        /// </summary>
        public Model.Item.CfgThing GetProdChosen() {
            if (prodCfgId != String.Empty)
                return RepositoryDao<Model.Item.CfgThing>.Get(prodCfgId);
            return null;            
        }

        /// <summary>
        /// For the seven yard types, CfgThing.TimeReqForBuilding gives the per-unit time from the
        /// ship config's level 0 time and the user's ship level and star, then it is multiplied by
        /// prodChosen. For example, 120 per unit × 5 units = 600. prodCfgId must name both a
        /// CfgShip and an entry of acc.shipDict, and other types return 0.
        /// </summary>
        private float GetProductionTime(UsrGameAccount acc) {
            switch (thingType) {
                case ThingType.CvYard:
                case ThingType.DsYard:
                case ThingType.FgYard:
                case ThingType.BsYard:
                case ThingType.CvLandYard:
                case ThingType.DsLandYard:
                case ThingType.FgLandYard:
                    var cfgShip = RepositoryDao<Model.Item.CfgShip>.Get(prodCfgId);
                    var usrShip = acc.shipDict[prodCfgId];
                    return CfgThing.TimeReqForBuilding (cfgShip.Level(0).time, usrShip.level, usrShip.star) * prodChosen;
                default:
                    return 0;
            }
        }

        private bool UpdateMine(UsrGameAccount acc) {
            // Nothing is recomputed once output is ready or while harvesting; false is returned
            // then, and also when the building has no current level.
            if (prodReady)
                return false;
            if (harvesting)
                return false;

            var lv = currentLevel;
            if (lv == null)
                return false;

            // Elapsed time since production start, with both sides in local time.
            var dtDiff = (System.DateTime.Now - Service.TimeService.ToLocalTime(prodStartAt));
            var max = -1;
            var v1 = 0d;
            var v2 = 0f;
            var accRes = 0;
            long accCap = 0;

            switch (thingType) {
                // Each resource case uses one formula: rate = level production × (1 + account
                // multiplier), times elapsed seconds, divided by the level's ProductionCdr (at
                // least 1), clamped to 0..cap and truncated. For example, rate 2 × 1.5 = 3,
                // cooldown 10 and 100 s elapsed give 30, under a cap of 50.
                case ThingType.PowerMultiplier:
                    max = (int)lv.vals.GetValueOrDefault(VarType.Res1ProdCap, 0);
                    v1 = lv.vals.GetValueOrDefault(VarType.Res1Prod, 0) * (1d + acc.vals.GetValueOrDefault(VarType.Res1ProdMult, 0));
                    v2 = UnityEngine.Mathf.Max(1f, (float)lv.vals.GetValueOrDefault(VarType.ProductionCdr, 1));
                    accRes = (int)UnityEngine.Mathf.Clamp((float)(v1 * dtDiff.TotalSeconds) / v2, 0, max);

                    accCap = acc.Res1Cap();

                    // When the account already holds its cap, nothing accumulates and full is set,
                    // whatever the elapsed time.
                    if (acc.resource1 < accCap) {
                        this.prodAccumulated = accRes;
                        this.full = false;
                    } else {
                        this.prodAccumulated = 0;
                        this.full = true;
                    }
                    break;

                case ThingType.OreMultiplier:
                    max = (int)lv.vals.GetValueOrDefault(VarType.Res2ProdCap, 0);
                    v1 = lv.vals.GetValueOrDefault(VarType.Res2Prod, 0) * (1d + acc.vals.GetValueOrDefault(VarType.Res2ProdMult, 0));
                    v2 = UnityEngine.Mathf.Max(1f, (float)lv.vals.GetValueOrDefault(VarType.ProductionCdr, 1));
                    accRes = (int)UnityEngine.Mathf.Clamp((float)(v1 * dtDiff.TotalSeconds) / v2, 0, max);
                    accCap = acc.Res2Cap();

                    if (acc.resource2 < accCap) {
                        this.prodAccumulated = accRes;
                        this.full = false;
                    } else {
                        this.prodAccumulated = 0;
                        this.full = true;
                    }  
                    break;

                case ThingType.DarkMatterMultiplier:
                    max = (int)lv.vals.GetValueOrDefault(VarType.Res3ProdCap, 0);
                    v1 = lv.vals.GetValueOrDefault(VarType.Res3Prod, 0) * (1d + acc.vals.GetValueOrDefault(VarType.Res3ProdMult, 0));
                    v2 = UnityEngine.Mathf.Max(1f, (float)lv.vals.GetValueOrDefault(VarType.ProductionCdr, 1));
                    accRes = (int)UnityEngine.Mathf.Clamp((float)(v1 * dtDiff.TotalSeconds) / v2, 0, max);
                    accCap = acc.Res3Cap();

                    if (acc.resource3 < accCap) {
                        this.prodAccumulated = accRes;
                        this.full = false;
                    } else {
                        this.prodAccumulated = 0;
                        this.full = true;
                    } 
                    break;

                case ThingType.TradingFloor:
                    max = (int)lv.vals.GetValueOrDefault(VarType.MoneyProdCap, 0);
                    v1 = lv.vals.GetValueOrDefault(VarType.MoneyProd, 0) * (1d + acc.vals.GetValueOrDefault(VarType.MoneyProdMult, 0));
                    v2 = UnityEngine.Mathf.Max(1f, (float)lv.vals.GetValueOrDefault(VarType.ProductionCdr, 1));
                    accRes = (int)UnityEngine.Mathf.Clamp((float)(v1 * dtDiff.TotalSeconds) / v2, 0, max);
                    accCap = acc.MoneyCap();

                    if (acc.money < accCap) {
                        this.prodAccumulated = accRes;
                        this.full = false;
                    } else {
                        this.prodAccumulated = 0;
                        this.full = true;
                    }                    
                    break;
            }

            // Ready only once something has accumulated and at least ProductionCdr seconds have
            // passed; unlike the lookups above, this indexer needs ProductionCdr present in the
            // level's values. Once ready, the early return keeps it ready until prodReady is reset
            // elsewhere.
            if (prodAccumulated > 0 && !prodReady && dtDiff.TotalSeconds >= lv.vals[VarType.ProductionCdr] && prodAccumulated > 0) {
                prodReady = true;
            }

            return prodReady;
        }

        public bool UpdateAutoProduction(UsrGameAccount acc) {
            // Only the four resource-producing types accumulate output; every other type returns
            // false and changes nothing.
            switch (thingType) {
                case ThingType.TradingFloor:
                case ThingType.PowerMultiplier:
                case ThingType.OreMultiplier:
                case ThingType.DarkMatterMultiplier:
                    return UpdateMine(acc);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds this building to RepositoryDao&lt;UsrBuilding&gt; when absent; UsrAllianceMap calls
        /// this for each building it holds.
        /// </summary>
        public override void UpdateRepository () {
            RepositoryDao<UsrBuilding>.AddIfNotExist(this);
        }

        /// <summary>
        /// Builds accountId.positionId.cfgThingId.(level + 1) from the current account: account a1,
        /// position p3, thing c7 at level 2 give a1.p3.c7.3.
        /// </summary>
        public override string HelpHash() {
            var gameAccount = Service.GameAccountService.GetUsrGameAccount();
            return string.Format("{0}.{1}.{2}.{3}", gameAccount.id, positionId, cfgThingId, level + 1);
        }

        void _unusedMethod() {
            var test = new Dictionary<string,UsrBuilding>();
        }
    }
}

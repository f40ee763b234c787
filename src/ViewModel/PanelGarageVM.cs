/*
 * Backs the garage popup that lists ships and their repair amounts, totals what the chosen repairs
 * cost, and starts, speeds up or cancels repairs through ShipService. The constructor registers
 * update methods against the user game account with Bind and runs each once, so the row list, the
 * progress display and the "not enough" button flags start filled. UpdateCost and BuildHelper read
 * the chosen amounts from the open BtnShipRepairVM instances, not from itemVMList. Popups opened
 * to add consumables or to speed up are held in popupVm. They are closed when the repair list
 * empties or the panel is disposed.
 */
using System;
using System.Collections.Generic;
using Service;
using View;
using Model;
using Model.Item;
using Model.Game;
using System.Linq;
using System.Linq.Expressions;
using Humanizer;

namespace ViewModel
{

    [ViewModel(typeof(View.PanelGarageView))]
    public class PanelGarageVM : MainTopPopupVM
    {

        /// <summary>
        /// Carries no data. Create writes one into the bundle, and the constructor reads it back
        /// and hands it to UpdateContent, which ignores it.
        /// </summary>
        public class Parameters
        {
            public Parameters ()
            {
            }
        }

        string _instantBuild = "instantBuild";
        public string instantBuild {
            get { return _instantBuild; }
            set
            {
                SetProperty (ref _instantBuild, value, () => instantBuild);
            }
        }

        string _build = "build";
        public string build {
            get { return _build; }
            set {
                SetProperty (ref _build, value, () => build);
            }
        }

        string _money = "0";
        public string money {
            get { return _money; }
            set {
                SetProperty (ref _money, value, () => money);
            }
        }

        string _res1 = "0";
        public string res1 {
            get { return _res1; }
            set {
                SetProperty (ref _res1, value, () => res1);
            }
        }

        string _res2 = "0";
        public string res2 {
            get { return _res2; }
            set {
                SetProperty (ref _res2, value, () => res2);
            }
        }

        string _res3 = "0";
        public string res3 {
            get { return _res3; }
            set {
                SetProperty (ref _res3, value, () => res3);
            }
        }

        /// <summary>
        /// Starts with the same title that UpdateItemList sets when nothing is being repaired.
        /// </summary>
        string _miniorTitle = "Ships to repair";
        public string minorTitle {
            get { return _miniorTitle; }
            set {
                SetProperty (ref _miniorTitle, value, () => minorTitle);
            }
        }

        /// <summary>
        /// True while the account's repair list is non-empty. UpdateCost then skips all cost
        /// totals, so they stay at zero.
        /// </summary>
        bool _displayProgress;
        public bool displayProgress {
            get { return _displayProgress; }
            set {
                SetProperty (ref _displayProgress, value, () => displayProgress);
            }
        }

        string _progressDesc = string.Empty;
        public string progressDesc {
            get { return _progressDesc; }
            set {
                SetProperty (ref _progressDesc, value, () => progressDesc);
            }
        }

        string _progressTime = string.Empty;
        public string progressTime {
            get { return _progressTime; }
            set {
                SetProperty (ref _progressTime, value, () => progressTime);
            }
        }

        float _progress;
        public float progress {
            get { return _progress; }
            set {
                SetProperty (ref _progress, value, () => progress);
            }
        }

        string _gem = "0";
        public string gem {
            get { return _gem; }
            set {
                SetProperty (ref _gem, value, () => gem);
            }
        }

        string _time = "00:00:00";
        public string time {
            get { return _time; }
            set {
                SetProperty (ref _time, value, () => time);
            }
        }

        /// <summary>
        /// One entry per row. UpdateItemList clears and refills this same list in place, so the
        /// setter never runs and callers raise OnPropertyChanged themselves.
        /// </summary>
        List<BtnShipRepairVM.Parameters> _itemVMList = new List<BtnShipRepairVM.Parameters> ();
        public List<BtnShipRepairVM.Parameters> itemVMList {
            get { return _itemVMList; }
            set {
                SetProperty (ref _itemVMList, value, () => itemVMList);
            }
        }

        int _itemCount;
        public int itemCount {
            get { return _itemCount; }
            set {
                SetProperty (ref _itemCount, value, () => itemCount);
            }
        }


        /// <summary>
        /// Integer cost totals filled by UpdateCost. The matching money/res strings are their
        /// ToMetric forms, and the display*Btn flags compare the account against these.
        /// </summary>
        int _iMoney;
        public int iMoney {
            get { return _iMoney; }
            set {
                SetProperty (ref _iMoney, value, () => iMoney);
            }
        }

        int _iRes1;
        public int iRes1 {
            get { return _iRes1; }
            set{
                SetProperty (ref _iRes1, value, () => iRes1);
            }
        }

        int _iRes2;
        public int iRes2 {
            get { return _iRes2; }
            set {
                SetProperty (ref _iRes2, value, () => iRes2);
            }
        }

        int _iRes3;
        public int iRes3 {
            get { return _iRes3; }
            set {
                SetProperty (ref _iRes3, value, () => iRes3);
            }
        }

        int _iGem;
        public int iGem {
            get { return _iGem; }
            set {
                SetProperty (ref _iGem, value, () => iGem);
            }
        }

        double _timeInMin;
        public double timeInMin {
            get { return _timeInMin; }
            set {
                SetProperty (ref _timeInMin, value, () => timeInMin);
            }
        }

        /// <summary>
        /// True when the account holds less money than the current repair cost needs.
        /// </summary>
        bool _displayMoneyBtn;
        public bool displayMoneyBtn {
            get { return _displayMoneyBtn; }
            set  {
                SetProperty (ref _displayMoneyBtn, value, () => displayMoneyBtn);
            }
        }

        bool _displayRes1Btn;
        public bool displayRes1Btn {
            get { return _displayRes1Btn; }
            set {
                SetProperty (ref _displayRes1Btn, value, () => displayRes1Btn);
            }
        }

        bool _displayRes2Btn;
        public bool displayRes2Btn {
            get { return _displayRes2Btn; }
            set {
                SetProperty (ref _displayRes2Btn, value, () => displayRes2Btn);
            }
        }

        bool _displayRes3Btn;
        public bool displayRes3Btn {
            get { return _displayRes3Btn; }
            set {
                SetProperty (ref _displayRes3Btn, value, () => displayRes3Btn);
            }
        }

        bool _hasShipToRepair;
        public bool hasShipToRepair {
            get { return _hasShipToRepair; }
            set {
                SetProperty (ref _hasShipToRepair, value, () => hasShipToRepair);
            }
        }

        /// <summary>
        /// Only the most recent popup is kept; opening another replaces the reference without
        /// closing the earlier one.
        /// </summary>
        BaseVM popupVm;

        Model.Game.UsrGameAccount acc;

        public PanelGarageVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null) {
                // This runs before acc is assigned. UpdateContent has an empty body, so the order
                // does not matter yet.
                UpdateContent (parameterBundle.Read <PanelGarageVM.Parameters> ());
            }

            acc = Service.GameAccountService.GetUsrGameAccount ();

            Bind (acc, g => g.money, UpdateMoney);
            Bind (acc, g => g.resource1, UpdateResource1);
            Bind (acc, g => g.resource2, UpdateResource2);
            Bind (acc, g => g.resource3, UpdateResource3);
            // repairList is bound twice so that one change refreshes both the progress display and
            // the row list.
            Bind (acc, g => g.repairList, UpdateProgress);
            Bind (acc, g => g.repairList, UpdateItemList);

            // Copies the account's repairProgress and timeToFinishRepair straight into progress
            // and progressTime rather than through an update method.
            BindValue (acc, g => g.repairProgress, () => progress);
            BindValue (acc, g => g.timeToFinishRepair, () => progressTime);

            // Fills all state once at construction. The cost totals are still zero here, so the
            // button flags come out false unless an account amount is negative.
            UpdateItemList ();
            UpdateMoney ();
            UpdateResource1 ();
            UpdateResource2 ();
            UpdateResource3 ();
            UpdateProgress ();
        }

        /// <summary>
        /// Builds the rows in one of two modes. While any repair is running it shows only ships
        /// already being repaired, locked, with each row's amount set to the ship's repairing
        /// count. Otherwise it shows the ships from GetUsrShipsToRepair, editable, with the amount
        /// starting at 0.
        /// </summary>
        void UpdateItemList ()
        {
  
            itemVMList.Clear ();

            if (acc.repairList != null && acc.repairList.Count > 0) {
                minorTitle = "Repairing";
                // Repairing list
                foreach (KeyValuePair<string, UsrShip> item in acc.shipDict) {
                    UsrShip usrShip = item.Value;
                    // Ships are matched to the repair list by cfgThingId. A ship in shipDict whose
                    // id is not in the list gets no row.
                    if (acc.repairList.Contains (usrShip.cfgThingId)) {
                        BtnShipRepairVM.Parameters p = new BtnShipRepairVM.Parameters () {
                        panelGarageVm = this, usrShip = usrShip, enabled = false, val = usrShip.repairing
                    };
                        itemVMList.Add (p);
                    }
                }

                itemCount = itemVMList.Count;
               
            } else {
                minorTitle = "Ships to repair";
                List<UsrShip> usrShips = ShipService.GetUsrShipsToRepair ();
                foreach (UsrShip item in usrShips) {
                    BtnShipRepairVM.Parameters p = new BtnShipRepairVM.Parameters () {
                        panelGarageVm = this, usrShip = item, enabled = true, val = 0

                    };
                    itemVMList.Add (p);
                }

                itemCount = itemVMList.Count;
            }

            // The list instance is unchanged, so the view only learns of the new contents through
            // this explicit notification.
            OnPropertyChanged (() => itemVMList);

        }

        /// <summary>
        /// A null repair list leaves every field as it was. An empty list hides progress and also
        /// closes the stored popup and any open message. For example, an open cancel confirmation
        /// goes away once the repair finishes.
        /// </summary>
        void UpdateProgress ()
        {
            if (acc.repairList == null) {
                return;
            }

            displayProgress = acc.repairList.Count > 0;
            if (displayProgress) {
                progressDesc = Language.Get ("Repairing ships.");
            } else {
                progressDesc = string.Empty;
                if (popupVm != null) {
                    popupVm.Close ();
                }
                MessageVM messageVM = VMManager.ResolveSingle <MessageVM> ();
                if (messageVM != null) {
                    messageVM.Close ();
                }
            }
        }

        void UpdateMoney ()
        {
            // Example: with money 500 and iMoney 800 the button shows; with iMoney 0 it never
            // shows unless the money is negative.
            displayMoneyBtn = acc.money < iMoney;
        }

        void UpdateResource1 ()
        {
            displayRes1Btn = acc.resource1 < iRes1;
        }

        void UpdateResource2 ()
        {
            displayRes2Btn = acc.resource2 < iRes2;
        }

        void UpdateResource3 ()
        {
            displayRes3Btn = acc.resource3 < iRes3;
        }

        public void Cancel ()
        {
            // The "Yes" choice runs CancelConfirmed; "No" has no callback and only dismisses the
            // message.
            MessageVM.CreateMessage ("Warning!", "Are you sure to cancel", "Yes", CancelConfirmed, true, "No", null, false);
        }

        /// <summary>
        /// Sets each row's amount to its ship's full damaged count. This does not call UpdateCost,
        /// so the totals change only when that is called separately.
        /// </summary>
        public void SelectAll ()
        {
            foreach (BtnShipRepairVM.Parameters p in itemVMList) {
                p.val = p.usrShip.damaged;
            }
            OnPropertyChanged (() => itemVMList);

        }

        public void ClearAll ()
        {
            foreach (BtnShipRepairVM.Parameters p in itemVMList) {
                p.val = 0;
            }
            OnPropertyChanged (() => itemVMList);

        }

        void CancelConfirmed ()
        {
            ShipService.CancelRepair (DefaultCallback, true);
        }

        public void BuildInstant ()
        {
            BuildHelper (true);
        }

        public void Build ()
        {
            BuildHelper (false);
        }

        /// <summary>
        /// Collects two index-aligned lists from the open BtnShipRepairVM instances, skipping zero
        /// amounts. Example: ships A=2, B=0, C=1 give ids [A, C] and values [2, 1]. If nothing is
        /// chosen, both lists are empty and are still sent to ShipService.Repair.
        /// </summary>
        void BuildHelper (bool instant)
        {

            List<string> shipIdList = new List<string> ();
            List<int> valueList = new List<int> ();
            IEnumerable<BtnShipRepairVM> vmList = VMManager.ResolveMult<BtnShipRepairVM> (e => !e.closed);
            foreach (BtnShipRepairVM e in vmList) {
                if (e.val > 0) {
                    shipIdList.Add (e.usrShip.cfgThingId);
                    valueList.Add (e.val);
                }
            }

            ShipService.Repair (shipIdList, valueList, instant, DefaultCallback);
        }

        /// <summary>
        /// Shared by build and cancel. On failure it shows ShipService.status; on success it closes
        /// this panel.
        /// </summary>
        void DefaultCallback (bool status)
        {
            if (!status) {
                MessageVM.CreateMessage ("Error", ShipService.status, "OK", null, false);
            } else {
                Close ();
            }
        }

        #region Stop Repairing

        /// <summary>
        /// Each Add* method opens a consumable panel for one resource type and keeps it in popupVm
        /// so UpdateProgress and Dispose can close it.
        /// </summary>
        public void AddRes1 ()
        {
            popupVm = PanelUseConsumableVM.Create (ThingType.Resource1);
        }

        public void AddRes2 ()
        {
            popupVm = PanelUseConsumableVM.Create (ThingType.Resource2);

        }

        public void AddRes3 ()
        {
            popupVm = PanelUseConsumableVM.Create (ThingType.Resource3);

        }

        public void AddMoney ()
        {
            popupVm = PanelUseConsumableVM.Create (ThingType.Money);
        }

        public void Speedup ()
        {
            // The accelerate panel calls this with the chosen consumable, stack and gem flag. Only
            // failures are reported here; a success shows no message.
            PanelProgressVM.UpdateProgressDelegate callback = (consumableId, stack, byGem) => {
                ShipService.FinishRepair (consumableId, stack, byGem, status => {
                    if (!status) {
                        MessageVM.CreateMessage ("Error", ShipService.status, "OK", null, false);
                    }
                }, true);
            };
            // Reads the account every time it is called, unlike the last argument of Create below,
            // which is the value at the moment the popup opens.
            PanelProgressVM.MinuteToFinishCallback getMinutesToFinish = delegate {
                return acc.minutesToFinishRepair;
            };
            popupVm = PanelAccelerateVM.Create (Language.Get ("Repairing ships."), callback, getMinutesToFinish, false, true, false, ThingType.SpeedUp, acc, g => g.repairProgress, g => g.timeToFinishRepair, acc.minutesToFinishRepair);
        }

        #endregion


        /// <summary>
        /// Wraps an empty Parameters in a bundle so the constructor's bundle branch runs.
        /// </summary>
        public static PanelGarageVM Create ()
        {
            VMBundle b = new VMBundle ();
            PanelGarageVM.Parameters p = new PanelGarageVM.Parameters ();
            b.Write<PanelGarageVM.Parameters> (p);
            return CreateViewModel <PanelGarageVM> (b);
        }


        public void UpdateContent (PanelGarageVM.Parameters parameters)
        {
        }

        /// <summary>
        /// Resets every total first, so a call with no amounts chosen, or while repairing, leaves
        /// zero costs and the time "00:00:00".
        /// </summary>
        public void UpdateCost ()
        {
            iMoney = 0;
            iRes1 = 0;
            iRes2 = 0;
            iRes3 = 0;
            timeInMin = 0;
            iGem = 0;
            hasShipToRepair = false;

            if (!displayProgress) {
                IEnumerable<BtnShipRepairVM> vmList = VMManager.ResolveMult<BtnShipRepairVM> (e => !e.closed);
                foreach (BtnShipRepairVM e in vmList) {
                    UsrShip usrShip = e.usrShip;
                    if (e.val > 0) {
                        CfgShip cfgShip = usrShip.cfgShip;
                        // Costs scale from the level-0 config, using the ship's own level and star
                        // through ValueForBuildingShip.
                        CfgThingLevel cfgThingLevel = cfgShip.Level (0);
                        int star = usrShip.star;
                        int num = e.val;

                        // Each term is half the per-ship value times the amount, truncated to int
                        // before it is summed. Example: a value of 1000 with val 3 adds 1500; a
                        // value of 5 with val 1 adds 2, because 2.5 is truncated.
                        iMoney += (int)(CfgThing.ValueForBuildingShip (cfgThingLevel.money, usrShip.level, star) * 0.5f * num);
                        iRes1 += (int)(CfgThing.ValueForBuildingShip (cfgThingLevel.resource1, usrShip.level, star) * 0.5f * num);
                        iRes2 += (int)(CfgThing.ValueForBuildingShip (cfgThingLevel.resource2, usrShip.level, star) * 0.5f * num);
                        iRes3 += (int)(CfgThing.ValueForBuildingShip (cfgThingLevel.resource3, usrShip.level, star) * 0.5f * num);

                        // The base time is divided by 60 to give the minutes held in timeInMin,
                        // then halved. Example: 1200 with val 2 gives 1200*2/60*0.5 = 20 minutes.
                        double time = CfgThing.TimeReqForBuilding (cfgThingLevel.time, usrShip.level, star) * num / 60f * 0.5f;
                        timeInMin += time;
                        hasShipToRepair = true;
                    }
                }
                // The gem cost is computed once from the summed minutes, not per ship.
                iGem += CfgThing.SpeedUpGemCost (timeInMin);
            }
            // ToMetric shortens large totals, e.g. 1500 becomes "1.5k".
            money = iMoney.ToMetric ();
            res1 = iRes1.ToMetric ();
            res2 = iRes2.ToMetric ();
            res3 = iRes3.ToMetric ();

            if (hasShipToRepair) {
                time = Helpers.FormatTime (timeInMin);
            } else {
                time = "00:00:00";
            }
            gem = iGem.ToString ();

            // Rechecks the button flags because the required amounts have just changed.
            UpdateMoney ();
            UpdateResource1 ();
            UpdateResource2 ();
            UpdateResource3 ();

        }

        /// <summary>
        /// Closes any stored popup so it does not outlive the panel.
        /// </summary>
        public override void Dispose ()
        {
            if (popupVm != null) {
                popupVm.Close ();
            }

            base.Dispose ();
        }

        /// <summary>
        /// Removes at most one row per call, the first whose ship has no damage left, then notifies
        /// and returns. Example: rows with damage [2, 0, 0] lose only the second row.
        /// </summary>
        public void RemoveDeleted ()
        {
            for (int i = 0; i < _itemVMList.Count; i++) {
                if (_itemVMList [i].usrShip.damaged == 0) {
                    _itemVMList.RemoveAt (i);
                    itemCount = _itemVMList.Count;
                    OnPropertyChanged (() => itemVMList);
                    return;
                }
            }
        }
    }
}

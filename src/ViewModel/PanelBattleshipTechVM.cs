/*
 * View model for a popup that lists battleship configs as a grid of two-column rows of button view
 * models, with ships the user owns at one star or more placed first and the rest after a blank
 * row. The filter methods (All, Tank, Speeder, Legendary, Ranger) replace cfgShips, rebuild the
 * grid through LoadContent and raise forceReset so the view redraws. LoadContent also picks the
 * row to scroll to and binds the game account's researchInProgress to UpdateProgress.
 * UpdateProgress sets usrShipInProgress, which SpeedUp and CancelLevelUp act on. Dispose closes
 * the child buttons and popups and turns the fleet indicator off.
 */
using Model;
using Model.Item;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelBattleshipTechView))]
    public class PanelBattleshipTechVM : MainTopPopupVM
    {
        public class Parameters
        {
        }

        /// <summary>
        /// Each bindable property raises a change notification through SetProperty when its value
        /// is set.
        /// </summary>
        public string title { get { return _title; } set { this.SetProperty(ref _title, value, () => title); } }
        string _title = "title";

        public int itemCount { get { return _itemCount; } set { this.SetProperty(ref _itemCount, value, () => itemCount); } }
        private int _itemCount;

        public int itemRowCount { get { return _itemRowCount; } set { this.SetProperty(ref _itemRowCount, value, () => itemRowCount); } }
        private int _itemRowCount;

        /// <summary>
        /// Not assigned in this class; the filter methods raise its change notification directly so
        /// the view rebuilds its list.
        /// </summary>
        public bool forceReset { get { return _forceReset; } set { this.SetProperty(ref _forceReset, value, () => forceReset); } }
        private bool _forceReset;
        public bool itemChanged { get { return _itemChanged; } set { this.SetProperty(ref _itemChanged, value, () => itemChanged); } }
        private bool _itemChanged;

        /// <summary>
        /// Flat list of button view models in grid order, with null entries as empty cells. This
        /// view model closes its entries on every rebuild and in Dispose.
        /// </summary>
        List<BtnBattleshipVM> itemVMList = new List<BtnBattleshipVM>();
        /// <summary>
        /// Rows of exactly two slots cut from itemVMList; a null slot is an empty cell.
        /// </summary>
        public List<BtnBattleshipVM[]> itemVMRowList= new List<BtnBattleshipVM[]>(); 

        public string progressName { get { return _progressName; } set { this.SetProperty(ref _progressName, value, () => progressName); } }
        private string _progressName = string.Empty;

        public string progressTime
        {
            get { return _progressTime; }
            set { this.SetProperty(ref _progressTime, value, () => progressTime); }
        }
        string _progressTime = string.Empty;

        public float progress
        {
            get { return _progress; }
            set { this.SetProperty(ref _progress, value, () => progress); }
        }
        float _progress;

        public bool researchInProgress { get { return _researchInProgress; } set { this.SetProperty(ref _researchInProgress, value, () => researchInProgress); } }

        private bool _researchInProgress;

        public int scrollToRow { get { return _scrollToRow; } set { this.SetProperty(ref _scrollToRow, value, () => scrollToRow); } }
        private int _scrollToRow;

        List<CfgShip> cfgShips = new List<CfgShip>();

        UsrShip usrShipInProgress;

        BaseVM popupVm;

        /// <summary>
        /// UpdateContent does nothing with the parameters, so All() alone decides the first
        /// content: every battleship is loaded before the view binds.
        /// </summary>
        public PanelBattleshipTechVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
            All();

            // set indicator to active
            var panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVM != null)
                panelMainTopVM.FleetActive(true);
        }

        public void LoadContent()
        {
            // Buttons from the previous build are closed before the lists are cleared, so they are
            // not left open.
            foreach (var btn in itemVMList)
            {
                if (btn != null)
                    btn.Close();
            }
            itemVMList.Clear();
            itemVMRowList.Clear();
            // Counts configs, not padded slots or rows.
            itemCount = cfgShips.Count;

            var battleshipInLst = new List<BtnBattleshipVM>();
            var battleshipNotInLst = new List<BtnBattleshipVM>();
            foreach (var item in cfgShips)
            {

                var battleship = new BtnBattleshipVM.Parameters { cfgShip = item, usrShip = Service.ShipService.GetUsrShip(item.dataId) };
                VMBundle bundle = new VMBundle(); bundle.Write(battleship);
                var itemVM = new BtnBattleshipVM(bundle);
                // A ship counts as owned only if a user ship exists and has at least one star;
                // every other config goes to the second group.
                if (battleship.usrShip != null && battleship.usrShip.star >= 1)
                {
                    battleshipInLst.Add(itemVM);
                    itemVMList.Add(itemVM);
                }
                else
                {
                    battleshipNotInLst.Add(itemVM);
                }
            }
            // One row per pair in each group, plus one blank separator row. Example: 3 owned and 4
            // not owned give ceil(1.5) + ceil(2.0) + 1 = 2 + 2 + 1 = 5 rows.
            itemRowCount = Mathf.CeilToInt(battleshipInLst.Count / 2.0f) + Mathf.CeilToInt(battleshipNotInLst.Count / 2.0f) + 1;
            // Owned entries are padded with two nulls, plus one more when their count is odd. With
            // 3 owned, this adds 3 nulls, giving 6 slots: two full rows ending in a half-empty
            // row, then a fully blank row. That padding keeps the count at exactly 2 ×
            // itemRowCount.
            int fill = 2;
            if (battleshipInLst.Count % 2 > 0)
                ++fill;  
            for (int i= 0; i < fill; i++)
            {
                itemVMList.Add(null);
            }
            foreach (var item in battleshipNotInLst)
            {
                itemVMList.Add(item);
            }
            // An odd count of unowned ships gets one null so the last row is complete.
            fill = 0;
            if (battleshipNotInLst.Count % 2 > 0)
                fill++;
            for (int i = 0; i < fill; i++)
            {
                itemVMList.Add(null);
            }
            // First pass: it only finds the first row holding a ship marked toBeEquip, and it
            // builds no rows.
            bool foundScoll = false;
            int k = 0;
            scrollToRow = 0;
            for (int i = 0; i < itemRowCount; i ++)
            {
                var rowItem = new BtnBattleshipVM[2];
                for (int j = 0; j<2 && k < itemVMList.Count; k++, j++)
                {
                   
                    rowItem[j] = itemVMList[k];
                    if (rowItem[j] != null)
                    {
                        if (rowItem[j].toBeEquip && !foundScoll)
                        {
                            scrollToRow = i;
                            foundScoll = true;
                        }
                    }
                }
            }
            // Second pass builds itemVMRowList. It sets the scroll row only if the first pass
            // found nothing, using the first row with a ship that is justUnlocked or toBeUnlocked.
            // If neither pass matches, scrollToRow stays 0.
            k = 0;
            for (int i = 0; i < itemRowCount; i++)
            {
                var rowItem = new BtnBattleshipVM[2];
                for (int j = 0; j < 2 && k < itemVMList.Count; k++, j++)
                {
                    rowItem[j] = itemVMList[k];
                    if (rowItem[j] != null)
                    {
                        if (rowItem[j].justUnlocked && !foundScoll)
                        {
                            scrollToRow = i;
                            foundScoll = true;
                        }
                        if (rowItem[j].toBeUnlocked && !foundScoll)
                        {
                            scrollToRow = i;
                            foundScoll = true;
                        }
                    }
                }
                itemVMRowList.Add(rowItem);
            }
            var gameAccount = Service.GameAccountService.GetUsrGameAccount();
            // UpdateProgress runs again whenever the account's researchInProgress changes, and
            // once right after.
            this.Bind(gameAccount, c => c.researchInProgress, UpdateProgress);
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // When a ship is upgrading, the name, progress and remaining time follow that ship
            // through bindings. When none is, the flag goes false and any accelerate popup opened
            // by SpeedUp is closed.
            usrShipInProgress = Service.ShipService.GetUsrShipUpgradingInProgress();
            if (usrShipInProgress != null)
            {
                progressName = string.Format("{0} {1}", Language.Get("Upgrading"), usrShipInProgress.character.name);
                this.BindValue(usrShipInProgress, c => c.progress, () => progress);
                this.BindValue(usrShipInProgress, c => c.timeToFinishProgress, () => progressTime);
                researchInProgress = true;
            }
            else
            {
                researchInProgress = false;
                if (popupVm != null)
                    popupVm.Close();
            }
        }

        public void All()
        {
            // No class argument, so configs of every battleship class are returned.
            cfgShips = Service.ShipService.GetAllCfgBattleship();
            LoadContent();
            OnPropertyChanged(() => forceReset);
        }

        public void Tank()
        {
            cfgShips = Service.ShipService.GetAllCfgBattleship(CharacterClass.BsTank);
            LoadContent();
            OnPropertyChanged(() => forceReset);
        }

        public void Speeder()
        {
            cfgShips = Service.ShipService.GetAllCfgBattleship(CharacterClass.BsSpeeder);
            LoadContent();
            OnPropertyChanged(() => forceReset);
        }
        public void Legendary()
        {
            cfgShips = Service.ShipService.GetAllCfgBattleship(CharacterClass.BsLegend);
            LoadContent();
            OnPropertyChanged(() => forceReset);
        }

        public void Ranger()
        {
            cfgShips = Service.ShipService.GetAllCfgBattleship(CharacterClass.BsRanger);
            LoadContent();
            OnPropertyChanged(() => forceReset);
        }

        public void UpdateContent(Parameters parameters)
        {
        }

        /// <summary>
        /// Rebuilds the grid like the filters do, but signals itemChanged instead of forceReset.
        /// </summary>
        public void ItemChanged()
        {
            LoadContent();
            OnPropertyChanged(() => itemChanged);
        }

        /// <summary>
        /// Writes empty Parameters into the bundle and builds the view model through
        /// CreateViewModel.
        /// </summary>
        public static PanelBattleshipTechVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<PanelBattleshipTechVM>(bundle);
        }

        /// <summary>
        /// Undoes the constructor's indicator change. It then closes the buttons, the accelerate
        /// popup and any open ship detail popup before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            // set indicator to inactive
            var panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>(e => !e.closed);
            if (panelMainTopVM != null)
                panelMainTopVM.FleetActive(false);
            foreach (var btn in itemVMList)
            {
                if (btn != null)
                    btn.Close();
            }
            if (popupVm != null)
                popupVm.Close();
            var btPopup = VMManager.ResolveSingle<PanelBsDetailVM>(e => !e.closed);
            if (btPopup != null)
                btPopup.Close();
            
            base.Dispose();
        }

        public void SpeedUp()
        {
            // The accelerate panel calls this with the chosen consumable, stack and gem flag. It
            // finishes the level-up of the ship in progress and shows the service's status text as
            // an error if that fails. It relies on usrShipInProgress being set by UpdateProgress.
            PanelProgressVM.UpdateProgressDelegate update = delegate (string consumableId, int stack, bool byGem)
            {
                Service.ShipService.FinishLevelUp(usrShipInProgress.cfgThingId, consumableId, stack, byGem, status =>
                {
                    if (!status)
                    {
                        var vm = MessageVM.CreateMessage("Error", Service.ShipService.status, "OK", null, false, string.Empty, null, false, true);
                    }
                }, true);
            };

            // Read each time it is called, so the panel gets the current remaining minutes rather
            // than the value at creation.
            PanelProgressVM.MinuteToFinishCallback minute = delegate () { return usrShipInProgress.minutesToFinishProgress; };

            // Kept in popupVm so UpdateProgress can close it when the upgrade ends, and Dispose
            // can close it too.
            popupVm = PanelAccelerateVM.Create(Language.Get(Service.FarmService.GetProgressVerb(usrShipInProgress)) + " " + Language.Get(usrShipInProgress.cfgShip.name), update, minute, true, true, false, ThingType.SpeedUp
                , usrShipInProgress, (u => u.progress), (u => u.timeToFinishProgress), usrShipInProgress.minutesToFinishProgress);
        }

        public void CancelLevelUp()
        {
            // CancelConfirmed runs only if the user picks OK.
            MessageVM.CreateMessage("Notice", "Are you sure to cancel", "OK", CancelConfirmed, true, "Cancel", null, false, true);
        }

        public void CancelConfirmed()
        {
            // Cancels the upgrade of the ship found by the last UpdateProgress. CancelCallback
            // reports any failure.
            Service.ShipService.CancelLevelUp(usrShipInProgress.cfgThingId, new System.Action<bool>(CancelCallback));
        }

        void CancelCallback(bool status)
        {
            // On failure the service's status text is shown in an error message; success needs no
            // handling here.
            if (!status)
            {
                var vm = MessageVM.CreateMessage("Error", Service.ShipService.status, "OK", null, false, string.Empty, null, false, true);
            }
        }
    }
}

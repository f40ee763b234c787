/*
 * Drives a popup that demolishes a user building in one of three ways: for free, by spending a
 * finish-demolition consumable, or by paying gems for one. UpdateContent loads the building, the
 * account and the consumable config. It keeps the stack count, button label and gem price in step
 * with the account's consumableDict through UpdateStack. Each way first refuses to run while the
 * account has a building in progress, then calls Service.FarmService.Demolish with
 * DemolishCallback.
 */
using System.Collections.Generic;
using Model;
using View;
using Model.Farm;
using Model.Item;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(PanelDemolishBldgView))]
    public class PanelDemolishBldgVM : PopupVM
    {
        /// <summary>
        /// Button label: Use when the consumable stack is positive, otherwise Buy and Use.
        /// </summary>
        public string finishNow
        {
            get { return _finishNow; }
            set { SetProperty (ref _finishNow, value, () => finishNow); }
        }
        string _finishNow = string.Empty;

        /// <summary>
        /// Gem price text taken from level 0 of the consumable config; it is refreshed only while
        /// the stack is 0 and appears in the gem confirmation message.
        /// </summary>
        public string gemCount
        {
            get { return _gemCount; }
            set { SetProperty (ref _gemCount, value, () => gemCount); }
        }
        string _gemCount = string.Empty;

        public string count
        {
            get { return _count; }
            set { SetProperty (ref _count, value, () => count); }
        }
        string _count = string.Empty;

        public string finishDemolitionCount
        {
            get { return _finishDemolitionCount; }
            set { SetProperty (ref _finishDemolitionCount, value, () => finishDemolitionCount); }
        }
        string _finishDemolitionCount = "finishDemolitionCount";

        public string time
        {
            get { return _time; }
            set { SetProperty (ref _time, value, () => time); }
        }
        string _time = string.Empty;

        public UsrBuilding usrBuilding
        {
            get { return _usrBuilding; }
            set { SetProperty (ref _usrBuilding, value, () => usrBuilding); }
        }
        UsrBuilding _usrBuilding;

        public bool usrConsumableNotZero
        {
            get { return _usrConsumableNotZero; }
            set { SetProperty (ref _usrConsumableNotZero, value, () => usrConsumableNotZero); }
        }
        bool _usrConsumableNotZero;

        UsrThing usrConsumable;
        CfgThing cfgConsumable;

        /// <summary>
        /// Account captured in UpdateContent and read by UpdateStack; the action methods fetch the
        /// account again instead of using this field.
        /// </summary>
        UsrGameAccount acc;
        /// <summary>
        /// Kept so that Dispose can close a confirmation that is still open.
        /// </summary>
        PanelConfirmGemBldgVM confirmGemVm;

        public PanelDemolishBldgVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent (parameterBundle.Read<Parameters> ());
            }
        }

        //Use the finish demolition stuffs
        public void FinishDemolitionByGem ()
        {
            // Checked before anything is spent; while any build or upgrade is listed, the notice
            // is shown and nothing is demolished.
            var acc = Service.GameAccountService.GetUsrGameAccount ();
            if (acc.buildingInProgress.Count > 0)
            {
                AppVM.PlaySfx ("sfx generic cancel");
                MessageVM.CreateMessage ("Notice", "You have a building constructing/upgrading in progress", "OK", defaultCallBack:false, isMainTop:true);
                return;
            }

            // A stored 1 under Auto Gem Confirm skips the dialog and demolishes with the gem flag
            // set; the same key goes to the confirmation panel as playerPrefKey.
            if (UnityEngine.PlayerPrefs.GetInt ("Auto Gem Confirm", 0) == 1)
            {
                Service.FarmService.Demolish (usrBuilding.thingType, usrBuilding.positionId, usrBuilding.cfgThingId, true, cfgConsumable.repoId, DemolishCallback);
            }
            else
            {
                var confirmParam = new PanelConfirmGemBldgVM.Parameters
                {
                    message = string.Format (Language.Get ("Do you want to use {0} Gems to buy this?"), gemCount), 
                    playerPrefKey = "Auto Gem Confirm", 
                    kAction = DemolishByGemConfirmed
                };
                var bundle = new VMBundle ();
                bundle.Write (confirmParam);
                // Demolition happens only if the confirmation later runs DemolishByGemConfirmed.
                confirmGemVm = CreateViewModel<PanelConfirmGemBldgVM> (bundle);
            }
        }

        public void FinishDemolitionByConsumable ()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount ();
            if (acc.buildingInProgress.Count > 0)
            {
                AppVM.PlaySfx ("sfx generic cancel");
                MessageVM.CreateMessage ("Notice", "You have a building constructing/upgrading in progress", "OK", defaultCallBack:false, isMainTop:true);
                return;
            }

            // Falls back to the config repoId when usrConsumable is null.
            string consumableId = usrConsumable != null ? usrConsumable.cfgThingId : cfgConsumable.repoId;
            Service.FarmService.Demolish (usrBuilding.thingType, usrBuilding.positionId, usrBuilding.cfgThingId, false, consumableId, DemolishCallback);
        }

        /// <summary>
        /// Repeats the in-progress check because the account may have changed while the dialog was
        /// open.
        /// </summary>
        void DemolishByGemConfirmed ()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount ();
            if (acc.buildingInProgress.Count > 0)
            {
                AppVM.PlaySfx ("sfx generic cancel");
                MessageVM.CreateMessage ("Notice", "You have a building constructing/upgrading in progress", "OK", defaultCallBack:false, isMainTop:true);
                return;
            }

            Service.FarmService.Demolish (usrBuilding.thingType, usrBuilding.positionId, usrBuilding.cfgThingId, true, cfgConsumable.repoId, DemolishCallback);
        }

        /// <summary>
        /// Free demolition passes the gem flag as false and an empty consumable ID.
        /// </summary>
        public void Free ()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount ();
            if (acc.buildingInProgress.Count > 0)
            {
                AppVM.PlaySfx ("sfx generic cancel");
                MessageVM.CreateMessage ("Notice", "You have a building constructing/upgrading in progress", "OK", defaultCallBack:false, isMainTop:true);
                return;
            }

            Service.FarmService.Demolish (usrBuilding.thingType, usrBuilding.positionId, usrBuilding.cfgThingId, false, string.Empty, DemolishCallback);
        }

        void DemolishCallback (bool status)
        {
            // On failure the popup stays open and the service's status text is shown as the error.
            if (status == false)
            {
                MessageVM.CreateMessage ("Error", Service.FarmService.status, "OK", defaultCallBack:false, isMainTop:true);
                return;
            }

            // On success this popup closes, and then the open building info panel closes if there
            // is one.
            Close ();
            var panelInfoBldg = VMManager.ResolveSingle<PanelInfoBldgVM> ((e) => !e.closed);
            if (panelInfoBldg != null)
                panelInfoBldg.Close ();
        }

        public void UpdateContent (Parameters parameters)
        {
            this.usrBuilding = parameters.usrBuilding;
            acc = Service.GameAccountService.GetUsrGameAccount ();
            cfgConsumable = Service.ItemService.GetCfgFinishDemolition ();

            // UpdateStack is bound to the account's consumableDict and also called once here, so
            // the fields are filled before any change arrives.
            Bind (acc, g => g.consumableDict, UpdateStack);
            UpdateStack ();
            // Fixed argument 5 to Helpers.FormatTime; it does not depend on the building.
            this.time = Helpers.FormatTime (5);
        }

        void UpdateStack ()
        {
            // A missing entry counts as 0. Example: a stack of 3 gives "you have: 3",
            // usrConsumableNotZero true and the Use label.
            int stack = acc.consumableDict.GetValueOrDefault (cfgConsumable.repoId, 0);
            finishDemolitionCount = string.Format (Language.Get ("you have: {0:N0}"), stack);
            usrConsumableNotZero = stack > 0;

            if (stack > 0)
            {
                finishNow = "Use";
            }
            else
            {
                finishNow = "Buy and Use";
                gemCount = string.Format ("{0}", cfgConsumable.Level (0).gemCount);
                finishDemolitionCount = string.Format (Language.Get ("you have: {0:N0}"), 0);
            }
        }


        /// <summary>
        /// Closes the gem confirmation as well, so it does not outlive this popup.
        /// </summary>
        public override void Dispose ()
        {
            if (confirmGemVm != null)
                confirmGemVm.Close ();
            base.Dispose ();
        }

        public class Parameters
        {
            public UsrBuilding usrBuilding;
        }
    }
}

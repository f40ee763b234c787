/*
 * Adds a "don't show today" toggle, kept in PlayerPrefs, to the IAP panel for the time-limited
 * offer, and tells the open main top panel when this panel is disposed.
 */
using System;
using Model;
using Model.Game;
using View;
using Service;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(PanelIapTimeLimitedView))]
    public class PanelIapTimeLimitedVM : PanelIapVM
    {
        private bool _dontShowToday;

        public bool dontShowToday
        {
            get
            {
                return this._dontShowToday;
            }
            set
            {
                this.SetProperty(ref this._dontShowToday, value, () => this.dontShowToday);
            }
        }

        public PanelIapTimeLimitedVM(VMBundle parameterBundle = null) : base(parameterBundle)
        {
            dontShowToday = PlayerPrefs.GetInt("dontShowToday", 0) == 1;         
        }

        public void ToggleDontShowToday()
        {
            dontShowToday = !dontShowToday;
            // The flag is stored as 0 or 1 and read back by the constructor. Turning it on also
            // records the day of the month under ShowTimeLimitedOfferAt.
            PlayerPrefs.SetInt("dontShowToday", dontShowToday ? 1 : 0);
            if (dontShowToday)
            {
                // try to make panel show up again next day
                PlayerPrefs.SetString("ShowTimeLimitedOfferAt", DateTime.Now.Day.ToString());
            }
        }

        public override void Dispose()
        {
            // Only a PanelMainTopVM that is not closed is notified, and this happens before the
            // base cleanup runs.
            PanelMainTopVM vm = VMManager.ResolveSingle<PanelMainTopVM>(e => e.closed == false);
            if (vm != null)
            {
                vm.TimeLimitedOfferClose(this);
            }
            base.Dispose();
        }
    }
}

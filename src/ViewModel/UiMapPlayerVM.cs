/*
 * Handles the player's own marker on the galaxy map: its name, remaining-time text, and a popup
 * button bar that opens when the marker is focused. The last constructed instance is kept in a
 * static field so UiPlanetVM can close this bar through CloseActiveButtonBar. In turn, this class
 * closes any planet bar before showing its own, so opening either kind of bar closes the other.
 */
using Model;
using Model.Atlas;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(UiMapPlayerView))]
    public class UiMapPlayerVM : BaseVM
    {
        /// <summary>
        /// Set in every constructor, so it points at the most recently created instance, which may
        /// no longer be open.
        /// </summary>
        private static UiMapPlayerVM instance = null;

        #region observable properties
        public string name
        {
            get
            {
                return _name;
            }
            private set
            {
                SetProperty(ref _name, value, () => name);
            }
        }
        private string _name;

        public string timeRemain
        {
            get
            {
                return _timeRemain;
            }
            private set
            {
                SetProperty(ref _timeRemain, value, () => timeRemain);
            }
        }
        private string _timeRemain = string.Empty;

        public MapPlayerVM mapPlayerVm
        {
            get
            {
                return _mapPlayerVm;
            }
            private set
            {
                SetProperty(ref _mapPlayerVm, value, () => mapPlayerVm);
            }
        }
        private MapPlayerVM _mapPlayerVm;

        public bool focus
        {
            get
            {
                return _focus;
            }
            set
            {
                SetProperty(ref _focus, value, () => focus);
            }
        }
        private bool _focus;
        #endregion

        #region Private Properties
        private PanelButtonBarVM panelButtonBarVm;
        #endregion

        #region Constructors
        public UiMapPlayerVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
            instance = this;
        }
        #endregion

        public void ToggleButtons()
        {
            // Flips focus. Turning it on closes any planet's bar first; turning it off hides this
            // bar.
            focus = !focus;
            if (focus) {
                UiPlanetVM.CloseActiveButtonBar();
                ShowButtons();
            }
            else
                HideButtons();
        }

        public void ShowButtons(bool status)
        {
            // Same as ToggleButtons, but with the target state given; false hides the bar whether
            // or not it was shown.
            focus = status;
            if (focus) {
                UiPlanetVM.CloseActiveButtonBar();
                ShowButtons();
            }
            else
                HideButtons();
        }

        /// <summary>
        /// The bar is built only once while it is cached and open. HideButtons clears the
        /// reference, so the next show builds a fresh bar.
        /// </summary>
        void ShowButtons()
        {
            if (panelButtonBarVm == null || panelButtonBarVm.closed) {
                panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(name,
                    "Info", string.Empty, "v8_map_btn_icon_info",
                    new EventDelegate.Callback(Info), false, false, 0, "07_sfx/sfx generic click");
                PopupContainerVM.SetPopup(panelButtonBarVm);
            }
        }

        void Explore()
        {
            // Hands off to the MetaGameVM instance, then toggles, which hides the bar if it was
            // open.
            BaseVM.Instance<MetaGameVM>(true).Explore();
            ToggleButtons();
        }

        void PVP()
        {
        }

        void Info()
        {

        }

        void HideButtons()
        {
            // Closes whatever popup PopupContainerVM currently holds, not only this view model's
            // bar.
            PopupContainerVM.ClosePopup();
            focus = false;
            panelButtonBarVm = null;
        }

        public void UpdateContent(Parameters parameters)
        {
            mapPlayerVm = parameters.mapPlayerVm;
            // Parameters.mapPlayerVm must be non-null. The displayed name is copied once and not
            // tracked afterwards.
            name = mapPlayerVm.name;
        }

        public void UpdateTimeRemain(string kTimeRemain)
        {
            timeRemain = kTimeRemain;
        }

        public static void CloseActiveButtonBar()
        {
            if (instance != null) instance.HideButtons();
        }

        public override void Dispose()
        {
            // Closes its own bar if it is still open. The static instance field is left pointing
            // at this object.
            if (panelButtonBarVm != null && !panelButtonBarVm.closed)
                panelButtonBarVm.Close();
            base.Dispose();
        }

        #region Nested
        public class Parameters
        {
            public MapPlayerVM mapPlayerVm;
        }
        #endregion
    }
}

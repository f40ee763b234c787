/*
 * Popup that toggles a high-quality display setting, stores it in PlayerPrefs under displayHQ and
 * broadcasts it through a static handler.
 */
using System;
using View;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(PanelDisplayView))]
    public class PanelDisplayVM : PopupVM
    {
        public bool highQualityEnabled
        {
            get { return _highQualityEnabled; }
            set { SetProperty (ref _highQualityEnabled, value, () => highQualityEnabled); }
        }
        bool _highQualityEnabled;

        /// <summary>
        /// Static, so every instance shares one subscriber set; it receives the new value after
        /// each toggle.
        /// </summary>
        public static Action<bool> displayHQHandler;

        public PanelDisplayVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent (parameterBundle.Read<Parameters> ());
            }

            // A missing key reads as 1, so high quality starts out enabled.
            highQualityEnabled = PlayerPrefs.GetInt ("displayHQ", 1) == 1;
        }

        public void Display ()
        {
            // The flag is flipped before saving, so the stored value and the handler both see the
            // new state.
            highQualityEnabled = !highQualityEnabled;

            PlayerPrefs.SetInt ("displayHQ", highQualityEnabled ? 1 : 0);
            if (displayHQHandler != null)
            {
                displayHQHandler (highQualityEnabled);
            }
        }

        public static PanelDisplayVM Create ()
        {
            var bundle = new VMBundle ();
            var parameters = new Parameters ();
            bundle.Write (parameters);
            return CreateViewModel<PanelDisplayVM> (bundle);
        }

        public void UpdateContent (Parameters parameters)
        {
        }

        public class Parameters
        {
        }
    }
}

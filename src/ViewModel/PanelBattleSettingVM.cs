/*
 * Backs a battle settings panel with the audio panel's features plus one persisted inverted
 * drag-to-scroll toggle. The constructor loads the toggle from PlayerPrefs, where a missing key
 * reads as 0 and so as off. InvertedDragToScroll flips it, saves 1 or 0 under the same key, and
 * then notifies the static handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZeroFormatter;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelBattleSettingView))]
    public class PanelBattleSettingVM : PanelAudioVM
    {
        /// <summary>
        /// Shared by all instances; it receives the new value after each toggle and may be null.
        /// </summary>
        public static Action<bool> invertedDragToScrollHandler;
        private bool _invertedDragToScroll;

        public PanelBattleSettingVM(VMBundle parameterBundle = null) : base(null) 
        {  
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<PanelAudioVM.Parameters>());
            }
            this.invertedDragToScroll = PlayerPrefs.GetInt("inverted drag to scroll", 0) == 1;
        }

        public bool invertedDragToScroll
        {
            get { return _invertedDragToScroll; }
            set { this.SetProperty(ref _invertedDragToScroll, value, () => this.invertedDragToScroll); }
        }

        public void InvertedDragToScroll()
        {
            invertedDragToScroll = !invertedDragToScroll;
            PlayerPrefs.SetInt("inverted drag to scroll", invertedDragToScroll ? 1 : 0);
            if (invertedDragToScrollHandler != null)
                invertedDragToScrollHandler(invertedDragToScroll);
        }

        public static PanelBattleSettingVM Create()
        {
            var vmBundle = new VMBundle();
            var parameters = new PanelAudioVM.Parameters();
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<PanelBattleSettingVM>(vmBundle);
        }

        /// <summary>
        /// Leaves state unchanged, so parameters read in the constructor have no effect.
        /// </summary>
        public void UpdateContent(PanelAudioVM.Parameters parameters)
        {
			/* Nothing */
        }
    }
}

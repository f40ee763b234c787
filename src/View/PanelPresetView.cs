/*
 * Slides a panel of preset chat sentences up and down as the view model's isEnable flag changes,
 * first binding each sentence slot to its view model.
 */
using UnityEngine;
using ViewModel;
using System.Collections.Generic;

namespace View
{
    [View("05_Prefabs/UI/Chat/panel preset")]
    public class PanelPresetView : UIView
    {
        [SerializeField]
        private List<PresetSentenceView> presetSentenceView;
        
        /// <summary>
        /// Local positions of the panel: hidden at y -50, shown at y 165.
        /// </summary>
        private Vector3 hidePos = new Vector3(0.0f, -50.0f, 0.0f);
        private Vector3 showPos = new Vector3(0.0f, 165.0f, 0.0f);

        public PanelPresetVM viewModel { get { return (PanelPresetVM)base.viewModel; } set { base.viewModel = value; } }

        public PanelPresetView()
        {
            // for serialize
        }

        protected override void Start()
        {
            // The chat's panel, kept across scene loads as the chat keeps itself (ChatView).
            uiDontDestroyOnLoad = true;
            base.Start();

            this.Bind<PanelPresetVM, bool>(viewModel, vm => vm.isEnable, Toggle);
            // Placed at the hidden position after the binding is set.
            transform.localPosition = hidePos;
        }
        private void Update()
        {
        }

        private void Toggle()
        {
            if (viewModel.isEnable)
            {
                // Sentence views are matched to view models by index, so the list needs at least
                // as many views as presetSentenceVMList has entries.
                for (int i = 0; i < viewModel.presetSentenceVMList.Count; i++)
                    presetSentenceView[i].ChangeVM(viewModel.presetSentenceVMList[i]);

                // Both directions tween over 0.2 seconds.
                TweenPosition.Begin(gameObject, 0.2f, showPos, false);
            }
            else
            {
                TweenPosition.Begin(gameObject, 0.2f, hidePos, false);
            }
        }
        void UpdatePresetPage(GameObject go, int wrapIndex, int realIndex)
        {
        }
    }
}

/*
 * Shows a closable panel whose notification choices fill a recycling wrap grid. Start binds the
 * close button and sets the grid's index range from the view model's choice array. The grid then
 * calls back for each visible slot, and a pooled choice view is refilled with the choice at that
 * real index.
 */
namespace View {
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel notification")]
    public class PanelNotificationView : UIView {
        [SerializeField] private UIButton btnClose;

        [SerializeField] private UIWrapContentMF grid;
        [SerializeField] private List<NotifyChoiceView> notifyChoiceViewList;

        // ================================================================================
        public new PanelNotificationVM viewModel {
            get { return (PanelNotificationVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            // [Bind UnityUI]
            grid.onInitializeItem = UpdateNotifyChoice;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.notifyChoices.Length - 1;
        }

        private void UpdateNotifyChoice(GameObject go, int wrapIndex, int realIndex) {
            // Slots outside 0..Length-1 are left alone; an empty array makes maxIndex -1, so no
            // slot is filled.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex) {
                notifyChoiceViewList[wrapIndex].viewModel.UpdateContent(viewModel.notifyChoices[realIndex]);
            }
        }
    }
}

/*
 * Shows the panel for turning items into troops. It has amount and resource labels, a slider for
 * the amount, buttons to add each resource, a detail section, a scrolling list of create-troop
 * buttons and a tip. Start binds labels, icons and buttons to the view model. Changes to max and
 * displayDetail reset the slider, and showTip opens the tip. The tip is switched on at once but
 * filled and hidden only after a physics step, in SetupTip. The grid pulls each visible button
 * through UpdateCreateTroopButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Farm/panel transform troop")]
    public class PanelTransformTroopView : UIView
    {
        [SerializeField]
        private UILabel lblTroopAmount;
        [SerializeField]
        private UILabel lblThingAmount;
        [SerializeField]
        private UILabel lblMoney;
        [SerializeField]
        private UILabel lblRes1;
        [SerializeField]
        private UILabel lblRes2;
        [SerializeField]
        private UILabel lblRes3;
        [SerializeField]
        private UIButton btnInfo;
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIButton cancelButton;
        [SerializeField]
        private UIButton btnBuild;
        [SerializeField]
        private UISliderCombo slider;
        [SerializeField]
        private UIButton btnAddMoney;
        [SerializeField]
        private UIButton btnAddRes1;
        [SerializeField]
        private UIButton btnAddRes2;
        [SerializeField]
        private UIButton btnAddRes3;
        [SerializeField]
        private UISprite sptTroopIcon;
        [SerializeField]
        private UISprite sptThingIcon;

        [SerializeField]
        private UIWrapContentMF grid;
        [SerializeField]
        private List<CreateTroopButtonView> createTroopButtonViewList;

        [SerializeField]
        private GameObject panelDetail;

        [SerializeField]
        private TipView tipView;

        public ViewModel.PanelTransformTroopVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelTransformTroopVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            // The tip object is activated here, and SetupTip fills and hides it after the wait.
            this.tipView.gameObject.SetActive(true);

            //Bind binds text in the View to the model.
            Bind(lblTroopAmount, viewModel, vm => vm.troopAmount, true);
            Bind(lblThingAmount, viewModel, vm => vm.thingAmount, true);
            Bind(lblMoney, viewModel, vm => vm.money, true);
            Bind(lblRes1, viewModel, vm => vm.res1, true);
            Bind(lblRes2, viewModel, vm => vm.res2, true);
            Bind(lblRes3, viewModel, vm => vm.res3, true);
            Bind(sptTroopIcon, viewModel, vm => vm.troopIcon);
            Bind(sptThingIcon, viewModel, vm => vm.thingIcon);

            Bind(this.btnInfo, viewModel.Info, "07_sfx/sfx generic click");
            Bind(this.btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(cancelButton, viewModel.Cancel, "07_sfx/sfx generic click");
            Bind(btnBuild, viewModel.Build, "07_sfx/sfx generic click");

            // Each change of showTip calls Show on the tip's view model.
            Bind(viewModel, vm => vm.showTip, () => { this.tipView.viewModel.Show(); });
            BindEnable(btnBuild, viewModel, vm => vm.buildEnabled);
            Bind(slider, viewModel, vm => vm.val);
            Bind(viewModel, vm => vm.max, UpdateSlider);
            // Bind only reacts to later changes, so the slider range is set here first.
            UpdateSlider();

            Bind(btnAddMoney, viewModel.AddMoney, "07_sfx/sfx generic click");
            Bind(btnAddRes1, viewModel.AddRes1, "07_sfx/sfx generic click");
            Bind(btnAddRes2, viewModel.AddRes2, "07_sfx/sfx generic click");
            Bind(btnAddRes3, viewModel.AddRes3, "07_sfx/sfx generic click");
            Bind(btnAddMoney.gameObject, viewModel, vm => vm.displayMoneyBtn);
            Bind(btnAddRes1.gameObject, viewModel, vm => vm.displayRes1Btn);
            Bind(btnAddRes2.gameObject, viewModel, vm => vm.displayRes2Btn);
            Bind(btnAddRes3.gameObject, viewModel, vm => vm.displayRes3Btn);
            Bind(viewModel, vm => vm.displayDetail, UpdateDetailPanel);
            // Shows or hides the detail section for the starting displayDetail value.
            UpdateDetailPanel();

            this.grid.onInitializeItem = this.UpdateCreateTroopButton;
            this.grid.minIndex = 0;
            // With 3 buttons the range is 0..2. With none it is -1, and no position passes the
            // check in UpdateCreateTroopButton.
            this.grid.maxIndex = this.viewModel.createTroopButtons.Count - 1;
            StartCoroutine(this.SetupTip());
        }

        private IEnumerator SetupTip()
        {
            yield return new WaitForFixedUpdate();
            // If the tip's view model is still null after the wait, the tip gets no content and is
            // not hidden here.
            if(this.tipView.viewModel != null)
            {
                this.tipView.viewModel.UpdateContent(this.viewModel.tipParam);
                this.tipView.viewModel.Hide();
            }
        }

        private void UpdateCreateTroopButton(GameObject go, int wrapIndex, int realIndex)
        {
            // Positions outside minIndex..maxIndex are skipped and keep their old content.
            if (realIndex >= this.grid.minIndex && realIndex <= this.grid.maxIndex)
            {
                createTroopButtonViewList[wrapIndex].viewModel.UpdateContent(this.viewModel.createTroopButtons[realIndex]);
            }
        }

        private void UpdateSlider()
        {
            // Resets the range to 0..max at the current val. For example, max 20 and val 5 puts
            // the handle at 5 of 20.
            slider.Setup(0, viewModel.max, viewModel.val);
        }

        private void UpdateDetailPanel()
        {
            this.panelDetail.SetActive(viewModel.displayDetail);
            // Toggling the detail section also resets the slider to 0..max at val.
            slider.Setup(0, viewModel.max, viewModel.val);
        }
}

}

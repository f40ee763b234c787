/*
 * Shows the player panel: level, VIP, name and face are bound to the view model, along with an
 * experience bar, buttons for the profile icon, name editing and closing, and a wrap grid of text
 * entries. Start binds everything, then calls the text-list and bar updates once so the first
 * frame shows current values, and fades the panel in. Later changes to textEntrys or exp rerun the
 * same update methods.
 */
namespace View {
    using System.Collections.Generic;
    using UnityEngine;
    using ViewModel;

    [ViewAttribute("05_Prefabs/UI/Farm/panel player")]
    public class PanelPlayerView : UIView {
        [SerializeField] private UILabel lblLv;
        [SerializeField] private UILabel lblVip;
        [SerializeField] private UILabel lblName;
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIButton btnProfile;
        [SerializeField] private UIButton btnEditName;
        [SerializeField] private UISprite sptExp;
        [SerializeField] private UISprite spriteFace;

        [SerializeField] private UIWrapContentMF grid;
        [SerializeField] private List<TextEntryView> textEntryViewList;

        // ================================================================================
        public new PanelPlayerVM viewModel {
            get { return (PanelPlayerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        // ================================================================================
        protected override void Start(){
		    base.Start();

            // [Binding]
            Bind(lblLv, viewModel, vm => vm.lv);
            Bind(lblVip, viewModel, vm => vm.vip);
            Bind(lblName, viewModel, vm => vm.name);
            Bind(viewModel, vm => vm.exp, UpdateExp);
            Bind(spriteFace, viewModel, vm => vm.face);

            Bind(btnProfile, viewModel.EditIcon, "07_sfx/sfx generic click");
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(btnEditName, viewModel.EditName, "07_sfx/sfx generic click");
            
            Bind(viewModel, vm => vm.textEntrys, UpdateTextArray);
            UpdateTextArray();
            UpdateExp();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        // ================================================================================
        private void UpdateTextArray() {
            grid.onInitializeItem = UpdateTextEntry;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.textEntrys.Length - 1;
            grid.ForceResetContent();
        }
        private void UpdateExp() {
            // exp goes straight into the bar's fill fraction, so 0.25 fills a quarter of the
            // sprite.
            sptExp.fillAmount = viewModel.exp;
        }
        private void UpdateTextEntry(GameObject go, int wrapIndex, int realIndex) {
            // wrapIndex picks the pooled entry view and realIndex the data item; indices outside
            // the grid range are skipped.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex) {
                textEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.textEntrys[realIndex]);
            }
        }
    }
}

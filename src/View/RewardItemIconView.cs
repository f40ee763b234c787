/*
 * Reward icon with a star, an icon sprite, a text label and a detail popup that opens through one
 * button and closes through another, both calling view model actions. ChangeVM swaps the view to a
 * new model by clearing old bindings, hiding the view for null, and binding all fields to the new
 * model, with objDetail's visibility following showDetail.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Map/reward item icon")]
    public class RewardItemIconView : UIView
    {
        public ViewModel.RewardItemIconVM viewModel
        {
            get { return (ViewModel.RewardItemIconVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UIButton btnIcon;
        [SerializeField] UISprite sptStar;
        [SerializeField] UISprite sptIcon;
        [SerializeField] UILabel lblText;
        [SerializeField] UILabel lblDetail;
        [SerializeField] GameObject objDetail;
        [SerializeField] UIButton btnHideDetail;

        protected override void Start()
        {
            base.Start();

            // Unlike the rank row, a view with no model at Start is left as it is rather than
            // hidden; a null passed to ChangeVM later does hide it.
            if (viewModel != null)
            {
                ChangeVM(viewModel);
            }
        }

        public void ChangeVM(ViewModel.RewardItemIconVM myVM)
        {
            // Old bindings are cleared before the view is pointed at the new model, so updates
            // from the previous model stop reaching these widgets.
            ClearAllBindings();

            if (myVM == null)
            {
                gameObject.SetActive(false);
                return;
            }
            else
            {
                gameObject.SetActive(true);
            }

            viewModel = myVM;

            Bind(sptStar, viewModel, vm => vm.star);
            Bind(sptIcon, viewModel, vm => vm.icon);

            Bind(btnIcon, viewModel.ShowDetail, "07_sfx/sfx generic click");
            Bind(btnHideDetail, viewModel.HideDetail, "07_sfx/sfx generic click");

            Bind(lblText, viewModel, vm => vm.text, true);
            Bind(lblDetail, viewModel, vm => vm.detail, true);
            Bind(objDetail, viewModel, vm => vm.showDetail);

            VMChanged();
        }
    }
}

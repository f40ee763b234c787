/*
 * Shows a panel for using consumables: a title, an amount badge, a close button and a grid of
 * accelerate rows. Start reparents each row view built by the view model into the grid, names it
 * by its position, repositions the grid and fades the panel in. The badge is refreshed whenever
 * amount changes.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Use consumable items panel
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/panel use consumable")]
    public class PanelUseConsumableView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UILabel lblAmount;
        [SerializeField]
        private GameObject bgAmount;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private UIGrid grid;

        public ViewModel.PanelUseConsumableVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelUseConsumableVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            //Bind binds text in the View to the model.
            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(viewModel, vm => vm.amount, UpdateAmount);

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            this.UpdateAmount();

            // The grid is off while rows are added and is switched back on after repositionNow is
            // set.
            this.grid.gameObject.SetActive(false);
            int i = 0;
            foreach(AccelerateRowVM rowVM in viewModel.accelerateRows)
            {
                // Zero padding keeps name order equal to list order. "0000002" sorts before
                // "0000010", but "2" would sort after "10".
                rowVM.view.name = string.Format("{0:0000000}", i);
                Helpers.SetParent(rowVM.view.transform, this.grid.transform, true, true, true, false);
                ++i;
            }
            this.grid.repositionNow = true;
            this.grid.gameObject.SetActive(true);
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        private void UpdateAmount()
        {
            this.lblAmount.text = viewModel.amount;
            // Only an exact empty string hides the badge, so a null amount leaves it shown.
            this.bgAmount.SetActive(viewModel.amount != string.Empty);
        }
    }
}

/*
 * Shows a tech detail panel. Start binds the title and close button, moves the table view built by
 * the view model under tableRoot, lays it out and fades the panel in. On the first Update, which
 * runs after Start, the table's BoxCollider is resized to the bounds of the widgets it now holds.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Farm/panel tech detail")]
    public class PanelTechDetailView : UIView
    {
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private UITable tableRoot;

        private bool colliderResized;

        public ViewModel.PanelTechDetailVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelTechDetailVM;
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

            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            // The table view belongs to the view model. It is reparented here, and Reposition then
            // lays it out under tableRoot.
            Helpers.SetParent(viewModel.tableVm.view.transform, tableRoot.transform, true, true, true, false);
            tableRoot.Reposition();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        private void Update()
        {
            if(!this.colliderResized)
            {
                // The flag is set before the null check, so a missing tableRoot is not retried on
                // later frames.
                this.colliderResized = true;
                if(this.tableRoot != null)
                {
                    Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tableRoot.transform);
                    // The table object must carry a BoxCollider, or the next line throws.
                    BoxCollider boxCollider = tableRoot.gameObject.GetComponent<BoxCollider>();
                    boxCollider.size = bounds.size;
                    boxCollider.center = bounds.center;
                }
            }
        }
    }

}

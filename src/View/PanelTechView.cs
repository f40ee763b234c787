/*
 * Shows the research menu: five tech buttons, a close button, a highlight object for each tech and
 * a progress marker for each research tree. Start binds the buttons and highlights and shows the
 * progress state once. After that the markers refresh whenever researchInProgress changes.
 */
using UnityEngine;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Farm/panel tech")]
    public class PanelTechView : UIView
    {
        [SerializeField]
        private UIButton btnTech1;
        [SerializeField]
        private UIButton btnTech2;
        [SerializeField]
        private UIButton btnTech3;
        [SerializeField]
        private UIButton btnTech4;
        [SerializeField]
        private UIButton btnTech5;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private GameObject[] objProgress;
        [SerializeField]
        private GameObject[] objHighlight;

        public ViewModel.PanelTechVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelTechVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnTech1, viewModel.Tech1, "07_sfx/sfx generic click");
            Bind(btnTech2, viewModel.Tech2, "07_sfx/sfx generic click");
            Bind(btnTech3, viewModel.Tech3, "07_sfx/sfx generic click");
            Bind(btnTech4, viewModel.Tech4, "07_sfx/sfx generic click");
            Bind(btnTech5, viewModel.Tech5, "07_sfx/sfx generic click");
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(viewModel, vm => vm.researchInProgress, this.UpdateProgress);
            Bind(objHighlight[0], viewModel, vm => vm.highlight1);
            Bind(objHighlight[1], viewModel, vm => vm.highlight2);
            Bind(objHighlight[2], viewModel, vm => vm.highlight3);
            Bind(objHighlight[3], viewModel, vm => vm.highlight4);
            Bind(objHighlight[4], viewModel, vm => vm.highlight5);

            // Bind only reacts to later changes, so the starting state is shown here.
            UpdateProgress();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
        }

        /// <summary>
        /// At most one marker is lit: the one matching treeInProgress, and only while
        /// researchInProgress is non-null. With no research in progress, all five are off.
        /// </summary>
        private void UpdateProgress()
        {
            // treeInProgress is read only when this runs, which happens when researchInProgress
            // changes.
            this.objProgress[0].SetActive(viewModel.researchInProgress != null && viewModel.treeInProgress == Model.BuffTreeType.Construction);
            this.objProgress[1].SetActive(viewModel.researchInProgress != null && viewModel.treeInProgress == Model.BuffTreeType.Troop);
            this.objProgress[2].SetActive(viewModel.researchInProgress != null && viewModel.treeInProgress == Model.BuffTreeType.Bs);
            this.objProgress[3].SetActive(viewModel.researchInProgress != null && viewModel.treeInProgress == Model.BuffTreeType.Land);
            this.objProgress[4].SetActive(viewModel.researchInProgress != null && viewModel.treeInProgress == Model.BuffTreeType.Advanced);
        }
    }
}

/*
 * Shows an equipment detail panel whose title sprite is bound to the view model's title and whose
 * three sub-panels come from box1VM, box2VM and box3VM. Start takes each sub-view's transform,
 * reparents it under the matching path transform and activates that path, then fades the panel in.
 */
using UnityEngine;
using UnityEngine.UI;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equipment Info")]
    public class PanelEquipmentInfoView : UIView
    {
        [SerializeField]
        private UIButton btnLock;
        [SerializeField]
        private UIButton btnBack;
        [SerializeField]
        private UIButton btnUpgrade;
        [SerializeField]
        private UIButton btnConfirm;
        [SerializeField]
        private UISprite sptTitle;
        [SerializeField]
        private Transform box1Path;
        [SerializeField]
        private Transform box2Path;
        [SerializeField]
        private Transform box3Path;
        private Transform box1;
        private Transform box2;
        private Transform box3;

        public new PanelEquipmentInfoVM viewModel
        {
            get { return (PanelEquipmentInfoVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        protected override void Start()
        {
            base.Start();
            this.Bind<PanelEquipmentInfoVM, string>(sptTitle, viewModel, vm => vm.title);

            // All three box view models and their views must exist before Start; a null one makes
            // the .view access throw NullReferenceException before any box is reparented.
            box1 = viewModel.box1VM.view.transform;
            box2 = viewModel.box2VM.view.transform;
            box3 = viewModel.box3VM.view.transform;
            Helpers.SetParent(box1, box1Path, true, true, true, false);
            Helpers.SetParent(box2, box2Path, true, true, true, false);
            Helpers.SetParent(box3, box3Path, true, true, true, false);
            box1Path.gameObject.SetActive(true);
            box2Path.gameObject.SetActive(true);
            box3Path.gameObject.SetActive(true);

            LockedChanged();
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void Update()
        {
        }

        private void LockedChanged()
        {
        }
    }
}

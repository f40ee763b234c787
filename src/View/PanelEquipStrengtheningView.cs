/*
 * Declares the Inspector-assigned widgets and mount points for the equipment strengthening panel
 * prefab, including a wrap content with its scroll view, and exposes the base view model as
 * PanelEquipStrengtheningVM; the class itself declares no binding logic.
 */
using UnityEngine;
using ViewModel;


namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equip Strengthening")]
    public class PanelEquipStrengtheningView : UIView
    {
        [SerializeField]
        private UIButton btnSelect;
        [SerializeField]
        private UILabel lblSelect;
        [SerializeField]
        private UIWrapContentMF wrapContent;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private Transform infoBottomPath;
        [SerializeField]
        private Transform infoTopPath;
        [SerializeField]
        private Transform materialBoxPath;
        [SerializeField]
        private Transform materialSelectionPath;
        [SerializeField]
        private Transform itemSelectionPath;
        [SerializeField]
        private Transform box1Path;
        [SerializeField]
        private Transform box2Path;
        [SerializeField]
        private Transform box3Path;
        [SerializeField]
        private UISprite sptSelectionSize;
        /// <summary>
        /// These transforms have no SerializeField attribute, so Unity leaves them null rather than
        /// filling them from the prefab.
        /// </summary>
        private Transform materialBox;
        private Transform materialSelection;
        private Transform itemSelection;
        private Transform box1;
        private Transform box2;
        private Transform box3;

        public new PanelEquipStrengtheningVM viewModel
        {
            get { return (PanelEquipStrengtheningVM)base.viewModel; }
            set { base.viewModel = value; }
        }
    }
}

/*
 * Sets up a scrolling equipment list panel: Start sizes the wrap content range from
 * maxEquipmentCount, hooks UpdateBtnIcon as the row callback and fades the panel in.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/Panel Equipment Items")]
    public class PanelEquipmentItemsView : UIView
    {
        [SerializeField]
        private UIWrapContentMF wrapContent;
        [SerializeField]
        private System.Collections.Generic.List<EquipmentIconView> equipmentIconViewList;

        public new PanelEquipmentItemsVM viewModel
        {
            get { return (PanelEquipmentItemsVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        protected override void Start()
        {
            base.Start();
            wrapContent.onInitializeItem = UpdateBtnIcon;
            wrapContent.minIndex = 0;
            // The range is inclusive, so maxEquipmentCount 20 allows real indices 0 to 19, and a
            // count of 0 leaves maxIndex at -1.
            wrapContent.maxIndex = viewModel.maxEquipmentCount - 1;
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void Update()
        {
        }

        private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {
            if(realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
            }
        }
    }

}

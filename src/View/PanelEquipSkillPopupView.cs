/*
 * Shows a scrolling skill popup whose close, background and OK buttons all raise CloseCommand.
 * Start sets the wrap content range from equipSkillVMList and hooks UpdateEquipSkillInfo, which
 * hands the matching skill view model to a reused EquipSkillInfoView row.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Equipment/panel equip skill popup")]
    public class PanelEquipSkillPopupView : UIView
    {
        [SerializeField]
        private GameObject notice;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private UIButton btnDisableBgButton;
        [SerializeField]
        private UIButton btnOk;
        [SerializeField]
        private UIWrapContentMF wrapContent;
        [SerializeField]
        private System.Collections.Generic.List<EquipSkillInfoView> equipSkillInfoViewList;

        public new PanelEquipSkillPopupVM viewModel
        {
            get { return (PanelEquipSkillPopupVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.CloseCommand, "07_sfx/sfx generic click");
            Bind(btnDisableBgButton, viewModel.CloseCommand, "07_sfx/sfx generic click");
            Bind(btnOk, viewModel.CloseCommand, "07_sfx/sfx generic click");

            wrapContent.onInitializeItem = UpdateEquipSkillInfo;
            wrapContent.minIndex = 0;
            // Three skills give the range 0 to 2; an empty list gives maxIndex -1, so no row
            // passes the range check in UpdateEquipSkillInfo.
            wrapContent.maxIndex = viewModel.equipSkillVMList.Count - 1;
        }
        void Update()
        {
        }

        private void UpdateEquipSkillInfo(GameObject go, int wrapIndex, int realIndex)
        {
            if(realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                // wrapIndex picks the reused row and realIndex the data item, so
                // equipSkillInfoViewList needs an entry for every wrapIndex the wrap content
                // produces.
                equipSkillInfoViewList[wrapIndex].ChangeVM(viewModel.equipSkillVMList[realIndex]);
            }
        }
    }

}

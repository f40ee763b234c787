using System;
using Model;
using View;

namespace ViewModel
{
    /// <summary>
    /// Material picker of the equipment area: the item grid in its materials mode, with Clear and
    /// Confirm enabled while materials are chosen.
    /// </summary>
    [ViewModel(typeof(PanelMaterialSelectionView))]
    public class PanelMaterialSelectionVM : BaseVM
    {
        public class Parameters
        {
            public bool isSkillEquipment;
        }

        private bool isSkillEquipment;
        private int chosenCount;
        private bool _enableBtn;

        public PanelEquipmentSelectVM selectVM;

        /// <summary>
        /// Raised when the chosen materials change, so the buttons follow enableBtn.
        /// </summary>
        public event Action onItemSelected;

        public PanelMaterialSelectionVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                isSkillEquipment = parameterBundle.Read<Parameters>().isSkillEquipment;
            }
            selectVM = EquipmentVM.CreatePanelEquipmentSelectVM(isSkillEquipment, null, PanelEquipmentSelectVM.PanelType.Materials, ItemType.None);
            UpdateChosen();
        }

        public bool enableBtn
        {
            get { return _enableBtn; }
            set { SetProperty(ref _enableBtn, value, () => enableBtn); }
        }

        public void OnClearCommand()
        {
            chosenCount = 0;
            UpdateChosen();
        }

        /// <summary>
        /// The chosen materials are kept and the picker closes.
        /// </summary>
        public void ConfirmCommand()
        {
            FadeOutNClose();
        }

        private void UpdateChosen()
        {
            enableBtn = chosenCount > 0;
            if (onItemSelected != null)
            {
                onItemSelected();
            }
        }

        /// <summary>
        /// The grid goes with the picker.
        /// </summary>
        public override void Close()
        {
            if (selectVM != null)
            {
                selectVM.Close();
                selectVM = null;
            }
            base.Close();
        }
    }
}

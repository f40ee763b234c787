/*
 * Backs PanelEquipSkillPopupView with an array of EquipSkillInfoVM.Parameters, one entry per
 * skill, set through UpdateContent and published through SetProperty. CloseCommand logs and closes
 * the popup. The constructor accepts a bundle but does not read it, so callers fill the popup by
 * calling UpdateContent after creating it.
 */
using System.Collections.Generic;


using Model;
using Service;
using UnityEngine;
using View;
using Model.Item;

namespace ViewModel
{
	[ViewModel(typeof(PanelEquipSkillPopupView))]
    public class PanelEquipSkillPopupVM : BaseVM
    {
        #region private properties

        /// <summary>
        /// Starts null, so readers must handle a popup that has not been filled yet.
        /// </summary>
        private EquipSkillInfoVM.Parameters[] _equipSkillInfos = null;
        public List<EquipSkillInfoVM> equipSkillVMList = new List<EquipSkillInfoVM>();
        #endregion
        #region Public Properties
        public EquipSkillInfoVM.Parameters[] equipSkillInfos
        {
            get
            {
                return _equipSkillInfos;
            }
            set
            {
                SetProperty(ref _equipSkillInfos, value, () => equipSkillInfos);
            }
        }
        #endregion
        #region Public methods

        private void DefaultCallback(bool pStatus)
		{
			Debug.LogError("DefaultCallback");
		}

        public void CloseCommand()
        {
            Debug.Log("Close Clicked");

            this.Close();
        }

        public void UpdateContent(Parameters parameters)
        {
            // A null parameters argument throws; a null array is stored as null.
            this.equipSkillInfos = parameters.equipSkillInfos;
        }
        #endregion Public methods

        #region Constructor
        public PanelEquipSkillPopupVM(VMBundle parameterBundle = null) : base()
        {
        }
        #endregion Constructor


        #region public types/enums/struct/class

        public class Parameters
        {
            public EquipSkillInfoVM.Parameters[] equipSkillInfos;
        }
        #endregion
    }
}

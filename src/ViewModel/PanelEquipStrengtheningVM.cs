/*
 * Strengthening panel with no bound state. Its constructor takes no bundle, so Parameters, which
 * carries only the skill-equipment flag, is never read when the panel is created.
 */
using Model;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelEquipStrengtheningView))]
    public class PanelEquipStrengtheningVM : BaseVM
    {
        #region Public Properties
        public PanelEquipStrengtheningVM() : base() { }
        #endregion

        #region Public types/enums/struct/class

        /// <summary>
        /// Carries only the skill-equipment flag, which defaults to false.
        /// </summary>
        public class Parameters
        {
            public bool isSkillEquipment = false;
        }

        #endregion
    }
}

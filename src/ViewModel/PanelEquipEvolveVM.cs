/*
 * Declares the view model bound to PanelEquipEvolveView, with a parameterless constructor and an
 * empty Parameters type.
 */
using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(PanelEquipEvolveView))]
    public class PanelEquipEvolveVM : BaseVM
    {
        #region Constructor
        public PanelEquipEvolveVM() : base()
        { }
        #endregion Constructor
        #region Public
        #endregion Public
        #region Class
        public class Parameters
        {
        }
        #endregion Class
    }

}

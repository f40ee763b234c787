/*
 * A view model paired with EquipmentRowView that has no bindable properties of its own; when given
 * a VMBundle, its constructor reads a Parameters object from it and passes it to UpdateContent.
 */
using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(EquipmentRowView))]
    public class EquipmentRowVM : BaseVM
    {
        #region Public Properties
        #endregion
        #region Public methods
        private void DefaultCallback(bool pStatus)
        {
            Debug.LogWarning("DefaultCallback");
        }

        public void UpdateContent(Parameters parameters)
        {
        }
        #endregion Public methods

        #region Constructor
        /// <summary>
        /// The bundle is optional; null skips the read.
        /// </summary>
        public EquipmentRowVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                this.UpdateContent(parameters);
            }
        }
        #endregion Constructor


        #region public types/enums/struct/class

        public class Parameters
        {
        }
        #endregion
    }
}

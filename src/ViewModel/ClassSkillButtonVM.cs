/*
 * A view model tied to ClassSkillButtonView that can be built with or without a VMBundle; given
 * one, the constructor reads a Parameters object from it and passes it to UpdateContent.
 */
using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(ClassSkillButtonView))]
    public class ClassSkillButtonVM : BaseVM
    {
        #region Constructor
        public ClassSkillButtonVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                this.UpdateContent(parameters);
            }
        }
        #endregion Constructor

        #region Public
        public void UpdateContent(Parameters parameters)
        {

        }
        #endregion Public

        #region Class
        /// <summary>
        /// Bundle payload: a config entry plus an unlock level held as text.
        /// </summary>
        public class Parameters
        {
            public CfgThing cfgItem;
            public string unlockLevel;
        }
        #endregion Class
    }
}

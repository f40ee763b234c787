/*
 * Lists every value of the DefaultLang enum as an entry, passing each entry its own copy of the
 * updateServer flag. The constructor reads the bundle first and builds the list afterwards, so the
 * flag copied into each entry comes from the bundle. Create writes no flag, which leaves it false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.SelectDefaultLanguageView))]//SelectDefaultLanguage
    public class SelectDefaultLanguageVM : BaseVM
    {
        public class Parameters
        {
            public bool updateServer;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private bool _updateServer;
        private SelectDefaultLanguageEntryVM.Parameters[] _selectDefaultLanguageEntrys;

        #endregion


        #region constructor

        public SelectDefaultLanguageVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            List<SelectDefaultLanguageEntryVM.Parameters> list = new List<SelectDefaultLanguageEntryVM.Parameters>();
            // Enum.GetValues returns the values sorted by their underlying numbers, so the list
            // has one entry per enum value in that order.
            foreach (DefaultLang language in Enum.GetValues(typeof(DefaultLang)))
            {
                list.Add(new SelectDefaultLanguageEntryVM.Parameters { lang = language, updateServer = updateServer });
            }
            selectDefaultLanguageEntrys = list.ToArray();
        }
        #endregion


        #region property setter and getter

        public bool updateServer
        {
            get { return _updateServer; }
            set { SetProperty(ref _updateServer, value, () => updateServer); }
        }

        public SelectDefaultLanguageEntryVM.Parameters[] selectDefaultLanguageEntrys
        {
            get { return _selectDefaultLanguageEntrys; }
            set { SetProperty(ref _selectDefaultLanguageEntrys, value, () => selectDefaultLanguageEntrys); }
        }
        #endregion


        #region Action

        #endregion

        public static SelectDefaultLanguageVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {
            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<SelectDefaultLanguageVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            // Changing updateServer later does not reach entries already built, since each entry
            // got its own copy in the constructor.
            updateServer = parameters.updateServer;
        }
    }
}

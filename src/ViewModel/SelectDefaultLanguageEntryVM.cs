/*
 * Represents one selectable language in the default-language list and applies it when chosen. The
 * chosen language is set through AllianceService, either only locally or, when updateServer is
 * set, after the server accepts it. Both paths raise the static onLanguageChanged event. The local
 * path then closes the open language panel, while the server path refreshes the tick mark on every
 * open entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.SelectDefaultLanguageEntryView))]//SelectDefaultLanguageEntry
    public class SelectDefaultLanguageEntryVM : BaseVM
    {
        public class Parameters
        {
            public DefaultLang lang;
            public bool updateServer;
        }

        #region variable assignment (Automatically assigned.DO NOT MODIFY!!!)

        private bool _tick;
        private bool _updateServer;
        /// <summary>
        /// Kept alongside the display string because Choose and the tick comparison need the enum
        /// value.
        /// </summary>
        private DefaultLang lang;
        private string _language = "language";

        #endregion


        #region constructor

        public SelectDefaultLanguageEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion


        #region property setter and getter

        public string language
        {
            get { return _language; }
            set { SetProperty(ref _language, value, () => language); }
        }

        public bool tick
        {
            get { return _tick; }
            set { SetProperty(ref _tick, value, () => tick); }
        }

        public bool updateServer
        {
            get { return _updateServer; }
            set { SetProperty(ref _updateServer, value, () => updateServer); }
        }
        #endregion


        #region Action

        /// <summary>
        /// With updateServer, the local language is set only after the server replies, in
        /// UpdateCallback. Without it, the language is set at once and the open
        /// SelectDefaultLanguageVM is closed, so ticks are not refreshed on that path.
        /// </summary>
        public void Choose()
        {
            if (updateServer)
            {
                AllianceService.UpdateLanguage(lang.ToString(), UpdateCallback);
            }
            else
            {
                AllianceService.SetLanguage(lang);
                if (onLanguageChanged != null)
                {
                    onLanguageChanged();
                }
                SelectDefaultLanguageVM vm = VMManager.ResolveSingle<SelectDefaultLanguageVM>(e => e.closed == false);
                if (vm != null)
                {
                    vm.Close();
                }
            }
        }

        void UpdateCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
                return;
            }
            AllianceService.SetLanguage(lang);
            if (onLanguageChanged != null)
            {
                onLanguageChanged();
            }
            // Each open entry compares its own language with the one just set, so the matching
            // entry is ticked and the rest are cleared.
            IEnumerable<SelectDefaultLanguageEntryVM> vms = VMManager.ResolveMult<SelectDefaultLanguageEntryVM>(e => e.closed == false);
            foreach (var item in vms)
            {
                item.tick = AllianceService.GetLanguage() == item.lang;
            }
        }

        public static Action onLanguageChanged;
        #endregion

        public static SelectDefaultLanguageEntryVM Create()
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters
            {
            };
            vmBundle.Write(parameters);
            return BaseVM.CreateViewModel<SelectDefaultLanguageEntryVM>(vmBundle);
        }


        public void UpdateContent(Parameters parameters)
        {
            language = parameters.lang.ToString();
            lang = parameters.lang;
            // tick is worked out once here; afterwards it changes only through UpdateCallback.
            tick = AllianceService.GetLanguage() == lang;
            updateServer = parameters.updateServer;
        }
    }
}

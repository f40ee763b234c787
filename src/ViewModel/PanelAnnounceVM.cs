/*
 * Builds the list of child announcement view models shown by the announce panel view, and tells
 * listeners when that list grows. The constructor hands any bundle's Parameters to UpdateContent
 * and then fills the list. Each later Update call appends another batch and raises onUpdated.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Random = System.Random;


namespace ViewModel
{
    [ViewModel(typeof(View.PanelAnnounceView))]
    public class PanelAnnounceVM : BaseVM
    {

        /// <summary>
        /// Only grows: GetContent appends to it and nothing here removes or clears entries.
        /// </summary>
        public List<AnnounceContentVM> announceContentVMList = new List<AnnounceContentVM>();

        public PanelAnnounceVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Runs inside the constructor, so onUpdated has no subscribers yet and this first
            // batch raises no event.
            GetContent();
        }
        public event System.Action onUpdated;

        private void GetContent()
        {
            for (int i = 0; i < 5; i++)
            {
                AnnounceContentVM.Parameters pContentData = new AnnounceContentVM.Parameters();
                pContentData.isTextContent = true;
                pContentData.link = "www.google.com";
                pContentData.announceType = "Update";
                // Numbering follows the list's current count, so titles stay sequential across
                // calls: the first batch is 1 to 5, and a second call gives 6 to 10.
                pContentData.title = "Update Details " + (announceContentVMList.Count + 1);
                pContentData.date = DateTime.Now.ToShortDateString();
                pContentData.content = "Update Details Update Details Update Details Update Details Update Details Update Details" +
                                       " Update Details Update Details";
                pContentData.banner = "";
                VMBundle pBundle = new VMBundle();
                pBundle.Write(pContentData);
                // Each child gets its own bundle holding one Parameters object.
                AnnounceContentVM pAnnounceContentVM = new AnnounceContentVM(pBundle);
                announceContentVMList.Add(pAnnounceContentVM);
            }
            if (onUpdated != null) { onUpdated.Invoke(); }
        }

        #region PRIVATE_METHODS
        private void DefaultCallback(bool pStatus)
        {
        }
        #endregion

        #region PUBLIC_METHODS
        public void Back()
        {
            Close();
        }

        public void Update()
        {
            GetContent();
        }

        #endregion

        #region INITIALIZE
        public void UpdateContent(Parameters parameters)
        {

        }
        #endregion


        #region DATA
        public class Parameters
        {
            public Parameters()
            {

            }
        }

        #endregion
    }
}

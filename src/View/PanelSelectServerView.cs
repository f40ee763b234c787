/*
 * Lists game servers in a recycled scroll list. UIWrapContentMF moves a fixed pool of
 * ServerEntryView items, and for each placement it calls UpdateServerEntry with the pool slot and
 * the data index. The valid index range is 0 to Count minus 1. For example, 5 servers give 0 to 4,
 * and an empty list gives a maxIndex of -1, which rejects every index. The panel fades in when it
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Login/Panel Select Server")]
    public class PanelSelectServerView : UIView
    {
        #region SerializedFields

        [SerializeField] private UIButton btnCancel;
        [SerializeField] private UIWrapContentMF wrapContent;
        [SerializeField] private List<ServerEntryView> serverEntries;

        #endregion

        #region Properties

        public PanelSelectServerVM viewModel
        {
            get { return (PanelSelectServerVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            Bind (btnCancel, viewModel.Cancel, "07_sfx/sfx generic click");
            wrapContent.onInitializeItem = UpdateServerEntry;
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.serverEntries.Count - 1;
            AddFadeInToPanel (UIPanelFadeIn.Mode.FadeIn);
        }

        /// <summary>
        /// Slots whose data index is out of range keep their old content. serverEntries is indexed
        /// by wrapIndex, so it must hold one view for each pooled slot, and each slot is given its
        /// new view model through ChangeVM.
        /// </summary>
        private void UpdateServerEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                serverEntries[wrapIndex].ChangeVM (viewModel.serverEntries [realIndex]);
            }
        }

        #endregion
    }
}

/*
 * Shows a scrolling help list with a close button and a short fade-in. A recycling grid limited to
 * the helprows range asks UpdateHelpRow to fill each pooled HelpRowView with the row at its data
 * index.
 */
using System.Linq.Expressions;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/panel tactic help")]
    public class PanelTacticHelpView : UIView
    {
        [SerializeField] private UIButton btnClose;
        [SerializeField] private UIWrapContentMF grid;
        [SerializeField] private List<HelpRowView> helpRowViewList;
        public new PanelTacticHelpVM viewModel
        {
            get { return (PanelTacticHelpVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            // bind button
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic click");

            grid.onInitializeItem = UpdateHelpRow;
            grid.minIndex = 0;
            // An empty helprows array gives maxIndex -1, so UpdateHelpRow fills nothing.
            grid.maxIndex = viewModel.helprows.Length - 1;
            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        private void UpdateHelpRow(GameObject go, int wrapIndex, int realIndex)
        {
            // Indices outside 0 to helprows.Length - 1 are skipped, so rows the grid asks for past
            // either end of the data stay untouched.
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
                helpRowViewList[wrapIndex].viewModel.UpdateContent(viewModel.helprows[realIndex]);
        }
    }
}

/*
 * Lists events in a recycling grid and fills its pooled entry views from the view model's
 * eventEntrys array. It wires the close, help and help-ended buttons, and the help object's
 * visibility follows displayHelp.
 */
using UnityEngine;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace View
{
	[View("05_Prefabs/UI/Global/panel events")]
	public class PanelEventsView : UIView
	{
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnHelp = null;

		[SerializeField] private UIButton btnHelpEnded = null;

		[SerializeField] private UIWrapContentMF grid = null;
		[SerializeField] private List<EventEntryView> eventEntryViewList = null;

		[SerializeField] private GameObject objHelp = null;

		public new ViewModel.PanelEventsVM viewModel
		{
			get { return (ViewModel.PanelEventsVM)base.viewModel;  }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic click");
			Bind(btnHelp, viewModel.Help, "07_sfx/sfx generic click");
			Bind(objHelp, viewModel, vm => vm.displayHelp);
			Bind(btnHelpEnded, viewModel.HelpEnded, "07_sfx/sfx generic click");

			grid.onInitializeItem = UpdateEventEntry;
			grid.minIndex = 0;
			// The range is set once, from the array length at Start. An empty array gives maxIndex
			// -1, so no entry is filled.
			grid.maxIndex = viewModel.eventEntrys.Length - 1;

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}

		private void UpdateEventEntry(GameObject go, int wrapIndex, int realIndex)
		{
			if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
			{
				// Pooled entries keep their own view model and only have its content replaced with
				// the entry at realIndex.
				eventEntryViewList[wrapIndex].viewModel.UpdateContent(viewModel.eventEntrys[realIndex]);
			}
		}
	}
}

/*
 * Shows a tabbed panel for attack events, defend events, unread mail and saved mail, built on two
 * recycling lists. The attack and defend tabs share grid and its pool of AttackEventEntryView
 * rows; the two mail tabs share mailGrid and its mailViews. When the view model's tab changes,
 * UpdateTab points the matching grid at that tab's list: it sets the fill callback and the index
 * range 0..Count-1, then forces a refill. Each fill callback maps a pooled slot (wrapIndex) to a
 * data entry (realIndex).
 */
using System.Collections.Generic;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Farm/panel attack events")] 
	public class PanelAttackEventsView : UIView
	{
		[SerializeField] private UIButton btnClose = default;
		[SerializeField] private UIButton btnAttack = default;
		[SerializeField] private UIButton btnDefend = default;
		[SerializeField] private UIButton btnMail = default;
		[SerializeField] private UIButton btnSavedMail = default;
		[SerializeField] private UIWrapContentMF grid = default;

		[SerializeField] private List<AttackEventEntryView> attackEvents = default;

		[SerializeField] private UIWrapContentMF mailGrid = default;
		[SerializeField] private List<MailEntryView> mailViews = default;
		[SerializeField] private CounterView unreadCounter = default;
		[SerializeField] private CounterView attackEventCounter = default;
		[SerializeField] private CounterView defendEventCounter = default;

		[SerializeField] private GameObject objNoNewMail = default;
		[SerializeField] private GameObject objNoSavedMail = default;
		[SerializeField] private GameObject objNoAttackEvent = default;
		[SerializeField] private GameObject objNoDefendEvent = default;
		[SerializeField] private GameObject objLoadingAttackEvent = default;

		public ViewModel.PanelAttackEventsVM viewModel
		{
			get { return (ViewModel.PanelAttackEventsVM) base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

			Bind(btnClose, viewModel.CloseAll, "07_sfx/sfx generic click");
			Bind(btnAttack, viewModel.Attack, "07_sfx/sfx generic click");
			Bind(btnDefend, viewModel.Defend, "07_sfx/sfx generic click");
			Bind(btnMail, viewModel.UnReadMail, "07_sfx/sfx generic click");
			Bind(btnSavedMail, viewModel.SavedMail, "07_sfx/sfx generic click");

			Bind(viewModel, vm => vm.tab, UpdateTab);

			Bind(objNoNewMail, viewModel, vm => vm.noNewMail);
			Bind(objNoSavedMail, viewModel, vm => vm.noSavedMail);
			Bind(objNoAttackEvent, viewModel, vm => vm.noAttackEvent);
			Bind(objNoDefendEvent, viewModel, vm => vm.noDefendEvent);
			Bind(objLoadingAttackEvent, viewModel, vm => vm.loadingAttackEvents);

			// Fills the grid for the starting tab; UnreadMail then fills the mail grid with unread
			// mail even if the starting tab is attack or defend.
			UpdateTab();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
			
			UnreadMail();
			
			// The three counters are given their view models only after the lists are set up.
			unreadCounter.ChangeVM(viewModel.unreadCountVm);
			attackEventCounter.ChangeVM(viewModel.attackCountVm);
			defendEventCounter.ChangeVM(viewModel.defendCountVm);
		}

		private void UpdateTab()
		{
			// There is no default case, so any other tab value leaves both grids unchanged.
			switch (viewModel.tab)
			{
				case ViewModel.PanelAttackEventsVM.Tab.Defend:
					Defend();
					break;
				case ViewModel.PanelAttackEventsVM.Tab.Attack:
					Attack();
					break;
				case ViewModel.PanelAttackEventsVM.Tab.UnreadMail:
					UnreadMail();
					break;
				case ViewModel.PanelAttackEventsVM.Tab.SavedMail:
					SavedMail();
					break;
			}	
		}
		
		private void SavedMail()
		{
			mailGrid.onInitializeItem = UpdateSavedMailEntry;
			mailGrid.minIndex = 0;
			// With no saved mail, maxIndex becomes -1 and no realIndex passes the range check, so
			// no slot is filled.
			mailGrid.maxIndex = viewModel.savedMails.Count - 1;
			mailGrid.ForceResetContent();
		}
		
		private void UpdateSavedMailEntry(GameObject go, int wrapIndex, int realIndex)
		{
			// realIndex can fall outside the data while the list scrolls. For example, with 5
			// mails the range is 0..4, so realIndex 7 is skipped and slot wrapIndex keeps its old
			// content.
			var inView = realIndex >= mailGrid.minIndex && realIndex <= mailGrid.maxIndex;
			if (inView)
			{
				mailViews[wrapIndex].viewModel.UpdateContent(viewModel.savedMails[realIndex]);
			}
		}
		
		private void UnreadMail()
		{
			mailGrid.onInitializeItem = UpdateUnreadMailEntry;
			mailGrid.minIndex = 0;
			mailGrid.maxIndex = viewModel.unreadMails.Count - 1;
			mailGrid.ForceResetContent();
		}
		
		private void UpdateUnreadMailEntry(GameObject go, int wrapIndex, int realIndex)
		{
			var inView = realIndex >= mailGrid.minIndex && realIndex <= mailGrid.maxIndex;
			if (inView)
			{
				mailViews[wrapIndex].viewModel.UpdateContent(viewModel.unreadMails[realIndex]);
			}
		}

		private void Attack()
		{
			grid.onInitializeItem = UpdateAttackEntry;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.attackEvents.Count - 1;
			grid.ForceResetContent();
		}

		private void UpdateAttackEntry(GameObject go, int wrapIndex, int realIndex)
		{
			var inView = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (inView)
			{
				// The same pooled rows serve both the attack and defend tabs; each call gives the
				// row the view model of the entry it now shows.
				attackEvents[wrapIndex].ChangeVM(viewModel.attackEvents[realIndex]);
			}
		}
		
		private void Defend()
		{
			grid.onInitializeItem = UpdateDefendEntry;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.defendEvents.Count - 1;
			grid.ForceResetContent();
		}
		
		private void UpdateDefendEntry(GameObject go, int wrapIndex, int realIndex)
		{
			var inView = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (inView)
			{
				attackEvents[wrapIndex].ChangeVM(viewModel.defendEvents[realIndex]);
			}
		}
	}
}

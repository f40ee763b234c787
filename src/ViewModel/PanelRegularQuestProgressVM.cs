/*
 * Builds the progress panel and the speed-up panel for a regular quest, found by id in the
 * account's regularQuests. Both factories use one delegate from FinishProgessFunc, which checks
 * gems before asking QuestService to update the quest.
 */
using Model;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
	public class PanelRegularQuestProgressVM : PanelProgressVM
	{
		public PanelRegularQuestProgressVM() : base(null)
		{
		}

		/// <summary>
		/// With byGem and an empty consumableId, the cost is SpeedUpGemCost of the remaining
		/// minutes minus GetFreeAceleration divided by 60. With a consumable, the cost is that
		/// item's level-0 gem cost. Too few gems shows a message and sends nothing. Non-gem calls
		/// always send.
		/// </summary>
		private static UpdateProgressDelegate FinishProgessFunc(string usrQuestId, UsrGameAccount acc, UsrQuest usrQuest)
		{
			return new UpdateProgressDelegate ((string consumableId, int stack, bool byGem) => {
				if (byGem)
				{
					bool notEnoughResources = false;
					if (consumableId == string.Empty)
					{
						notEnoughResources = acc.gemCount < CfgThing.SpeedUpGemCost (usrQuest.minutesToFinishProgress - GameAccountService.GetFreeAceleration() / 60f);
					}
					else
					{
						notEnoughResources = acc.gemCount < ItemService.GetCfgThingByCfgId (consumableId).Level (0).gemCount;
					}
					if (notEnoughResources)
					{
						MessageVM.CreateMessage ("Info", "not enough gem", "OK", null);
						return;
					}
				}
				QuestService.UpdateRegularQuest (usrQuestId, consumableId, stack, byGem, (bool status) => {
					if (!status)
					{
						MessageVM.CreateMessage ("Error", QuestService.status, "OK", null);
					}
				}, true);
			});

		}

		public static PanelProgressVM Create(string usrQuestId)
		{
			var acc = GameAccountService.GetUsrGameAccount();
			var usrQuest = acc.regularQuests[usrQuestId];

			// Recomputes progress before any panel reads minutesToFinishProgress.
			usrQuest.UpdateProgress(acc);

			// Reads the quest on each call, so the panels see live remaining time.
			var MinuteTofinishCallback = new MinuteToFinishCallback(() => {
				return usrQuest.minutesToFinishProgress;
			});

			var FinishProgressFunc = PanelRegularQuestProgressVM.FinishProgessFunc(usrQuestId, acc, usrQuest);

			// Builds the speed-up panel only when asked, with a localized title.
			var AccelerateCallback = new AccelerateCallback(() => {
                return PanelAccelerateVM.Create<UsrQuest>(Language.Get(usrQuest.title), FinishProgressFunc, MinuteTofinishCallback, false, true, false, ThingType.SpeedUp, usrQuest, u => u.progress, u => u.timeToFinishProgress, usrQuest.minutesToFinishProgress);
			});
				
			return PanelProgressVM.Create<UsrQuest>("Research" + usrQuestId, usrQuest.title,  "Performing", false, false, false, FinishProgressFunc, null, AccelerateCallback, MinuteTofinishCallback, usrQuest, u => u.progress,  u => u.timeToFinishProgress);
		}

		/// <summary>
		/// Like Create, but with no progress recompute and the raw quest title.
		/// </summary>
		public static PanelAccelerateVM CreateAccelerate(string usrQuestId)
		{
			var acc = GameAccountService.GetUsrGameAccount();
			var usrQuest = acc.regularQuests[usrQuestId];

			var MinuteTofinishCallback = new MinuteToFinishCallback(() => {
				return usrQuest.minutesToFinishProgress;
			});

			var FinishProgressFunc = PanelRegularQuestProgressVM.FinishProgessFunc(usrQuestId, acc, usrQuest);


            return PanelAccelerateVM.Create<UsrQuest>(usrQuest.title, FinishProgressFunc, MinuteTofinishCallback, false, true, false, ThingType.SpeedUp, usrQuest, u => u.progress, u => u.timeToFinishProgress, usrQuest.minutesToFinishProgress);
		}

	}
}

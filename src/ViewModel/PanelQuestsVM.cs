/*
 * Runs the quests popup, which shows one of three quest lists (adventure, regular or daily) as
 * rows, plus a reward panel for the selected quest. The constructor gets the account, binds each
 * of its quest collections to the matching Assign method, runs Update for the timers and then
 * opens adventure mode. Switching mode sets `requesting` and asks QuestService for data. The
 * callback clears the flag and rebuilds `questEntrys` for the mode that is current when the reply
 * arrives. Each Assign method finds the previously selected quest again by repoId, or clears the
 * reward panel if that quest is gone. Dispose turns off the main top panel's quest indicator and
 * closes any purchase popup this panel opened.
 */
using View;
using System;
using System.Linq;
using System.Collections.Generic;
using Model;
using Model.Game;
using Model.Item;
using Service;
using Humanizer;

namespace ViewModel
{
	[ViewModel(typeof(PanelQuestsView))]
	public class PanelQuestsVM : MainTopPopupVM
	{
		public class Parameters
		{
		}

		/// <summary>
		/// Selects which list is shown; Update and Callback branch on it, and Adventure has no
		/// reset countdown.
		/// </summary>
		public enum Mode
		{
			None,
            Adventure,
			Regular,
			Daily
		}

		/// <summary>
		/// Header rows have a null usrQuest and a localized type label, while quest rows have an
		/// empty label. The Assign methods write the backing field directly and raise one change
		/// notification when they finish.
		/// </summary>
		private QuestEntryVM.Parameters[] _questEntrys = new QuestEntryVM.Parameters[0];
		public QuestEntryVM.Parameters[] questEntrys
		{
			get { return _questEntrys; }
			set { SetProperty(ref _questEntrys, value, () => questEntrys); }
		}

		private QuestRewardEntryVM.Parameters[] _questRewardEntrys = new QuestRewardEntryVM.Parameters[0];
		public QuestRewardEntryVM.Parameters[] questRewardEntrys
		{
			get { return _questRewardEntrys; }
			set { SetProperty(ref _questRewardEntrys, value, () => questRewardEntrys); }
		}

		private string _refresh = "refresh";
		public string refresh
		{
			get { return _refresh; }
			set { SetProperty(ref _refresh, value, () => refresh); }
		}

		/// <summary>
		/// Overwritten by RegularQuest with the gem cost of a paid reset.
		/// </summary>
		private string _gem = "gem";
		public string gem
		{
			get { return _gem; }
			set { SetProperty(ref _gem, value, () => gem); }
		}

		/// <summary>
		/// Countdown text for regular or daily mode, written only by Update while no request is
		/// pending.
		/// </summary>
		private string _timeToReset = string.Empty;
		public string timeToReset
		{
			get { return _timeToReset; }
			set { SetProperty(ref _timeToReset, value, () => timeToReset); }
		}

		private string _timeLeftForDailyQuest = string.Empty;
		public string timeLeftForDailyQuest
		{
			get { return _timeLeftForDailyQuest; }
			set { SetProperty(ref _timeLeftForDailyQuest, value, () => timeLeftForDailyQuest); }
		}

		/// <summary>
		/// RepoId of the quest whose rewards are shown, and empty when none is selected; only
		/// UpdateRewards sets it.
		/// </summary>
		private string selectedQuestId = string.Empty;

		private Mode _mode;
		public Mode mode
		{
			get { return _mode; }
			set { SetProperty(ref _mode, value, () => mode); }
		}

		/// <summary>
		/// True only in regular mode, the one mode that offers a paid reset.
		/// </summary>
		private bool _enableRefresh;
		public bool enableRefresh
		{
			get { return _enableRefresh; }
			set { SetProperty(ref _enableRefresh, value, () => enableRefresh); }
		}

		/// <summary>
		/// Icon names filled by AissignReward; the list is changed in place, so the change is
		/// raised by hand.
		/// </summary>
		private List<string> _rewards = new List<string>();
		public List<string> rewards
		{
			get { return _rewards; }
			set { SetProperty(ref _rewards, value, () => rewards); }
		}

		private QuestEntryVM _rewardEntryVm;
		public QuestEntryVM rewardEntryVm
		{
			get { return _rewardEntryVm; }
			set { SetProperty(ref _rewardEntryVm, value, () => rewardEntryVm); }
		}

		private UsrQuest[] regularQuests;
		private UsrQuest[] dailyQuests;
        private UsrQuest[] adventureQuests;

		private UsrGameAccount acc;
		/// <summary>
		/// Purchase panel opened by Refresh when gems are short; Dispose closes it.
		/// </summary>
		private BaseVM popupVm;

        /// <summary>
        /// Set while a server request is in flight. On failure it is cleared only when the error
        /// message is dismissed, so Update keeps skipping reset checks until then.
        /// </summary>
        private bool requesting = false;

        public PanelQuestsVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
				this.UpdateContent(parameterBundle.Read<Parameters>());
				
            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.regularQuests, AssignRegularQuests);
            Bind(acc, g => g.adventureQuests, AssignAdventureQuests);
            Bind(acc, g => g.dailyQuests, AssignDailyQuests);
            // Runs while mode is still None, so only the daily countdown is filled here.
            Update();
            AdvQuest();

			// Marks the quest indicator of the open main top panel as active; Dispose sets it back
			// to false.
			PanelMainTopVM pmVm = VMManager.ResolveSingle<PanelMainTopVM>(pVm => !pVm.closed);
            if (pmVm != null)
				pmVm.QuestActive(true);
		}

        /// <summary>
        /// Fetches adventure quests only when QuestService reports they are needed. Otherwise it
        /// calls the callback with success at once, so the list is built from the current data.
        /// </summary>
        public void AdvQuest()
        {
            mode = Mode.Adventure;
            requesting = true;
            if (QuestService.ShouldGetAdventureQuest())
            {
                QuestService.GetAdventureQuests(GetAdvQuestCallback);
            }
            else
            {
                GetAdvQuestCallback(true);
            }
            enableRefresh = false;
        }

        private void GetAdvQuestCallback(bool status)
        {
            if(!status)
            {
                // The flag is released from the dismiss action, so nothing refetches while the
                // error is on screen.
                MessageVM.CreateMessage("Error", QuestService.status, "OK", () =>{
                    requesting = false;
                });
            }
            else
            {
                requesting = false;
                AssignAdventureQuests();
            }
        }

		/// <summary>
		/// The recommended quest, if there is one, goes first under its own header and is skipped
		/// in the loop when it compares equal with ==. A header is added whenever the type differs
		/// from the previous quest's, so grouping relies on the input order: types A, A, B, A give
		/// headers A, B, A.
		/// </summary>
		private void AssignAdventureQuests()
        {
			bool found = false;
            adventureQuests = QuestService.CurrentAdventureQuests();

			List<QuestEntryVM.Parameters> parameters = new List<QuestEntryVM.Parameters>();
            
			// Starts at None, so the first quest whose type is not None gets a header.
			QuestType questType = QuestType.None;

            UsrQuest recommendedQuest = acc.recommendedQuest;

            if(recommendedQuest != null)
            {
                parameters.Add(new QuestEntryVM.Parameters
				{
					usrQuest = null,
					questType = Language.Get("Recommended Quest"),
                    isRecommended = true
				});

                parameters.Add(new QuestEntryVM.Parameters
				{
					usrQuest = recommendedQuest,
					questType = string.Empty,
                    isRecommended = true
				});
            }

			for (var i = 0; i < adventureQuests.Length; i++)
			{
                if (adventureQuests[i] == recommendedQuest)
                {
                    continue;
                }

				if (adventureQuests[i].questType != questType)
				{
					questType = adventureQuests[i].questType;
					parameters.Add(new QuestEntryVM.Parameters
					{
						usrQuest = null,
						questType = Language.Get(questType.ToString()),
                        isRecommended = false
					});
				}
				parameters.Add(new QuestEntryVM.Parameters
				{
					usrQuest = adventureQuests[i],
					questType = string.Empty
				});
				// Keeps the reward panel in sync with the selected quest after the list is
				// rebuilt.
				if (adventureQuests[i].repoId == selectedQuestId)
				{
					found = true;
					UpdateRewards(adventureQuests[i].repoId, adventureQuests[i].cfgRewardBundle);
				}
			}
			_questEntrys = parameters.ToArray();
			// Clears the panel only when something was selected and it is no longer in the list.
			if (!found && selectedQuestId != string.Empty)
				UpdateRewards(string.Empty, null);
			OnPropertyChanged(() => questEntrys);
        }
		public void Update()
		{
			// Refreshed on every call, even while a request is pending.
			timeLeftForDailyQuest = Helpers.FormatTime (TimeService.TimeRemain(acc.dailyQuestExpiredAt).TotalMinutes);
			if (requesting)
				return;
			// The timer text and the comparison both use the local-time conversion of the expiry.
			if (mode == Mode.Regular)
			{
				// Once the local expiry has passed, for example expiry at 10:00 and now 10:01, it
				// refetches. RegularQuest sets `requesting`, so later calls skip this check until
				// the callback's AssignRegularQuests runs Update again.
				if (TimeService.ToLocalTime (acc.regularQuestExpiredAt) > DateTime.Now)
					timeToReset = string.Format (Language.Get ("Requests will be reset in {0}"), Helpers.FormatTime ((TimeService.ToLocalTime (acc.regularQuestExpiredAt) - DateTime.Now).TotalMinutes));
				else
					RegularQuest ();
			}
			if (mode == Mode.Daily)
			{
				if (TimeService.ToLocalTime (acc.dailyQuestExpiredAt) > DateTime.Now)
					timeToReset = string.Format (Language.Get ("Requests will be reset in {0}"), Helpers.FormatTime ((TimeService.ToLocalTime (acc.dailyQuestExpiredAt) - DateTime.Now).TotalMinutes));
				else
					DailyQuest ();
			}
        }

        /// <summary>
        /// Builds reward rows in a fixed order: gems, money and the three resources, then items,
        /// then consumables. Each id is looked up first as a CfgThing and then as a CfgModifier,
        /// and ids matching neither are dropped. Amounts use Humanizer's ToMetric, so 1500 becomes
        /// "1.5k". A null bundle empties the rows but still records the id.
        /// </summary>
        public void UpdateRewards(string usrQuestId, CfgRewardBundle cfgRewardBundle)
		{
            selectedQuestId = usrQuestId;

            if (cfgRewardBundle == null)
			{
                questRewardEntrys = new QuestRewardEntryVM.Parameters[0];
			}
			else
			{
				List<QuestRewardEntryVM.Parameters> parameters = new List<QuestRewardEntryVM.Parameters>();
				if (cfgRewardBundle.gemCount > 0)
				{
					parameters.Add(new QuestRewardEntryVM.Parameters
					{
						icon = "icon_gems1",
						title = ((double)cfgRewardBundle.gemCount).ToMetric()                           
					});
				}
				if (cfgRewardBundle.money > 0)
				{
					parameters.Add(new QuestRewardEntryVM.Parameters
					{
						icon = "icon_res_cash1",
						title = ((double)cfgRewardBundle.money).ToMetric()                           
					});
				}
				if (cfgRewardBundle.resource1 > 0)
				{
					parameters.Add(new QuestRewardEntryVM.Parameters
					{
						icon = "icon_res_power1",
						title = ((double)cfgRewardBundle.resource1).ToMetric()                           
					});
				}
				if (cfgRewardBundle.resource2 > 0)
				{
					parameters.Add(new QuestRewardEntryVM.Parameters
					{
						icon = "icon_res_metal1",
						title = ((double)cfgRewardBundle.resource2).ToMetric()                           
					});
				}
				if (cfgRewardBundle.resource3 > 0)
				{
					parameters.Add(new QuestRewardEntryVM.Parameters
					{
						icon = "icon_res_dm1",
						title = ((double)cfgRewardBundle.resource3).ToMetric()                           
					});
				}
				foreach (string cfgThingId in cfgRewardBundle.itemList)
				{
					CfgThing cfgThing = ItemService.GetCfgThingByCfgId(cfgThingId);
					if (cfgThing != null)
					{
						parameters.Add(new QuestRewardEntryVM.Parameters
						{
							icon = cfgThing.icon,
							title = cfgThing.name
						});
					}
					else
					{
						CfgModifier cfgModifier = RepositoryDao<CfgModifier>.Get(cfgThingId);
						if (cfgModifier != null)
						{
							parameters.Add(new QuestRewardEntryVM.Parameters
							{
								icon = cfgModifier.icon,
								title = cfgModifier.name  
							});
						}
					}
				}

				foreach (string cfgThingId in cfgRewardBundle.consumableList)
				{
					CfgThing cfgThing = ItemService.GetCfgThingByCfgId(cfgThingId);
					if (cfgThing != null)
					{
						parameters.Add(new QuestRewardEntryVM.Parameters
						{
							icon = cfgThing.icon,
							title = cfgThing.name
						});
					}
					else
					{
						CfgModifier cfgModifier = RepositoryDao<CfgModifier>.Get(cfgThingId);
						if (cfgModifier != null)
						{
							parameters.Add(new QuestRewardEntryVM.Parameters
							{
								icon = cfgModifier.icon,
								title = cfgModifier.name  
							});
						}
					}
				}
				questRewardEntrys = parameters.ToArray();
			}
			OnPropertyChanged(() => questRewardEntrys);
		}

		/// <summary>
		/// Paid reset of regular quests. With a cost of 20 gems and 15 in the account it opens the
		/// purchase panel. With 20 or more it sends the request with the reset flag set and logs
		/// the event.
		/// </summary>
		public void Refresh()
		{
			CfgRegularQuestSet questSet = QuestService.GetRegularQuestSet();
			int gemToReset = questSet.gemToReset;
            if(gemToReset <= this.acc.gemCount)
            {
                requesting = true;
                QuestService.GetRegularRequests(questSet.repoId, true, Callback);
                AnalyticsService.LogEventQuestRefresh (questSet, true);
            }
            else
            {
                popupVm = PanelIapVM.Create();
            }
		}

		/// <summary>
		/// Reset and refresh are not offered for daily quests, so the button is disabled before the
		/// request.
		/// </summary>
		public void DailyQuest()
		{
			mode = Mode.Daily;
            requesting = true;
			enableRefresh = false;
            CfgRegularQuestSet questSet = QuestService.GetDailyQuestSet();
            QuestService.GetDailyRequests(questSet.repoId, Callback);
		}

		/// <summary>
		/// Shows the reset cost and requests the current set without a paid reset (flag false).
		/// </summary>
		public void RegularQuest()
		{
			mode = Mode.Regular;
            requesting = true;
			enableRefresh = true;
			CfgRegularQuestSet questSet = QuestService.GetRegularQuestSet();
			gem = questSet.gemToReset.ToString();
            QuestService.GetRegularRequests(questSet.repoId, false, Callback);
		}

		/// <summary>
		/// Shared by the regular and daily requests. It reads `mode` when the reply arrives, so a
		/// mode switch made meanwhile decides which list is built.
		/// </summary>
		private void Callback(bool status)
		{
			if (!status)
			{
                MessageVM.CreateMessage("Error", QuestService.status, "OK", () => {
                    requesting = false;
                });
				return;
			}
			requesting = false;
			if (mode == Mode.Regular)
				AssignRegularQuests();
			else if (mode == Mode.Daily)
				AssignDailyQuests();
		}

		/// <summary>
		/// A flat list with no header rows. It ends with Update so the countdown reflects the new
		/// expiry.
		/// </summary>
		private void AssignDailyQuests()
		{
			bool found = false;
			dailyQuests = QuestService.CurrentDailyQuests();
			_questEntrys = new QuestEntryVM.Parameters[dailyQuests.Length];
			for (var i = 0; i < dailyQuests.Length; i++)
			{
				_questEntrys[i] = new QuestEntryVM.Parameters
				{
					usrQuest = dailyQuests[i],
					questType = string.Empty,
                    isRecommended = false
				};
				if (dailyQuests[i].repoId == selectedQuestId)
				{
					found = true;
					UpdateRewards(dailyQuests[i].repoId, dailyQuests[i].cfgRewardBundle);
				}
			}
			if (!found && selectedQuestId != string.Empty)
				UpdateRewards(string.Empty, null);
			Update();
			OnPropertyChanged(() => questEntrys);
		}

		private void AssignRegularQuests()
		{
			bool found = false;
            regularQuests = QuestService.CurrentTimeQuests();
			_questEntrys = new QuestEntryVM.Parameters[regularQuests.Length];
			for (var i = 0; i < regularQuests.Length; i++)
			{
				_questEntrys[i] = new QuestEntryVM.Parameters
				{
					usrQuest = regularQuests[i],
					questType = string.Empty,
                    isRecommended = false
				};
				if (regularQuests[i].repoId == selectedQuestId)
				{
					found = true;
					UpdateRewards(regularQuests[i].repoId, regularQuests[i].cfgRewardBundle);
				}
			}
			if (!found && selectedQuestId != string.Empty)
				UpdateRewards(string.Empty, null);
			Update();
			OnPropertyChanged(() => questEntrys);
		}

		/// <summary>
		/// Packs an empty Parameters into the bundle the constructor reads.
		/// </summary>
		public static PanelQuestsVM Create()
		{
			VMBundle pBundle = new VMBundle();
			Parameters parameters = new Parameters();
			pBundle.Write<Parameters>(parameters);

			return CreateViewModel<PanelQuestsVM>(pBundle);
		}

		/// <summary>
		/// Parameters has no fields, so there is nothing to apply.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
		}

        /// <summary>
        /// Shows the first pending reward bundle as icons and then deletes it, so the next call
        /// shows the next bundle. Items and consumables resolve as in UpdateRewards, but iconDic
        /// counts each icon across both lists and caps it at five: seven items with one icon show
        /// five. One icon is added for each currency present. With no bundle, only rewardEntryVm
        /// changes.
        /// </summary>
        public void AissignReward(QuestEntryVM questEntryVm)
        {
            rewardEntryVm = questEntryVm;

            UsrRewardBundle rewardBundle = ItemService.GetFirstUsrRewardBundle();
            if (rewardBundle != null)
            {
                _rewards.Clear();
                Dictionary<string, int> iconDic = new Dictionary<string, int>();

                if (rewardBundle.itemList.Count > 0)
                {
                    for (int i = 0; i < rewardBundle.itemList.Count; i++)
                    {
                        var cfgThing = ItemService.GetCfgThingByCfgId(rewardBundle.itemList[i]);
                        if (cfgThing != null)
                        {
                            if(iconDic.GetValueOrDefault(cfgThing.icon) < 5)
                            {
                                _rewards.Add(cfgThing.icon);
                                iconDic[cfgThing.icon] = iconDic.GetValueOrDefault(cfgThing.icon) + 1;
                            }
                        }
                        else
                        {
                            var cfgModifier = RepositoryDao<CfgModifier>.Get(rewardBundle.itemList[i]);
                            if (cfgModifier != null)
                            {
                                if (iconDic.GetValueOrDefault(cfgModifier.icon) < 5)
                                {
                                    _rewards.Add(cfgModifier.icon);
                                    iconDic[cfgModifier.icon] = iconDic.GetValueOrDefault(cfgModifier.icon) + 1;
                                }
                            }
                        }
                    }
                }

                if (rewardBundle.consumableList.Count > 0)
                {
                    for (int i = 0; i < rewardBundle.consumableList.Count; i++)
                    {
                        var cfgThing = ItemService.GetCfgThingByCfgId(rewardBundle.consumableList[i]);
                        if (cfgThing != null)
                        {
                            if (iconDic.GetValueOrDefault(cfgThing.icon) < 5)
                            {
                                _rewards.Add(cfgThing.icon);
                                iconDic[cfgThing.icon] = iconDic.GetValueOrDefault(cfgThing.icon) + 1;
                            }
                        }
                        else
                        {
                            var cfgModifier = RepositoryDao<CfgModifier>.Get(rewardBundle.consumableList[i]);
                            if (cfgModifier != null)
                            {
                                if (iconDic.GetValueOrDefault(cfgModifier.icon) < 5)
                                {
                                    _rewards.Add(cfgModifier.icon);
                                    iconDic[cfgModifier.icon] = iconDic.GetValueOrDefault(cfgModifier.icon) + 1;
                                }
                            }
                        }
                    }
                }
                if(rewardBundle.gemCount > 0)
                {
                    _rewards.Add("icon_gems1");
                }
                if(rewardBundle.money > 0)
                {
                    _rewards.Add("icon_res_cash1");
                }
                if(rewardBundle.resource1 > 0)
                {
                    _rewards.Add("icon_res_power1");
                }
                if(rewardBundle.resource2 > 0)
                {
                    _rewards.Add("icon_res_metal1");
                }
                if(rewardBundle.resource3 > 0)
                {
                    _rewards.Add("icon_res_dm1");
                }
                if(rewardBundle.vipPoint > 0)
                {
                    _rewards.Add("icon_vip1");
                }

                OnPropertyChanged(() => rewards);
                // Deleted after the notification, so the icons are already published.
                IapService.DeleteUsrRewardBundle(rewardBundle.repoId);
            }
        }

		/// <summary>
		/// Undoes the indicator set in the constructor, then closes the purchase popup if one was
		/// opened.
		/// </summary>
		public override void Dispose()
		{
			PanelMainTopVM pmVm = VMManager.ResolveSingle<PanelMainTopVM> (pVm => !pVm.closed);
            if (pmVm != null)
				pmVm.QuestActive(false);
			if (popupVm != null)
				popupVm.Close();
			base.Dispose();
		}
	}
}

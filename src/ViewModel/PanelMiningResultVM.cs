/*
 * A popup view model that turns the account's mining and exploring stage records into one status
 * line per fleet type and, when confirmed, opens a rewards panel for a finished trip. The
 * constructor fetches the account, registers UpdateStages through Bind on its stageDict and runs
 * it once. UpdateStages edits the entries of textEntryDict in place and then republishes
 * textEntrys as a new array of the dictionary's values. Ok scans the same stages, opens at most
 * one reward panel and then closes the popup.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Battle;
using Model.Game;
using View;
using System.Linq.Expressions;

namespace ViewModel
{
	[ViewModel(typeof(PanelMiningResultView))]
	public class PanelMiningResultVM : MainTopPopupVM
	{
		public class Parameters
		{

		}
        /// <summary>
        /// One entry per fleet type, kept across updates, so a line stays listed after its trip
        /// stops.
        /// </summary>
        Dictionary<FleetType, TextEntryVM.Parameters> _textEntryDict = new Dictionary<FleetType, TextEntryVM.Parameters>();
        TextEntryVM.Parameters[] _textEntrys;
        public TextEntryVM.Parameters[] textEntrys
        {
            get => _textEntrys;
            set => SetProperty(ref _textEntrys, value, () => textEntrys);
        }
        public Dictionary<FleetType, TextEntryVM.Parameters> textEntryDict
        {
            get => _textEntryDict;
            set => SetProperty(ref _textEntryDict, value, () => textEntryDict);
        }

		/// <summary>
		/// Set in the constructor; both UpdateStages and Ok read its stageDict.
		/// </summary>
		UsrGameAccount acc;

        public PanelMiningResultVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				// Runs before acc is assigned, so UpdateContent cannot use the account here.
				UpdateContent(parameterBundle.Read<Parameters>());
			}
            acc = Service.GameAccountService.GetUsrGameAccount();
            Bind(acc, (u)=>u.stageDict, UpdateStages);
            // Fills the list straight away instead of waiting for the binding to fire.
            UpdateStages();
		
		}

        void UpdateStages()
        {
            var dict = acc.stageDict;
            foreach (var p in dict)
            {
                UsrStage stage = p.Value;
                FleetType type = stage.stageType;
                // Only Mining1, Mining2, Explore1 and Explore2 stages get a line; all other types
                // are skipped.
                if (
                stage.stageType == FleetType.Mining1 || stage.stageType == FleetType.Mining2
                || stage.stageType == FleetType.Explore1 || stage.stageType == FleetType.Explore2
                )
                {
                    // Running trips get a line; a finished trip that already had a line gets it
                    // rewritten.
                    if (stage.started || textEntryDict.ContainsKey(type))
                    {
                        // A new entry gets a background; an existing entry is reused instead, so
                        // its title is overwritten in place.
                        TextEntryVM.Parameters texti = new TextEntryVM.Parameters() { bg = true};
                        if(textEntryDict.ContainsKey(type)) {
                            texti = textEntryDict[type];
                        }
                        string fleetName = Language.Get(Service.FleetService.GetFleetName(type));
                        if (stage.started){
                            // A defense that landed exactly at the finish time counts as a defeat:
                            // with start 100 and finish 500, a lastDefenseTime of 500 gives the
                            // defeated line, 300 gives the attacked line at 300, and 50 falls
                            // through to the finish-time line.
                            if (stage.lastDefenseTime > stage.startTime && stage.lastDefenseTime == stage.finishTime)
                            {
                                texti.title = string.Format(Language.Get("{0} was defeated at {1}."), fleetName, Service.TimeService.ToLocalTime(stage.finishTime).ToString());
                            }
                            else if (stage.lastDefenseTime > stage.startTime)
                            {
                                texti.title = string.Format(Language.Get("{0} was attacked at {1}."), fleetName, Service.TimeService.ToLocalTime(stage.lastDefenseTime).ToString());
                            }
                            else if (stage.stageType == FleetType.Defense1)
                            {
                                texti.title = string.Format(Language.Get("{0} is defending since {1}."), fleetName, Service.TimeService.ToLocalTime(stage.startTime).ToString());
                            }
                            else
                            {
                                texti.title = string.Format(Language.Get("{0}'s mission will be finished at {1}."), fleetName, Service.TimeService.ToLocalTime(stage.finishTime).ToString());
                            }

                        } else {
                            // Stopped trips reuse the defeat test; otherwise they report the
                            // finish time in the past tense.
                            if (stage.lastDefenseTime > stage.startTime && stage.lastDefenseTime == stage.finishTime)
                            {
                                texti.title = string.Format(Language.Get("{0} was defeated at {1}."), fleetName, Service.TimeService.ToLocalTime(stage.finishTime).ToString());
                            }
                            else {
                                texti.title = string.Format(Language.Get("{0}'s mission was finished at {1}."), fleetName, Service.TimeService.ToLocalTime(stage.finishTime).ToString());
                            }
                        }
                        // Needed for newly created entries; for reused ones it stores the same
                        // instance again.
                        textEntryDict[type] = texti;
                    }
                }
            }
            // Sets the backing field directly and raises one change notification; line order
            // follows the dictionary's enumeration order.
            _textEntrys = textEntryDict.Values.ToArray();
            OnPropertyChanged(() => textEntrys);

        }

        public void Ok()
        {
            var dict = acc.stageDict;
            foreach (var p in dict)
            {
                UsrStage stage = p.Value;
                if (
                stage.stageType == FleetType.Mining1 || stage.stageType == FleetType.Mining2
                || stage.stageType == FleetType.Explore1 || stage.stageType == FleetType.Explore2
                )
                {
                    // Only stopped trips can have rewards to show; running ones are passed over.
                    if (!stage.started)
                    {
                        // A stage whose reward bundle is not found in the repository is skipped
                        // and the scan moves on.
                        UsrRewardBundle rewardBundle = RepositoryDao<UsrRewardBundle>.Get(stage.rewardBundleId);
                        if (rewardBundle != null)
                        {
                            // Mining types get mining wording; every other type reaching this
                            // point, such as the explore types, gets smuggling wording.
                            if (stage.stageType == FleetType.Mining1 || stage.stageType == FleetType.Mining2 || stage.stageType == FleetType.Mining3 || stage.stageType == FleetType.Mining4)
                            {
                                // A positive score adds the planet name and score to the message;
                                // otherwise only a generic heading is shown.
                                if(rewardBundle.score > 0){
                                    PanelRewardsVM.CreateIfNone(rewardBundle, string.Format(Language.Get("Mining Finished. Score in {0}: {1}."), Service.MapService.GetPlanetName(rewardBundle.planetId), rewardBundle.score));
                                }else {
                                    PanelRewardsVM.CreateIfNone(rewardBundle, Language.Get("Mining Finished. You've got:"));
                                }
                            }
                            else
                            {
                                if (rewardBundle.score > 0)
                                {
                                    PanelRewardsVM.CreateIfNone(rewardBundle, string.Format(Language.Get("Smuggling Finished. Score in {0}: {1}."), Service.MapService.GetPlanetName(rewardBundle.planetId), rewardBundle.score));
                                }
                                else
                                {
                                    PanelRewardsVM.CreateIfNone(rewardBundle, Language.Get("Smuggling Completed"));
                                }
                            }
                            // Stops at the first stage with a bundle, so one Ok opens at most one
                            // reward panel.
                            break;
                        }
                    }
                }
            }
            // Closes the popup whether or not a reward panel was opened.
            Close();

        }

		/// <summary>
		/// Builds the view model with an empty Parameters bundle, so the constructor always takes
		/// the UpdateContent path.
		/// </summary>
		public static PanelMiningResultVM Create()
		{
            VMBundle paramsBundle = new VMBundle();
			Parameters param = new Parameters();
			paramsBundle.Write(param);
			return CreateViewModel<PanelMiningResultVM>(paramsBundle);
		}

        /// <summary>
        /// Empty body, so the Parameters passed in have no effect on the content.
        /// </summary>
        public void UpdateContent(Parameters parameters)
		{
            
		}
	}
}

/*
 * Builds the progress panel and the speed-up panel for a building being built or upgraded, found
 * by its position id in the current account. Create and CreateAccelerate share the same closures:
 * a finish callback that checks gems and then asks the farm service to finish the progress, a
 * reader for the minutes left, and a highlight flag taken from unfinished mandatory adventure
 * quests. Create also refreshes the building's progress first and decides whether the alliance
 * help button is shown. The help callback hides that button on every panel whose id is "Building"
 * plus the position id.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Model;
using Model.Game;
using Model.Item;
using ZeroFormatter;
using ViewModel;
using Model.Multiplayer;
using System.Linq.Expressions;
using Model.Farm;

namespace ViewModel
{
	public class PanelBuildProgressVM : PanelProgressVM
	{
		public PanelBuildProgressVM () : base(null)
		{
		}

		#region staic function
		static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc(string positionId, UsrGameAccount acc, UsrBuilding usrBuilding)
		{
			// The returned delegate runs when the player finishes the progress. With byGem it
			// first compares the account's gems against the price, and stops with an info message
			// when the account holds fewer.
			return (string consumableId, int stack, bool byGem) => {
				if (byGem)
				{
					bool gemEnough = false;
					// An empty consumable id prices the speed-up from the remaining time, e.g. 30
					// minutes left and a free acceleration of 300 gives SpeedUpGemCost(25).
					if (consumableId == string.Empty)
					{
						gemEnough = acc.gemCount < CfgThing.SpeedUpGemCost(usrBuilding.minutesToFinishProgress - Service.GameAccountService.GetFreeAceleration() / 60f);
					}
					else
					{
						// Otherwise the price is the item's level-0 gem count times the stack,
						// e.g. 50 gems each for 3 items is 150.
						gemEnough = acc.gemCount < Service.ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount * stack;
					}
					if (gemEnough)
					{
						MessageVM.CreateMessage("Info", "not enough gem");
						return;
					}
				}
				var shouldHighlight = ShouldHighlight(usrBuilding.cfgThingId, usrBuilding.level, acc);
				Service.FarmService.FinishProgress (usrBuilding.thingType, usrBuilding.positionId, usrBuilding.cfgThingId, consumableId, stack, byGem, (bool status) =>
					{
						if (!status)
						{
							MessageVM.CreateMessage ("Error", Service.FarmService.status);
						}
                        // The auto-play view model is told the outcome on success and on failure
                        // alike, after any error message.
                        var autoPlayVM = BaseVM.Instance<AutoPlayVM>();
                        autoPlayVM.FinishProgressCallback(status);
					});
			};
		}

		static bool ShouldHighlight(string cfgThingId, int level, Model.Game.UsrGameAccount acc)
		{
			// True for the first quest on the same building id that asks for a higher level, is
			// mandatory and is not yet complete (progress below 1). With no such quest the
			// pay-with-gem choice is not highlighted.
			foreach (var q in acc.adventureQuests)
			{
				if (q.Value.cfgThingId == cfgThingId
					&& q.Value.level > level
					&& q.Value.mandatory
					&& q.Value.progress < 1)
				{
					return true;
				}
			}
			return false;
		}

		static PanelProgressVM.RequestHelpCallback RequestHelpFunc(string positionId, string cfgThingId)
		{
			return () => {
				Service.AllianceService.RequestHelp(positionId, cfgThingId, (bool status) =>
					{
						if (!status)
						{
							MessageVM.CreateMessage("Error", Service.AllianceService.instance.status);
						}
						else
						{
							// Matches the id given in Create, so once the request succeeds every
							// open panel for this building hides its help button.
							var helpVMs = VMManager.ResolveMult<PanelProgressVM>((PanelProgressVM e) => {return e.id == "Building"+positionId;});
							foreach (var vm in helpVMs)
							{
								if (vm != null)
								{
									vm.useHelp = false;
								}
							}
						}
					});
			};
		}

		static public PanelAccelerateVM CreateAccelerate(string positionId)
		{
			var acc = Service.GameAccountService.GetUsrGameAccount ();
			var usrBuilding = acc.buildingDict [positionId];
			// Reads the building's value again on each call, while the last argument of Create
			// passes the value as it is now.
			PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => {
				return usrBuilding.minutesToFinishProgress;
			};

			var finishProgressFunc = FinishProgessFunc (positionId, acc, usrBuilding);
			var highlightPayGem = ShouldHighlight (usrBuilding.cfgThingId, usrBuilding.level, acc);

			// The title is the localized progress verb and the localized building name, joined by
			// a space.
			return PanelAccelerateVM.Create<UsrBuilding> (Language.Get(Service.FarmService.GetProgressVerb(usrBuilding)) + " " + Language.Get(usrBuilding.cfgThing.name),
				finishProgressFunc, minuteTofinishCallback, true, true, highlightPayGem,
				ThingType.SpeedUp,
				usrBuilding, u => u.progress, u => u.timeToFinishProgress, usrBuilding.minutesToFinishProgress);
		}

		static public PanelProgressVM Create(string positionId)
		{
			var acc = Service.GameAccountService.GetUsrGameAccount ();
			var usrBuilding = acc.buildingDict [positionId];
			// Progress is refreshed before the minutes, the highlight and the help hash below are
			// read.
			usrBuilding.UpdateProgress (acc);
			
			PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => {
				return usrBuilding.minutesToFinishProgress;
			};

			var finishProgressFunc = FinishProgessFunc (positionId, acc, usrBuilding);
			var requestHelp = RequestHelpFunc (positionId, usrBuilding.cfgThingId);
			var highlightPayGem = ShouldHighlight (usrBuilding.cfgThingId, usrBuilding.level, acc);

			// The accelerate panel is built only when this callback runs, with the same arguments
			// as CreateAccelerate.
			PanelProgressVM.AccelerateCallback accelerate = () => {
				return PanelAccelerateVM.Create<UsrBuilding> (Language.Get(Service.FarmService.GetProgressVerb(usrBuilding)) + " " +Language.Get(usrBuilding.cfgThing.name),
					finishProgressFunc, minuteTofinishCallback, true, true, highlightPayGem,
                    ThingType.SpeedUp,
                    usrBuilding, u => u.progress, u => u.timeToFinishProgress, usrBuilding.minutesToFinishProgress);
			};

			bool useHelp = false;
			// Help is offered only when the account has not already asked for this building (its
			// help hash is absent) and it has an alliance id that the repository still resolves.
			if (acc.helpHashes.Contains(usrBuilding.HelpHash()))
			{
				useHelp = false;
			}
			else if (acc.allianceId != string.Empty)
			{
				var alliance = RepositoryDao<UsrAlliance>.Get(acc.allianceId);
				if (alliance != null)
				{
					useHelp = true;
				}
			}

            return PanelProgressVM.Create ("Building" + usrBuilding.positionId, usrBuilding.cfgThing.name, Service.FarmService.GetProgressVerb(usrBuilding), true, useHelp,
                highlightPayGem, finishProgressFunc, requestHelp, accelerate, minuteTofinishCallback, usrBuilding,
				u => u.progress, u => u.timeToFinishProgress);
		}
		#endregion
	}
}

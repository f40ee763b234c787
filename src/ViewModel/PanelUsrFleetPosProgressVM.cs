/*
 * Builds the progress panel for a fleet moving on the sub-map. A single finish delegate is shared
 * by the progress panel and by the accelerate panel it can open. That delegate either speeds the
 * fleet up or makes it arrive instantly, depending on the position type. On success it closes the
 * open accelerate and sub-map player panels. The highlight flag is computed once, at creation.
 */
using System.Linq.Expressions;
using Model;
using Model.SubMap;
using Model.Game;

namespace ViewModel
{
	public class PanelUsrFleetPosProgressVM : PanelProgressVM
	{
		public PanelUsrFleetPosProgressVM() :
			base(null)
		{
		}

		/// <summary>
		/// The delegate captures usrFleetPos and reads posType when it runs, so the branch follows
		/// the position's type at that moment.
		/// </summary>
		static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc(UsrFleetPos usrFleetPos)
		{
			return delegate(string consumableId, int stack, bool byGem) {
				if (Service.SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
				{
					Service.SubMapService.SpeedUp(usrFleetPos.fleetType.ToString(), consumableId, byGem, delegate(bool status) {
						ApiCallback(status, usrFleetPos.id);
					});
				}
				else
				{
					Service.SubMapService.InstantArrive(usrFleetPos.fleetType.ToString(), consumableId, byGem, delegate(bool status) {
						ApiCallback(status, usrFleetPos.id, true);
					});
				}

			};
		}

		/// <summary>
		/// On failure the service's status text is shown as an error and no panel is closed.
		/// </summary>
		static void ApiCallback(bool status, string usrFleetPosId, bool instantArrve = false)
		{
			if (!status)
			{
				MessageVM.CreateMessage("Error", Service.SubMapService.status, "OK", null, false, string.Empty, null, false, true);
			}
			else
			{
				var accelerate = VMManager.ResolveSingle<PanelAccelerateVM>((f) => {
					return !f.closed;
				});

				if (accelerate != null)
				{
					accelerate.Close();
				}

				var submapPlayer = VMManager.ResolveSingle<PanelSubmapPlayerVM>((f) => {
					return !f.closed;
				});

				if (submapPlayer != null)
				{
					submapPlayer.Close();
				}
			}
		}

		/// <summary>
		/// True only for the player's own mothership while a mandatory land-battle quest has
		/// progress below 1f; for example, a quest at 0.5 yields true and one at 1.0 does not.
		/// </summary>
		static bool ShouldHighlight(UsrFleetPos usrFleetPos, UsrGameAccount acc)
		{
			if (usrFleetPos.usrGameAccountId == Service.GameAccountService.GetUsrGameAccountId()
				&& usrFleetPos.posType == PosType.Mothership)
			{
				foreach (var quest in acc.adventureQuests)
				{
					if (quest.Value.questType == QuestType.LandBattle
						&& quest.Value.mandatory
						&& quest.Value.progress < 1f)
					{
						return true;
					}
				}
			}
			return false;
		}
		public static PanelProgressVM Create(UsrFleetPos usrFleetPos)
		{
			// Reads timeLeftInMin on each call, so the panels see the current remaining time.
			MinuteToFinishCallback minuteTofinishCallback = () => { return usrFleetPos.timeLeftInMin; };
			var finishProgressFunc = FinishProgessFunc(usrFleetPos);

			var acc = Service.GameAccountService.GetUsrGameAccount();
			var free = ShouldHighlight(usrFleetPos, acc);
			// Defaults to InstantArrive and switches to SubMapSpeedMult when speed-up is allowed,
			// mirroring the branch in FinishProgessFunc.
			var thingType = ThingType.InstantArrive;
			if (Service.SubMapService.PosTypeCanSpeedUp(usrFleetPos.posType))
			{
				thingType = ThingType.SubMapSpeedMult;
			}
			// The accelerate panel is built only when this runs, reusing the same finish delegate
			// and notifier; minuteToFinish is sampled at that moment.
			AccelerateCallback accelerateCallback = () => {
				return PanelAccelerateVM.Create<UsrFleetPos>(Language.Get("Moving") + " " + Service.FleetService.GetFleetName(usrFleetPos.fleetType),
				                                             finishProgressFunc,
				                                             minuteTofinishCallback,
				                                             false,
				                                             false,
				                                             highlightPayGem: free,
				                                             speedType : thingType,
				                                             progressNotifier: usrFleetPos,
				                                             progressPropertyLambda: g => g.progress,
				                                             timePropertyLambda: g => g.timeLeft,
				                                             minuteToFinish: usrFleetPos.timeLeftInMin);
			};
			// Free acceleration and help are disabled, so speed-up is the only shortcut offered.
			return PanelProgressVM.Create<UsrFleetPos>(usrFleetPos.id,
			                                           name: Service.FleetService.GetFleetName(usrFleetPos.fleetType),
			                                           verb: "Moving",
			                                           useFreeAcceleration: false,
			                                           useHelp: false,
			                                           highlightSpeedUp: free,
			                                           updateProgressFunc: finishProgressFunc,
			                                           requestHelpFunc: null,
			                                           speedUpCallback: accelerateCallback,
			                                           minuteToFinishCallback: minuteTofinishCallback,
			                                           progressNotifier: usrFleetPos,
			                                           progressPropertyLambda: g => g.progress,
			                                           timePropertyLambda: g => g.timeLeft);
		}
	}
}

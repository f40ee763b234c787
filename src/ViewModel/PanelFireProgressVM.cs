/*
 * Builds the fire-fighting progress panel, whose speed-up action asks the farm service to finish
 * the fire and shows an error message if that fails. Create reads the game account once and passes
 * it, the finish function and the remaining-minutes callback to both the accelerate panel and the
 * base progress panel, which read fireProgress and timeLeftForFire.
 */
using Model;
using Model.Game;
using Service;

namespace ViewModel
{
	public class PanelFireProgressVM : PanelProgressVM
	{
		public PanelFireProgressVM() : base(null)
		{
		}

		private static UpdateProgressDelegate FinishProgessFunc(UsrGameAccount acc)
		{
			return (consumableId, stack, byGem) =>
				{
					// A false status shows the service's status text as an error.
					Service.FarmService.SpeedUpFireFight(consumableId, stack, byGem, status =>
						{
							if (!status)
								MessageVM.CreateMessage("Error", Service.FarmService.status);
						});
				};
		}

		public static PanelProgressVM Create()
		{
			var acc = GameAccountService.GetUsrGameAccount();
			// Reads the captured account each call, so it follows later changes, unlike the
			// snapshot of minutesToFinishFire passed at the end of the accelerate call.
			var minuteTofinishCallback = new MinuteToFinishCallback(() => { return acc.minutesToFinishFire; });
			var finishProgressFunc = FinishProgessFunc(acc);
			var highlight = false;
			AccelerateCallback accelerateCallback = () => PanelAccelerateVM.Create(Language.Get("Fire Fighting"), finishProgressFunc, minuteTofinishCallback,
			                                                                       false, false, highlight, ThingType.SpeedUp, acc,
			                                                                       x => x.fireProgress, x => x.timeLeftForFire, acc.minutesToFinishFire);

			return Create("Fire", "Fire Fighting", "Fire Fighting", false, false, highlight, finishProgressFunc, null,
			              accelerateCallback, minuteTofinishCallback, acc, x => x.fireProgress, x => x.timeLeftForFire);
		}
	}
}

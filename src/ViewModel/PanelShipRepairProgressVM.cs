

/*
 * Builds the ship-repair progress panel for the current game account. Create refreshes the repair
 * progress and passes PanelProgressVM three things: a remaining-minutes callback, the finish
 * delegate from FinishProgessFunc, and an accelerate callback that reuses that same delegate.
 */
namespace ViewModel
{
public class PanelShipRepairProgressVM : PanelProgressVM
{
	 public PanelShipRepairProgressVM () : base (null) {}

	static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc (Model.Game.UsrGameAccount acc)
	{
		return (consumableId, stack, byGem) =>

		{
			if (byGem)
			{
				// This is true when the account has fewer gems than the cost, and in that case the
				// finish is blocked.
				bool hasEnoughGem = false;
				if (consumableId == string.Empty)
				{
					// Division binds first, so the free acceleration divided by 60 is subtracted
					// from the remaining minutes. For example, 30 minutes and 600 gives a cost for
					// 20.
					hasEnoughGem = acc.gemCount < Model.Item.CfgThing.SpeedUpGemCost(acc.minutesToFinishRepair - Service.GameAccountService.GetFreeAceleration() / 60f);
				}
				else
				{
					hasEnoughGem = acc.gemCount < Service.ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount;
				}

				if (hasEnoughGem)
				{
					MessageVM.CreateMessage("Info", "not enough gem", "OK", null, false, string.Empty, null, false, true);
					return;
				}
			}
			int repairingShips = 0;
			int repairCostGold = 0;
			acc.CountRepairing(ref repairingShips, ref repairCostGold);
			// On failure the callback shows ShipService.status as the error text.
			Service.ShipService.FinishRepair(consumableId, stack, byGem, (status) =>
			{
				if (!status)
				{
					MessageVM.CreateMessage("Error", Service.ShipService.status, "OK", null, false, string.Empty, null, false, true);
				}
			}, true);
		};
	}


	public static PanelProgressVM Create()
	{
		Model.Game.UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
		// Refreshing first keeps minutesToFinishRepair current before the callbacks read it.
		acc.UpdateRepairProgress();
		PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () =>
										   {
											   return acc.minutesToFinishRepair;
										   };

		PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(acc);

		PanelProgressVM.AccelerateCallback accelerateCallback = () =>
         {
             // acc.minutesToFinishRepair is read when acceleration is requested, not when the
             // panel is created.
             return PanelAccelerateVM.Create<Model.Game.UsrGameAccount>(Language.Get("Repairing ships."), finishProgressFunc, minuteTofinishCallback, false, true, false, Model.ThingType.SpeedUp, acc, g => g.repairProgress, g => g.timeToFinishRepair, acc.minutesToFinishRepair);
         }
		;

		return PanelProgressVM.Create("Repair", "Repairing ships.", "Repairing ships.", false,
			                          false, false, finishProgressFunc,
			                          null, accelerateCallback, minuteTofinishCallback,
			                          acc, g => g.repairProgress, g => g.timeToFinishRepair);
	}
}
}

/*
 * Builds the progress and speed-up panels for a ship's level-up. Create and CreateAccelerate both
 * look the ship up in the account's shipDict by cfgShipId and wire two callbacks into
 * PanelProgressVM/PanelAccelerateVM: a reader of the remaining minutes, and a finish delegate from
 * FinishProgessFunc that checks gems before calling ShipService.FinishLevelUp. Create does not
 * build the speed-up panel itself but hands over a callback that builds it on demand.
 */
using System;
using Model;
using Model.Farm;
using Service;
namespace ViewModel
{
    public class PanelShipLevelProgressVM : PanelProgressVM
    {
        public PanelShipLevelProgressVM() : base(null)
        {
        }
        /// <summary>
        /// The delegate captures acc and usrShip, so gem count and remaining time are read when the
        /// player confirms, not when the panel opens; with byGem false no gem check happens at all.
        /// </summary>
        private static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc(string cfgShipId, Model.Game.UsrGameAccount acc, Model.Item.UsrShip usrShip)
        {
            return new PanelProgressVM.UpdateProgressDelegate((consumableId, stack, byGem) => {
                if (byGem)
                {
                    bool gemNotEnough = false;
                    // Empty consumableId means paying for the remaining time directly: free
                    // acceleration is divided by 60 to match minutes, so 10 minutes left with 120
                    // free prices 8 minutes.
                    if (consumableId == String.Empty)
                    {
                        gemNotEnough = acc.gemCount < Model.Item.CfgThing.SpeedUpGemCost(usrShip.minutesToFinishProgress - GameAccountService.GetFreeAceleration() / 60f);
                    }
                    else
                    {
                        // Otherwise the price is the gem count of level 0 of the chosen
                        // consumable's config.
                        gemNotEnough = (acc.gemCount < ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount);
                    }
                    if (gemNotEnough)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK");
                        // Returning here means FinishLevelUp is never called for this attempt.
                        return;
                    }
                }
                ShipService.FinishLevelUp(cfgShipId, consumableId, stack, byGem, (status) =>
                  {
                      if (!status)
                      {
                          MessageVM.CreateMessage("Error", ShipService.status, "OK");
                      }
                  });
            });
        }
        public static PanelAccelerateVM CreateAccelerate(string cfgShipId)
        {
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // The ship must already be in shipDict under cfgShipId.
            Model.Item.UsrShip usrShip = acc.shipDict[cfgShipId];
            // Re-reads the field on every call so the panel follows the live countdown; the last
            // argument of the speed-up panel is only a snapshot taken now.
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => { return usrShip.minutesToFinishProgress; };
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(cfgShipId, acc, usrShip);
            string productName = usrShip.cfgShip.name;

            return PanelAccelerateVM.Create(
                Language.Get(FarmService.GetProgressVerb(usrShip))+" "+Language.Get(productName),
                finishProgressFunc,
                minuteTofinishCallback,
                true,
                true,
                false,
                ThingType.SpeedUp,
                usrShip,
                (Model.Item.UsrShip u) => u.progress,
                (Model.Item.UsrShip u) => u.timeToFinishProgress,
                usrShip.minutesToFinishProgress
            );
        }
        public static PanelProgressVM Create(string cfgShipId)
        {
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            Model.Item.UsrShip usrShip = acc.shipDict[cfgShipId];
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => { return usrShip.minutesToFinishProgress; };
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(cfgShipId, acc, usrShip);
            string productName = Language.Get(usrShip.cfgShip.name);
            // Built only when invoked, sharing the same finish delegate and minute reader as the
            // progress panel.
            PanelProgressVM.AccelerateCallback accelerateCallback = () =>
            {
                return PanelAccelerateVM.Create(
                    Language.Get(FarmService.GetProgressVerb(usrShip)) + " " + productName,
                    finishProgressFunc,
                    minuteTofinishCallback,
                    true,
                    true,
                    false,
                    ThingType.SpeedUp,
                    usrShip,
                    (Model.Item.UsrShip u) => u.progress,
                    (Model.Item.UsrShip u) => u.timeToFinishProgress,
                    usrShip.minutesToFinishProgress
                );
            };
            // The panel id is "Research" plus the ship's cfgThingId; name and verb are passed
            // unlocalized here, unlike the speed-up title.
            return PanelProgressVM.Create("Research"+usrShip.cfgThingId, usrShip.cfgShip.name, FarmService.GetProgressVerb(usrShip), true, false, false, finishProgressFunc, null, accelerateCallback, minuteTofinishCallback, usrShip
                , (Model.Item.UsrShip u) => u.progress, (Model.Item.UsrShip u) => u.timeToFinishProgress);
        }

    }
}

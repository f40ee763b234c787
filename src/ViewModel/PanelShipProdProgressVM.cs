/*
 * Builds the progress and speed-up panels for a building's current production, found in the
 * account's buildingDict by positionId. The finish delegate repeats the level-up gem check but
 * ends in ShipService.FinishProduction. ShouldHighlight marks a product still needed by an open
 * mandatory ship-building quest, and that flag goes to both panels. Only Create calls
 * UpdateProgress on the building before reading its state.
 */
using Service;
using Model;
using Model.Farm;

namespace ViewModel
{
    public class PanelShipProdProgressVM: PanelProgressVM
    {
        public PanelShipProdProgressVM() : base(null)
        {
        }
        /// <summary>
        /// Captures acc and usrBuilding, so gems and remaining production minutes are read at
        /// confirmation time.
        /// </summary>
        private static UpdateProgressDelegate FinishProgessFunc(string positionId, Model.Game.UsrGameAccount acc, Model.Farm.UsrBuilding usrBuilding)
        {
            return (consumableId, stack, byGem) => {
                if (byGem)
                {
                    bool gemNotEnough = false;
                    if (consumableId == string.Empty)
                    {
                        // Remaining production minutes minus free acceleration converted from /60
                        // units, priced by SpeedUpGemCost.
                        gemNotEnough = acc.gemCount < Model.Item.CfgThing.SpeedUpGemCost(usrBuilding.minutesToFinishProd - GameAccountService.GetFreeAceleration() / 60f);
                    }
                    else
                    {
                        gemNotEnough = acc.gemCount < ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount;
                    }
                    if (gemNotEnough)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK");
                        return;
                    }
                }
                var product= usrBuilding.GetProdChosen();
                var highlight = ShouldHighlight(product, acc);
                // The building's own positionId identifies which production to finish; a false
                // status shows ShipService.status as the error text.
                ShipService.FinishProduction(usrBuilding.positionId, consumableId, stack, byGem, (status) =>
                  {
                      if (!status)
                      {
                          MessageVM.CreateMessage("Error", ShipService.status, "OK");
                      }
                  });
            };
        }
        /// <summary>
        /// True at the first adventure quest that is ShipBuilding, targets product.repoId, is
        /// mandatory and is unmet. Example: achieved 2 of req 3 gives true, 3 of 3 does not; a null
        /// product or no quests gives false.
        /// </summary>
        static bool ShouldHighlight(Model.Item.CfgThing product,Model.Game.UsrGameAccount acc)
        {
            if (product == null) return false;
            foreach(var que in acc.adventureQuests){
                if(que.Value.questType==QuestType.ShipBuilding
                && que.Value.cfgThingId==product.repoId
                && que.Value.mandatory
                && que.Value.achieved<que.Value.req
                ){
                    return true;
                }
            }
            return false;
        }
        public static PanelAccelerateVM CreateAccelerate(string positionId)
        {
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // The building must already be in buildingDict under positionId.
            UsrBuilding usrBuilding = acc.buildingDict[positionId];
            var product=usrBuilding.GetProdChosen();
            // A building with no chosen product gets an empty name in the title.
            string name=product==null?string.Empty:product.name;
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => { return usrBuilding.minutesToFinishProd; };
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(positionId, acc, usrBuilding);
            var highlight = ShouldHighlight(product,acc);
            // The verb is not passed through Language.Get here, unlike in Create's speed-up
            // callback.
            return PanelAccelerateVM.Create(
                Service.ShipService.GetProgressVerb(usrBuilding)+" "+Language.Get(name),
                finishProgressFunc,
                minuteTofinishCallback,
                false,
                true,
                highlight,
                ThingType.SpeedUp,
                usrBuilding,
                (UsrBuilding u) => u.prodProgress,
                (UsrBuilding u) => u.timeToFinishProd,
                usrBuilding.minutesToFinishProd
            );
        }
        public static PanelProgressVM Create(string positionId)
        {
            Model.Game.UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            UsrBuilding usrBuilding = acc.buildingDict[positionId];
            // Runs before the product, minutes and highlight are read, so they reflect the state
            // UpdateProgress leaves.
            usrBuilding.UpdateProgress(acc);
            var product=usrBuilding.GetProdChosen();
            string productName=product==null?string.Empty:Language.Get(product.name);
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = () => { return usrBuilding.minutesToFinishProd; };
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(positionId, acc, usrBuilding);
            var highlight = ShouldHighlight(product,acc);
            // highlight is computed once, when Create runs, and reused when this panel is built
            // later, so quest progress in between is not seen.
            PanelProgressVM.AccelerateCallback accelerateCallback = () =>
            {
                return PanelAccelerateVM.Create(
                    Language.Get(Service.ShipService.GetProgressVerb(usrBuilding))+" "+productName,
                    finishProgressFunc,
                    minuteTofinishCallback,
                    false,
                    true,
                    highlight,
                    ThingType.SpeedUp,
                    usrBuilding,
                    (UsrBuilding u) => u.prodProgress,
                    (UsrBuilding u) => u.timeToFinishProd,
                    usrBuilding.minutesToFinishProd
                );
            };
            // The panel id is "Producing" plus the position id; the product name is passed
            // unlocalized, or empty when none is chosen.
            return PanelProgressVM.Create("Producing"+usrBuilding.positionId, product==null?string.Empty:product.name, Service.ShipService.GetProgressVerb(usrBuilding), false, false, highlight, finishProgressFunc, null, accelerateCallback, minuteTofinishCallback, usrBuilding
                , (UsrBuilding u) => u.prodProgress, (UsrBuilding u) => u.timeToFinishProd);
        }

    }
}

/*
 * Builds the smuggling progress panel and its speed-up panel for the current game account. Both
 * factory methods share one finishing delegate from FinishProgessFunc. That delegate checks the
 * gem balance, asks the map service to finish the smuggle, and then reports the outcome to
 * AutoPlayVM. ShouldHighlight marks the panels while a mandatory smuggling quest is unfinished,
 * and the minutes callback reads the account each time it is called.
 */
using Model;
using Model.Item;
using Model.Game;

namespace ViewModel
{
    public class SmuggleProgressVM : PanelProgressVM
    {
        public SmuggleProgressVM() : base(null)
        {
            
        }
        /// <summary>
        /// The returned delegate captures acc, so the gem check uses the balance at the moment it
        /// runs, not the balance when the panel was built.
        /// </summary>
        private static UpdateProgressDelegate FinishProgessFunc(UsrGameAccount acc)
        {
            UpdateProgressDelegate finishProgressFunc = (consumableId, stack, byGem) =>
            {
                if (byGem)
                {
                    bool invalidGem = false;
                    // With an item id, the cost is that item's level-0 gem price times stack, e.g.
                    // 5 gems × 3 = 15. With an empty id, it is the time-based speed-up cost for
                    // the remaining minutes.
                    if (consumableId != string.Empty)
                    {
                        invalidGem = acc.gemCount < Service.ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount * stack;
                    }
                    else
                    {
                        invalidGem = acc.gemCount < CfgThing.SpeedUpGemCost(acc.minutesToFinishSmuggle);
                    }
                               
                    // When gems are short, a message is shown and the service is never called, so
                    // AutoPlayVM gets no callback either.
                    if (invalidGem)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK");
                        return;
                    }
                }

                Service.MapService.FinishSmuggle(consumableId, stack, byGem, status =>
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.FarmService.status, "OK");
                    }
                    // Runs on success and on failure alike, after any error message.
                    Instance<AutoPlayVM>(true).FinishProgressCallback(status);
                });
            };
            return finishProgressFunc;
        }

        private static bool ShouldHighlight(UsrGameAccount acc)
        {
            foreach (var pair in acc.adventureQuests)
            {
                // A progress below 1 means the quest is not yet complete, and any one matching
                // quest is enough.
                if (pair.Value.questType == QuestType.Smuggling && pair.Value.mandatory && pair.Value.progress < 1)
                {
                    return true;
                }
            }
            return false;
        }

        public static PanelAccelerateVM CreateAccelerate()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            // Reads the field on every call, unlike the last Create argument, which passes the
            // minutes as they are now.
            var minuteTofinishCallback = new MinuteToFinishCallback(()=>
            {
            return acc.minutesToFinishSmuggle;
            });

            var finishProgressFunc = FinishProgessFunc(acc);
            var highlight = ShouldHighlight(acc);
            
            return PanelAccelerateVM.Create(Language.Get("Smuggling"), finishProgressFunc, minuteTofinishCallback, false, true, highlight, ThingType.MapSpeedUp, acc,
                g => g.smuggleProgress, g => g.timeToFinishSmuggle, acc.minutesToFinishSmuggle
            );
        }
        
        public static PanelProgressVM Create()
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();

            var finishProgressFunc = FinishProgessFunc(acc);
            // Refreshes the account's smuggle state before the highlight and the panel read from
            // it.
            Service.GameAccountService.UpdateSmuggleProgress();
            var minuteTofinishCallback = new MinuteToFinishCallback(()=>
            {
                return acc.minutesToFinishSmuggle;
            });
            var highlight = ShouldHighlight(acc);
            // The speed-up panel is built only when this callback runs, and it reuses the same
            // delegates.
            AccelerateCallback accelerateFunc = () => 
            {
                return PanelAccelerateVM.Create(Language.Get("Smuggling"), finishProgressFunc, minuteTofinishCallback, false, true, highlight, ThingType.MapSpeedUp, acc,
                g => g.smuggleProgress, g => g.timeToFinishSmuggle, acc.minutesToFinishSmuggle
                );
            };

            return Create("Smuggling", "Smuggling","Smuggling", false, false, highlight, finishProgressFunc, null, accelerateFunc, minuteTofinishCallback, acc, 
                    g => g.smuggleProgress, g => g.timeToFinishSmuggle
                );
        }
        
    }

}

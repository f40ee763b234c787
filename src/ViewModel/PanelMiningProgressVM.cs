/*
 * Builds the progress panel for one mining or exploring fleet stage. Create refreshes the
 * account's UsrStage for the fleet and then passes it to PanelProgressVM and to the acceleration
 * panel as the progress source. Finishing goes through FleetService.UpdateIncident, which reports
 * back to AutoPlayVM, and the speed-up controls are highlighted while a matching mandatory quest
 * is unfinished.
 */
using Model;
using Model.Battle;
using Model.Game;
using Service;
using System.Linq.Expressions;

namespace ViewModel
{
    public class PanelMiningProgressVM : PanelProgressVM
    {
        public PanelMiningProgressVM()
            : base(null)
        { }

        /// <summary>
        /// Mining1 and Mining2 look for unfinished mandatory Mining quests, and Explore1 and
        /// Explore2 look for Smuggling quests. Any other fleet type, Explore3 included, always
        /// returns false.
        /// </summary>
        private static bool ShouldHighlight(UsrGameAccount acc, string fleetType)
        {
            foreach (var item in acc.adventureQuests)
            {
                if (fleetType == "Mining1" || fleetType == "Mining2")
                {
                    if (item.Value.questType == QuestType.Mining && item.Value.mandatory == true && item.Value.progress < 1.0f)
                        return true;
                }
                else if (fleetType == "Explore1" || fleetType == "Explore2")
                {
                    if (item.Value.questType == QuestType.Smuggling && item.Value.mandatory == true && item.Value.progress < 1.0f)
                        return true;
                }
            }
            return false;
        }

        public static PanelProgressVM Create(string fleetType)
        {
            var acc = GameAccountService.GetUsrGameAccount();

            // AutoPlayVM gets the status even after a failure, once the error message has been
            // shown.
            UpdateProgressDelegate finishProgressFunc = (consumableId, stack, byGem) =>
            {
                FleetService.UpdateIncident(fleetType, consumableId, stack, byGem, status =>
                {
                    if (status == false)
                        MessageVM.CreateMessage("Error", FleetService.status, "OK", null, false, string.Empty, null, false, true);
                                            
                    Instance<AutoPlayVM>(true).FinishProgressCallback(status);
                });
            };

            // The indexer throws if the account has no stage for this fleet type. Update runs
            // first so that minutesToFinish is current.
            UsrStage usrStage = acc.stageDict[fleetType];
            usrStage.Update();
            // This reads the live value on each call, while the minuteToFinish argument below is
            // taken when the accelerate panel is opened.
            MinuteToFinishCallback minuteTofinishCallback = () => { return usrStage.minutesToFinish; };
            var highlight = ShouldHighlight(acc, fleetType);
            var fleetName = FleetService.GetFleetName(fleetType);
            string br = "Mining";
            // Explore1 to Explore4 use the verb "Scouting", and every other fleet type uses
            // "Mining".
            if (fleetType == "Explore1" || fleetType == "Explore2" ||
                fleetType == "Explore3" || fleetType == "Explore4")
            {
                br = "Scouting";
            }
            AccelerateCallback accelerateCallback = () =>
            {
                return PanelAccelerateVM.Create(Language.Get(fleetName),
                    finishProgressFunc,
                    minuteTofinishCallback,
                    usrFreeAcceleration: false,
                    useFinishProgress: true,
                    highlightPayGem: highlight,
                    speedType: ThingType.MapSpeedUp,
                    progressNotifier: usrStage,
                    progressPropertyLambda: u => u.progress,
                    timePropertyLambda: u => u.timeToFinish,
                    minuteToFinish: usrStage.minutesToFinish);
            };

            return PanelProgressVM.Create(fleetType, FleetService.GetFleetName(fleetType),
                verb: br,
                useFreeAcceleration: false,
                useHelp: false,
                highlightSpeedUp: highlight,
                updateProgressFunc: finishProgressFunc,
                requestHelpFunc: null,
                speedUpCallback: accelerateCallback,
                minuteToFinishCallback: minuteTofinishCallback,
                progressNotifier: usrStage,
                progressPropertyLambda: u => u.progress,
                timePropertyLambda: u => u.timeToFinish
            );
        }
    }
}

/*
 * Builds the travel progress panel for the current game account. The same completion delegate,
 * remaining-minutes callback and highlight flag go to both the progress panel and the accelerate
 * panel it can open. On completion, MapService.Update is called, and a message appears if the
 * update fails.
 */
using System.Linq.Expressions;
using Model;
using Model.Game;
using Service;

namespace ViewModel
{
    public class PanelTravelProgressVM : PanelProgressVM
    {
        /// <summary>
        /// Create builds its panel through PanelProgressVM.Create, not through this constructor.
        /// </summary>
        public PanelTravelProgressVM() : base(null)
        {
        }

        static UpdateProgressDelegate FinishProgessFunc(UsrGameAccount acc)
        {
            return (consumableId, stack, byGem) =>
            {
                // Only consumableId is forwarded. The error text is read from
                // MapService.instance.status.
                MapService.Update(consumableId, delegate(bool status)
                {
                    if (!status)
                        MessageVM.CreateMessage("Error", MapService.instance.status, "OK", null);
                });
            };
        }


        public static PanelProgressVM Create()
        {
            var acc = GameAccountService.GetUsrGameAccount();

            // Reads acc on every call, so panels see the current remaining minutes.
            MinuteToFinishCallback minuteTofinishCallback = () => acc.minutesToFinishTravel;

            var planetName = MapService.GetCfgPlanet(acc.targetPlanetId).name;

            var finishProgressFunc = FinishProgessFunc(acc);

            // An optional Travel quest gives false, as does a mandatory quest of another type.
            var highlight = acc.selectedAdvQuest != null
                && (acc.selectedAdvQuest.questType == QuestType.Travel || acc.selectedAdvQuest.questType == QuestType.Smuggling)
                && acc.selectedAdvQuest.mandatory;

            // The accelerate panel is built only when this callback runs.
            AccelerateCallback accelerateCallback =
                () => PanelAccelerateVM.Create(
                    Language.Get("Moving to") + " " + Language.Get(planetName),
                    finishProgressFunc,
                    minuteTofinishCallback,
                    false, false, highlight, ThingType.RefillEnergy,
                    acc,
                    g => g.travelProgress, g => g.timeToFinishTravel,
                    acc.minutesToFinishTravel);

            return PanelProgressVM.Create("Travel", planetName, "Moving to", false, false, highlight, finishProgressFunc, null, accelerateCallback,
                minuteTofinishCallback, acc, g => g.travelProgress, g => g.timeToFinishTravel);

        }
    }
}

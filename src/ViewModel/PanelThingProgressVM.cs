/*
 * Builds progress and speed-up panels for a researching account thing, identified by its config
 * id. Create and CreateAccelerate read the thing from the account and wire delegates into the
 * panels. Those delegates finish the progress with gems or a consumable, ask the alliance for
 * help, and report the remaining minutes. The finish delegate checks the gem balance on the client
 * before calling FarmService. It reports the outcome to AutoPlayVM. The help delegate finds every
 * open progress panel with the id "Research" plus the config id and turns off its help option.
 */
using Model;
using Model.Game;
using Model.Item;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ViewModel
{
    public class PanelThingProgressVM : PanelProgressVM
    {
        public PanelThingProgressVM():base(null) {}

        /// <summary>
        /// The returned delegate keeps acc and usrThing, so its gem check uses the values current
        /// when a button is pressed.
        /// </summary>
        static PanelProgressVM.UpdateProgressDelegate FinishProgessFunc(string cfgThingId, UsrGameAccount acc, UsrThing usrThing)
        {
            return delegate(string consumableId, int stack, bool byGem)
            {
                if (byGem)
                {
                    bool noEnoughGem = false;
                    // An empty consumableId means paying gems outright. The free acceleration is
                    // divided by 60 and taken off the remaining minutes, so 30 minutes with a free
                    // acceleration of 300 is costed as 25 minutes.
                    if (consumableId == string.Empty)
                    {
                        noEnoughGem = acc.gemCount < CfgThing.SpeedUpGemCost(usrThing.minutesToFinishProgress - Service.GameAccountService.GetFreeAceleration() / 60f);
                    }
                    else
                    {
                        // With a consumable, the cost is the gemCount of that item's level 0.
                        noEnoughGem = acc.gemCount < Service.ItemService.GetCfgThingByCfgId(consumableId).Level(0).gemCount;
                    }
                    // A short balance stops here, so FarmService is not called.
                    if (noEnoughGem)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem","OK");
                        return;
                    }
                }
                var highlight = ShouldHighlight(cfgThingId, acc);
                Service.FarmService.FinishProgress(usrThing.thingType, string.Empty, usrThing.cfgThingId, consumableId, stack, byGem, delegate(bool status)
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.FarmService.status,"OK");
                    }
                    // AutoPlayVM is notified on success and on failure.
                    BaseVM.Instance<AutoPlayVM>().FinishProgressCallback(status);
                }
                );
            };
        }

        /// <summary>
        /// True when any adventure quest targets this config id, is mandatory and has progress
        /// below 1; with no quests it is false.
        /// </summary>
        static bool ShouldHighlight(string cfgThingId, UsrGameAccount acc)
        {
            foreach (var questPair in acc.adventureQuests)
            {
                if (questPair.Value.cfgThingId == cfgThingId
                    && questPair.Value.mandatory
                    && questPair.Value.progress < 1f)
                {
                    return true;
                }
            }
            return false;
        }

        static PanelProgressVM.RequestHelpCallback RequestHelpFunc(string cfgThingId)
        {
            return delegate
            {
                Service.AllianceService.RequestHelp(string.Empty, cfgThingId, delegate(bool status)
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.AllianceService.instance.status,"OK");
                    }
                    else
                    {
                        // Matches the id that Create gives its panel, so every panel for this
                        // research loses its help option after a successful request.
                        var allThingProgress = VMManager.ResolveMult<PanelProgressVM>(e => e.id == "Research" + cfgThingId);
                        foreach (var thingProgress in allThingProgress)
                        {
                            if (thingProgress != null)
                                thingProgress.useHelp = false;
                        }
                    }
                });
            };
        }

        public static PanelAccelerateVM CreateAccelerate(string cfgThingId)
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            var usrThing = acc.thingDict[cfgThingId];

            // Reads the thing when invoked, so the panel sees the remaining time as it changes.
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = delegate
            {
                return usrThing.minutesToFinishProgress;
            };
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc = FinishProgessFunc(cfgThingId, acc, usrThing);
            var highlight = ShouldHighlight(cfgThingId, acc);

            // The final argument is a snapshot of the minutes taken at creation, unlike the live
            // callback above.
            return PanelAccelerateVM.Create(Language.Get("Researching") + " " + Language.Get(usrThing.cfgThing.name), finishProgressFunc, minuteTofinishCallback, true, true, highlight, ThingType.TechSpeedUp, usrThing, u => u.progress, u => u.timeToFinishProgress, usrThing.minutesToFinishProgress);
        }

        public static PanelProgressVM Create(string cfgThingId)
        {
            var acc = Service.GameAccountService.GetUsrGameAccount();
            var usrThing = acc.thingDict[cfgThingId];
            // Progress is refreshed before the delegates and the highlight are built from
            // usrThing.
            usrThing.UpdateProgress(acc);
            var finishProgressFunc = FinishProgessFunc(cfgThingId, acc, usrThing);
            var requestHelpFunc = RequestHelpFunc(cfgThingId);
            PanelProgressVM.MinuteToFinishCallback minuteTofinishCallback = delegate
            {
                return usrThing.minutesToFinishProgress;
            };
            var highlight = ShouldHighlight(cfgThingId, acc);
            PanelProgressVM.AccelerateCallback accelerateCallback = delegate
            {
                return PanelAccelerateVM.Create(Language.Get("Researching") + " " + Language.Get(usrThing.cfgThing.name), finishProgressFunc, minuteTofinishCallback, true, true, highlight, ThingType.TechSpeedUp, usrThing, u => u.progress, u => u.timeToFinishProgress, usrThing.minutesToFinishProgress);
            };

            var showHelpButton = false;
            // The help button is hidden if this thing's help hash is already in the account's help
            // hashes. Otherwise it is shown only when the account has a non-empty allianceId and
            // that alliance exists in the repository.
            if (acc.helpHashes.Contains(usrThing.HelpHash()))
                showHelpButton = false;
            else if (acc.allianceId != string.Empty)
            {
                var alliance = RepositoryDao<Model.Multiplayer.UsrAlliance>.Get(acc.allianceId);
                if (alliance != null)
                    showHelpButton = true;
            }

            // This id must stay in step with the lookup in RequestHelpFunc.
            return PanelProgressVM.Create("Research" + usrThing.cfgThingId, usrThing.cfgThing.name, Service.FarmService.GetProgressVerb(usrThing), true, showHelpButton, highlight, finishProgressFunc, requestHelpFunc, accelerateCallback, minuteTofinishCallback, usrThing, u => u.progress, u => u.timeToFinishProgress);
        }
    }
}

/*
 * Presents one mail as a list entry: UpdateContent takes the mail from its parameters, builds the
 * sender's player icon and one reward icon for each recognised entry in the mail's thing stack,
 * then picks title and content text by matching the raw subject against known templates. Detail
 * either asks SubMapService for a spy report or opens the mail detail panel directly. A spy report
 * that names a stage opens an encounter panel, and that panel's view model is kept in popupVm so
 * Dispose can close it along with this entry. Every property setter goes through SetProperty so
 * bound views see each change.
 */
using System.Collections.Generic;
using Humanizer;
using Model;
using Model.Item;
using Model.Game;
using Model.Atlas;
using Model.Multiplayer;
using Model.SubMap;

using Service;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace ViewModel
{
	[ViewModel(typeof(View.MailEntryView))]
	public class MailEntryVM : BaseVM
	{
        public class Parameters
        {
            public UsrMail usrMail;
        }

        /// <summary>
        /// These placeholder texts stay on screen if UpdateContent is never called or returns early
        /// because the mail is null.
        /// </summary>
        private string _title = "title";
        private string _content = "content";
        private string _time = string.Empty;
        private PlayerIconVM.Parameters _playerIcon;
        private UsrMail _usrMail;
        /// <summary>
        /// UpdateContent fills this list in place rather than assigning a new one, so the setter
        /// never fires for it and the change is announced by hand afterwards.
        /// </summary>
        private List<ThingIconVM.Parameters> _rewardVms = new List<ThingIconVM.Parameters>();
        /// <summary>
        /// Holds only the most recent encounter panel opened from a spy report, and stays null for
        /// every other path.
        /// </summary>
        private BaseVM popupVm;

        public MailEntryVM(VMBundle parameterBundle = null) : base()
        {
            // Without a bundle the entry keeps its placeholder values until UpdateContent is
            // called from outside.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, () => content); }
        }

        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }

        public PlayerIconVM.Parameters playerIcon
        {
            get { return _playerIcon; }
            set { SetProperty(ref _playerIcon, value, () => playerIcon); }
        }

        public UsrMail usrMail
        {
            get { return _usrMail; }
            set { SetProperty(ref _usrMail, value, () => usrMail); }
        }

        public List<ThingIconVM.Parameters> rewardVms
        {
            get { return _rewardVms; }
            set { SetProperty(ref _rewardVms, value, () => rewardVms); }
        }

        public override void Dispose()
        {
            // Closing the popup here means an encounter panel opened from this entry does not
            // outlive it.
            if (popupVm != null)
                popupVm.Close();

            base.Dispose();
        }

        public void Detail()
        {
            // Only a spy mail with a non-empty string parameter goes through the server lookup;
            // every other mail, including a spy mail whose parameter is empty, opens the detail
            // panel straight away.
            if (usrMail.mailType == MailType.SpyInfo && usrMail.stringParam != string.Empty)
                SubMapService.GetUsrSpyInfo(usrMail.stringParam, GetUsrSpyInfoCallback);
            else
                PanelMailDetailVM.Create(usrMail);
        }

        /// <summary>
        /// Handles the spy lookup result in order: a failure shows the service's status text; a
        /// report with a spyId opens the encounter panel for its user stage, or offers to delete
        /// the mail when there is no stage; a report with only a config entity opens that entity's
        /// stage; a report with neither does nothing.
        /// </summary>
        private void GetUsrSpyInfoCallback(bool status, UsrSpyInfo usrSpyInfo)
        {
            if (!status)
            {
                MessageVM.CreateMessage(
                    "Error",
                    SubMapService.status,
                    "OK",
                    null
                );
                return;
            }

            if (usrSpyInfo.spyId != string.Empty)
            {
                if (usrSpyInfo.usrStageId != string.Empty)
                    popupVm = PanelEnemyEncounteredSubmapVM.Create(string.Empty, usrSpyInfo.usrStageId, string.Empty, usrMail.repoId);
                else
                    MessageVM.CreateMessage(
                        "Info",
                        "This fleet is not guarded by any defensive force",
                        "OK",
                        null,
                        "Delete",
                        (EventDelegate.Callback)(() =>
                        {
                            // Deleting goes through MailService.Read with its second argument set
                            // to true, and only a failure is reported back, by ReadCallback.
                            DeleteMail(usrMail.repoId);
                        })
                    );
            }
            else if (usrSpyInfo.cfgEntityId != string.Empty)
            {
                var cfgEntity = RepositoryDao<CfgEntity>.Get(usrSpyInfo.cfgEntityId);
                // The stage comes from the first cell of the config entity, and the mail's repoId
                // is passed along to the panel.
                popupVm = PanelEnemyEncounteredSubmapVM.Create(cfgEntity.cells[0].cfgStageId, string.Empty, usrSpyInfo.cfgEntityId, usrMail.repoId);
            }
        }

        private void DeleteMail(string usrMailId)
        {
            MailService.Read(usrMailId, true, ReadCallback);
        }

        /// <summary>
        /// A successful read is silent; the user sees a message only when the call fails.
        /// </summary>
        private void ReadCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage(
                    "Error",
                    MailService.status,
                    "OK",
                    null
                );
                return;
            }
        }

        /// <summary>
        /// The parameters are left empty, so usrMail is null and the entry keeps its placeholder
        /// texts until UpdateContent is called again.
        /// </summary>
        public static MailEntryVM Create()
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameterBundle.Write(parameters);
            return CreateViewModel<MailEntryVM>(parameterBundle);
        }

		public void UpdateContent(Parameters parameters)
		{
            // The mail is assigned before the null check, so passing a null mail clears it but
            // leaves the title, content, icon and rewards from the previous mail.
            usrMail = parameters.usrMail;

            if (usrMail == null)
                return;

            UsrInfo senderInfo = usrMail.senderInfo;

            // A sender level of 0 is shown as an empty label instead of "0".
            playerIcon = new PlayerIconVM.Parameters()
            {
                playerId = senderInfo.playerId,
                level = senderInfo.level == 0 ? string.Empty : senderInfo.level.ToString(),
                icon = senderInfo.icon,
                iconType = PlayerIconVM.IconType.Player
            };
            OnPropertyChanged(() => playerIcon);

            // Clearing first stops a reused entry from keeping rewards from an earlier mail.
            _rewardVms.Clear();

            time = Helpers.TimeElapse(TimeService.TimeElapsed(usrMail.createdAt));

            if (usrMail.thingStack != null)
            {
                foreach (var kvp in usrMail.thingStack)
                {
                    // Each key is tried first as an item config and then as a modifier config; a
                    // key that matches neither adds no icon. Amounts use Humanizer's ToMetric, so
                    // 1500 shows as "1.5k".
                    CfgThing cfgThing = ItemService.GetCfgThingByCfgId(kvp.Key);

                    if (cfgThing != null)
                    {
                        _rewardVms.Add(new ThingIconVM.Parameters()
                        {
                            icon = cfgThing.icon,     
                            stackOverride = kvp.Value.ToMetric()
                        });

                        continue;
                    }

                    CfgModifier cfgModifier = RepositoryDao<CfgModifier>.Get(kvp.Key);

                    if (cfgModifier != null)
                    {
                        _rewardVms.Add(new ThingIconVM.Parameters()
                        {
                            icon = cfgModifier.icon,
                            stackOverride = kvp.Value.ToMetric()
                        });

                        continue;
                    }
                }
            }
           
            OnPropertyChanged(() => rewardVms);

            // The subject is matched as the untranslated template text. A matching case localises
            // it through Language.Get and fills its placeholders from the mail's parameters; any
            // other subject is shown raw.
            switch (usrMail.subject)
            {
                case "You are the {0} player in {1}":
					// integerParam holds a zero-based rank as a string, so "0" becomes 1 and is
					// shown as "1st"; int.Parse throws if the text is not a number.
					int rank = int.Parse(usrMail.integerParam) + 1;
                    title = string.Format(Language.Get(usrMail.subject), rank.AddOrdinal(), MapService.GetCfgPlanet(usrMail.stringParam).name);
                    content = Language.Get(usrMail.body);
                    break;
                case "Event {0} will start at {1}":
                    string id = usrMail.stringParam;
                    CfgSchedule cfgSchedule = MapService.GetCfgSchedule(id);
                    // The event's start time is converted to local time by TimeService before it
                    // is formatted into the title.
                    title = string.Format(Language.Get(usrMail.subject), cfgSchedule.name, TimeService.ToLocalTime(usrMail.timeParam).ToString());
                    content = Language.Get(usrMail.body);
                    break;
                case "Buff of {0} expired":
                    CfgPlanet cfgPlanetBuff = MapService.GetCfgPlanet(usrMail.stringParam);
                    title = string.Format(Language.Get(usrMail.subject), cfgPlanetBuff.name);
                    content = string.Format(Language.Get(usrMail.body), cfgPlanetBuff.name);
                    break;
                case "Server maintenance at [00ff00]{0}[-]":
                    title = string.Format(Language.Get(usrMail.subject), usrMail.timeParam.ToLocalTime());
                    // The maintenance body receives the local time as its first value and
                    // integerParam as its second.
                    content = string.Format(Language.Get(usrMail.body), usrMail.timeParam.ToLocalTime(), usrMail.integerParam);
                    break;
                case "In-App Purchase Package":
                    var iapPackage = IapService.GetCfgIapPackage(usrMail.cfgRewardBundleId);
                    title = Language.Get(usrMail.subject);
                    // If the package id is not found, the raw body is shown without localisation.
                    if (iapPackage != null)
                    {
                        content = string.Format(Language.Get("Please receive your In-app purchase of {0}."), Language.Get(iapPackage.title));
                    }
                    else
                    {
                        content = usrMail.body;
                    }
                    break;
                default:
                    title = usrMail.subject;
                    content = usrMail.body;
                    break;
            }
		}
	}
}

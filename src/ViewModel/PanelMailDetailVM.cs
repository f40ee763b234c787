/*
 * Builds the detail popup for a single mail. UpdateContent chooses a layout from the mail's
 * untranslated subject key, which it uses as the mail kind, and fills the bound text, player icon
 * and reward icons from config lookups. The Delete, Save and Reward actions all end in
 * MailService.Read, and its callback then opens any pending reward bundle and closes the popup.
 * The mail passed to Create is stored in usrMail, and the action methods later read its id from
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Humanizer;
using Model;
using Model.Atlas;
using Model.Game;
using Service;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelMailDetailView))]
    public class PanelMailDetailVM : PopupVM
    {
        /// <summary>
        /// Payload carried through a VMBundle from Create to the constructor.
        /// </summary>
        public class Parameters
        {
            public UsrMail usrMail;
        }

        /// <summary>
        /// With no bundle, the properties keep their placeholder defaults, such as "title" and
        /// "level".
        /// </summary>
        public PanelMailDetailVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        private string _name = string.Empty;
        /// <summary>
        /// Every bound property below stores its value through SetProperty, with a lambda that
        /// names the property.
        /// </summary>
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _time = string.Empty;
        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }

        private string _level = "level";
        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        private string _content = "content";
        public string content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, () => content); }
        }

        private string _icon = "icon";
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private ThingIconVM.Parameters[] _thingIcons;
        public ThingIconVM.Parameters[] thingIcons
        {
            get { return _thingIcons; }
            set { SetProperty(ref _thingIcons, value, () => thingIcons); }
        }

        private bool _expired;
        public bool expired
        {
            get { return _expired; }
            set { SetProperty(ref _expired, value, () => expired); }
        }

        private bool _unread;
        public bool unread
        {
            get { return _unread; }
            set { SetProperty(ref _unread, value, () => unread); }
        }

        private bool _rewards;
        public bool rewards
        {
            get { return _rewards; }
            set { SetProperty(ref _rewards, value, () => rewards); }
        }

        private bool _rewardBtn;
        public bool rewardBtn
        {
            get { return _rewardBtn; }
            set { SetProperty(ref _rewardBtn, value, () => rewardBtn); }
        }

        private bool _delete;
        public bool delete
        {
            get { return _delete; }
            set { SetProperty(ref _delete, value, () => delete); }
        }

        private PlayerIconVM.Parameters _playerIcon;
        public PlayerIconVM.Parameters playerIcon
        {
            get { return _playerIcon; }
            set { SetProperty(ref _playerIcon, value, () => playerIcon); }
        }

        private UsrMail _usrMail;
        public UsrMail usrMail
        {
            get { return _usrMail; }
            set { SetProperty(ref _usrMail, value, () => usrMail); }
        }

        /// <summary>
        /// Passes true as the second argument to Read, like Reward; Save passes false.
        /// </summary>
        public void Delete()
        {
            MailService.Read(usrMail.id, true, ReadCallback);
        }

        /// <summary>
        /// Shared completion handler for Delete, Save and Reward. A failed status only shows an
        /// error message. Whatever the status, it then asks ItemService for a reward bundle and
        /// opens the rewards panel only if there is one, and it always ends by fading out and
        /// closing the popup.
        /// </summary>
        private void ReadCallback(bool status)
        {
            if (status == false)
            {
                MessageVM.CreateMessage("Error", MailService.status, "OK", null, false, string.Empty, null, false, true);

            }
            UsrRewardBundle usrRewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
            if (usrRewardBundle != null)
            {
                PanelRewardsVM.CreateIfNone(usrRewardBundle, string.Empty);
            }
            FadeOutNClose();
        }

        public void Save()
        {
            MailService.Read(usrMail.id, false, ReadCallback);
        }

        public void Reward()
        {
            MailService.Read(usrMail.id, true, ReadCallback);
        }

        /// <summary>
        /// Packs the mail into Parameters inside a VMBundle, the form the constructor reads back
        /// with Read&lt;Parameters&gt;.
        /// </summary>
        public static PanelMailDetailVM Create(UsrMail kUsrMail)
        {
            var vmBundle = new VMBundle();
            var param = new Parameters {usrMail = kUsrMail};
            vmBundle.Write(param);
            return CreateViewModel<PanelMailDetailVM>(vmBundle);
        }

        /// <summary>
        /// integerParam holds a zero-based rank and Int32.Parse throws if it is not an integer. For
        /// rank 0 the title gets AddOrdinal(1) and the planet name taken from stringParam.
        /// </summary>
        private void UpdateRankMail()
        {
            var usrInfo = usrMail.senderInfo;
            int rank = Int32.Parse(usrMail.integerParam);
            name = usrInfo.name;
            CfgPlanet cfgPlanet = Service.MapService.GetCfgPlanet(usrMail.stringParam);
            title = string.Format(Language.Get(usrMail.subject), Helpers.AddOrdinal(rank + 1), cfgPlanet.name);
            content = Language.Get(usrMail.body);
            // Reward lines are added only when the rank indexes the planet's cfgRewardValIds. With
            // 3 ids, ranks 0 to 2 list attributes, while rank 3 or -1 leaves only the translated
            // body.
            if (cfgPlanet.cfgRewardValIds.Length > rank && rank >= 0)
            {
                var cfgRewardVal = MapService.GetCfgRewardVal(cfgPlanet.cfgRewardValIds[rank]);
                foreach (var item in cfgRewardVal.vals)
                {
                    content += string.Format ("\n{0}{1}", FarmService.GetAttributeName(item.Key), FarmService.FormatAttributeColored(item.Key, item.Value));
                }
                // The expiry uses the "hh:mmtt, dd/MM" pattern, a 12-hour clock with an AM/PM
                // marker followed by day and month.
                content += "\n\n" + string.Format(Language.Get("The above effect will be expired at {0}."), TimeService.ToLocalTime(usrMail.timeParam).ToString("hh:mmtt, dd/MM"));
            }
        }

        /// <summary>
        /// Both subject and body are formatted with the planet name. The rank from integerParam
        /// only chooses which reward values are listed beneath them.
        /// </summary>
        private void UpdateRemoveBuffMail()
        {
            var usrInfo = usrMail.senderInfo;
            name = usrInfo.name;
            CfgPlanet cfgPlanet = Service.MapService.GetCfgPlanet(usrMail.stringParam);
            title = string.Format(Language.Get(usrMail.subject), cfgPlanet.name);
            content = string.Format(Language.Get(usrMail.body), cfgPlanet.name);
            int rank = Int32.Parse(usrMail.integerParam);

            if (cfgPlanet.cfgRewardValIds.Length > rank && rank >= 0)
            {
                var cfgRewardVal = MapService.GetCfgRewardVal(cfgPlanet.cfgRewardValIds[rank]);
                foreach (var item in cfgRewardVal.vals)
                {
                    content += string.Format("\n{0}{1}", FarmService.GetAttributeName(item.Key), FarmService.FormatAttributeColored(item.Key, item.Value));
                }
                content += "\n\n" + string.Format(Language.Get("The above buffs were be expired."));
            }
        }

        /// <summary>
        /// Builds an event notice from the schedule named in stringParam. The title combines the
        /// schedule name with the start time taken from timeParam.
        /// </summary>
        void UpdateEventNoice()
        {
            var usrInfo = usrMail.senderInfo;
            var cfgDetailId = usrMail.stringParam;

            CfgSchedule cs = MapService.GetCfgSchedule(cfgDetailId);
            name = usrInfo.name;

            title = string.Format(
                Language.Get(usrMail.subject),
                cs.name,
                TimeService.ToLocalTime(usrMail.timeParam).ToString("hh:mmtt, dd/MM"));

            content = string.Empty;
            // Each planet adds a block that starts with a newline, so the content begins with a
            // blank line. Only the first reward value of each planet is shown, so each planet in
            // the schedule needs at least one entry in cfgRewardValIds.
            foreach (var cfgPlanetId in cs.planetIds)
            {
                CfgPlanet cp = MapService.GetCfgPlanet(cfgPlanetId);
                content += "\n" + string.Format("The top {0} player in {1} will have:", 1, cp.name);
                CfgRewardVal cfgRewardVal = MapService.GetCfgRewardVal(cp.cfgRewardValIds[0]);
                
                foreach (var item in cfgRewardVal.vals)
                {
                    content += string.Format("\n{0}{1}", FarmService.GetAttributeName(item.Key), FarmService.FormatAttributeColored(item.Key, item.Value));
                }
                content += "\n";
            }
        }

        /// <summary>
        /// A null mail returns right away, and every property except usrMail keeps its earlier
        /// value.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            usrMail = parameters.usrMail;
            if (usrMail == null)
                return;

            var usrInfo = usrMail.senderInfo;
            var acc = GameAccountService.GetUsrGameAccount();

            playerIcon = new PlayerIconVM.Parameters
            {
                playerId = usrInfo.playerId,
                level = usrInfo.level == 0 ? string.Empty : usrInfo.level.ToString(),
                icon = usrInfo.icon,
                iconType = PlayerIconVM.IconType.Player
            };

            // The subject is matched as the raw key before translation, so these cases only fire
            // when the subject text matches exactly.
            switch (usrMail.subject)
            {
                case "You are the {0} player in {1}":
                    UpdateRankMail();
                    break;

                case "Event {0} will start at {1}":
                    UpdateEventNoice();
                    break;

                case "Buff of {0} expired":
                    UpdateRemoveBuffMail();
                    break;

                case "Server maintenance at [00ff00]{0}[-]":
                    title = string.Format(Language.Get(usrMail.subject), usrMail.timeParam.ToLocalTime());
                    content = string.Format(Language.Get(usrMail.body),
                        usrMail.timeParam.ToLocalTime(), usrMail.integerParam);
                    break;

                case "Application to join Alliance":
                    title = Language.Get(usrMail.subject);
                    content = string.Format(Language.Get(usrMail.body), usrMail.stringParam); 
                    break;

                case "In-App Purchase Package":
                    // When the package is not found, the raw body is shown without translation.
                    CfgIapPackage cfgIapPackage = Service.IapService.GetCfgIapPackage(usrMail.cfgRewardBundleId);
                    title = Language.Get(usrMail.subject);
                    if (cfgIapPackage != null)
                        content = string.Format(Language.Get("Please receive your In-app purchase of {0}."), Language.Get(cfgIapPackage.title));
                    else
                        content = usrMail.body;
                    break;

                default:
                    // Falls back to the raw text when no translation exists, so the title reads
                    // "sender:subject".
                    title = string.Format("{0}:{1}", usrInfo.name, Language.Has(usrMail.subject) ? Language.Get(usrMail.subject) : usrMail.subject);
                    content = Language.Has(usrMail.body) ? Language.Get(usrMail.body) : usrMail.body;
                    break;
            }

            time = TimeService.ToLocalTime(usrMail.sendTime).ToString();

            // Compares local DateTime.Now with expiredTime as stored on the mail.
            expired = System.DateTime.Now > usrMail.expiredTime;

            // System game mails and alliance messages keep read state in the account's readMailIds
            // list; other mails carry it in their own status.
            if (usrMail.mailType == MailType.SystemGameMail || usrMail.mailType == MailType.AllianceMessage)
                unread = !acc.readMailIds.Contains(usrMail.id);
            else
                unread = usrMail.mailStatus == MailStatus.Unread;

            // A reward-bundle mail shows a claim button, is never shown as unread and cannot be
            // deleted from here.
            if (usrMail.cfgRewardBundleId != string.Empty)
            {
                rewardBtn = true;
                rewards = true;
                unread = false;
                CfgRewardBundle crb = MapService.GetCfgRewardBundle(usrMail.cfgRewardBundleId);
                List<ThingIconVM.Parameters> icons = new List<ThingIconVM.Parameters>();

                // Each currency gets an icon only when its amount is positive. "N0" adds group
                // separators, so 12500 shows as "12,500" in an English culture.
                if (crb.gemCount > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_gems1", stackOverride = crb.gemCount.ToString("N0") });
                if (crb.money > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_res_cash1", stackOverride = crb.money.ToString("N0") });
                if (crb.resource1 > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_res_power1", stackOverride = crb.resource1.ToString("N0") });
                if (crb.resource2 > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_res_metal1", stackOverride = crb.resource2.ToString("N0") });
                if (crb.resource3 > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_res_dm1", stackOverride = crb.resource3.ToString("N0") });
                if (crb.vipPoint > 0)
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_vip1", stackOverride = crb.vipPoint.ToString("N0") });
                // Items and consumables carry a cfgThing with an empty stack text instead of an
                // icon name.
                foreach (var crbitem in crb.itemList)
                {
                    icons.Add(new ThingIconVM.Parameters { cfgThing = FarmService.GetCfgThing(crbitem), stackOverride = string.Empty, usrThing = null });
                }
                foreach (var crbstack in crb.consumableList)
                {
                    icons.Add(new ThingIconVM.Parameters { cfgThing = FarmService.GetCfgThing(crbstack), stackOverride = string.Empty, usrThing = null });

                }

                thingIcons = icons.ToArray();
                delete = false;
            }
            else if (usrMail.thingStack != null && usrMail.thingStack.Count > 0)
            {
                rewardBtn = false;
                rewards = true;
                List<ThingIconVM.Parameters> icons = new List<ThingIconVM.Parameters>();

                // Each key is looked up first as a CfgThing and then as a CfgModifier. Keys that
                // match neither are skipped. Humanizer's ToMetric shortens counts, so 1500 shows
                // as "1.5k".
                foreach (var item in usrMail.thingStack)
                {
                    CfgThing cfgThing = ItemService.GetCfgThingByCfgId(item.Key);
                    if (cfgThing != null)
                        icons.Add(new ThingIconVM.Parameters { icon = cfgThing.icon, stackOverride = item.Value.ToMetric() });
                    else
                    {
                        var cfgModifier = RepositoryDao<CfgModifier>.Get(item.Key);
                        if (cfgModifier != null)
                            icons.Add(new ThingIconVM.Parameters { icon = cfgModifier.icon, stackOverride = item.Value.ToMetric() });
                    }
                }

                thingIcons = icons.ToArray();
                delete = true;
            }
            else
            {
                // Plain mail with no rewards. thingIcons is not cleared in this branch.
                rewardBtn = false;
                rewards = false;
                delete = true;
            }
        }
    }
}

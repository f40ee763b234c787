/*
 * View model for the mission reward panel. UpdateContent sets the heading, falling back to a
 * localized Mission Completed when none is given, and the score, then turns the reward bundle into
 * icon parameters. Items and consumables are merged and grouped by id, so each thing appears once
 * with its count. A gems icon and then a money icon follow when those amounts are positive. The
 * reward chest sound plays on every construction, with or without a bundle.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Game;
using Service;

namespace ViewModel
{
    /// <summary>
    /// A mission's reward: a heading, the score, and one icon per reward with its count (items
    /// and consumables grouped by kind, then gems and money).
    /// </summary>
    [ViewModel(typeof(View.PanelRewardView))]
    public class PanelRewardVM : MainTopPopupVM
    {
        public class Parameters
        {
            public UsrRewardBundle usrRewardBundle;
            public string title;
            public string score;
        }

        public PanelRewardVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            AppVM.PlaySfx("sfx reward chest");
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }
        public string score { get { return _score; } private set { SetProperty(ref _score, value, () => score); } }
        public List<ThingIconVM.Parameters> thingIcons { get { return _thingIcons; } private set { SetProperty(ref _thingIcons, value, () => thingIcons); } }

        public static PanelRewardVM Create(UsrRewardBundle kUsrRewardBundle, string kTitle, string kScore)
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters { usrRewardBundle = kUsrRewardBundle, title = kTitle, score = kScore });
            return CreateViewModel<PanelRewardVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            title = string.IsNullOrEmpty(parameters.title) ? Language.Get("Mission Completed") : parameters.title;
            // A null score becomes an empty string so that the label always gets text.
            score = parameters.score ?? string.Empty;

            var icons = new List<ThingIconVM.Parameters>();
            var bundle = parameters.usrRewardBundle;
            if (bundle != null)
            {
                var things = new List<string>();
                if (bundle.itemList != null) things.AddRange(bundle.itemList);
                if (bundle.consumableList != null) things.AddRange(bundle.consumableList);
                // GroupBy keeps the order in which ids first appear, items before consumables. For
                // example, items [a, a] and consumables [b, a] give a with x 3, then b with x 1.
                foreach (var group in things.GroupBy(e => e))
                {
                    var cfgThing = ItemService.GetCfgThingByCfgId(group.Key);
                    // Ids with no thing config are dropped together with their count.
                    if (cfgThing != null)
                    {
                        icons.Add(new ThingIconVM.Parameters { cfgThing = cfgThing, stackOverride = string.Format("x {0}", group.Count()) });
                    }
                }
                // Zero or negative amounts add no icon. Positive ones use group separators; for
                // example, 1500 gems shows as x 1,500 under an English culture.
                if (bundle.gemCount > 0L)
                {
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_gems1", stackOverride = string.Format("x {0:N0}", bundle.gemCount) });
                }
                if (bundle.money > 0L)
                {
                    icons.Add(new ThingIconVM.Parameters { icon = "icon_res_cash1", stackOverride = string.Format("x {0:N0}", bundle.money) });
                }
            }
            // Without a bundle the list is empty, but title and score are still set.
            thingIcons = icons;
        }

        private string _title = string.Empty;
        private string _score = string.Empty;
        private List<ThingIconVM.Parameters> _thingIcons = new List<ThingIconVM.Parameters>();
    }
}

/*
 * View model for the planet info panel, filled by UpdateContent from a planet config and an
 * optional user planet. With a user planet, the description shows its status, the icon name is
 * built from the status number, and each attribute in vals becomes a text row with icon, name and
 * colored value. Without one, the description is the config's system name and there are no rows.
 * Reward items come from the config's material ids, skipping ids with no thing config. Each list
 * is built whole, then assigned once.
 */
using System.Collections.Generic;
using Model;
using Model.Atlas;
using Service;

namespace ViewModel
{
    /// <summary>
    /// A planet's details from the galaxy map: its name and system, its current condition with
    /// the attribute changes it brings, and the materials that can be gathered there.
    /// </summary>
    [ViewModel(typeof(View.PanelPlanetInfoView))]
    public class PanelPlanetInfoVM : MainTopPopupVM
    {
        public class Parameters
        {
            public CfgPlanet cfgPlanet;
            public UsrPlanet usrPlanet;
        }

        public PanelPlanetInfoVM(VMBundle parameterBundle = null)
        {
            // Without a bundle every field stays empty, since there is no other path into
            // UpdateContent here.
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }
        public string desc { get { return _desc; } private set { SetProperty(ref _desc, value, () => desc); } }
        public string potentialReward { get { return _potentialReward; } private set { SetProperty(ref _potentialReward, value, () => potentialReward); } }
        public string icon { get { return _icon; } private set { SetProperty(ref _icon, value, () => icon); } }
        public List<RewardItemIconVM> rewardItems { get { return _rewardItems; } private set { SetProperty(ref _rewardItems, value, () => rewardItems); } }
        public TextEntryVM.Parameters[] textEntries { get { return _textEntries; } private set { SetProperty(ref _textEntries, value, () => textEntries); } }

        public void UpdateContent(Parameters parameters)
        {
            // cfgPlanet must be non-null, because its repoId, systemName and materials are read
            // without a check; usrPlanet may be null.
            var cfgPlanet = parameters.cfgPlanet;
            var usrPlanet = parameters.usrPlanet;

            title = MapService.GetPlanetName(cfgPlanet.repoId);
            potentialReward = Language.Get("Potential Rewards");

            var texts = new List<TextEntryVM.Parameters>();
            if (usrPlanet != null)
            {
                // The description reads the localized word Status, a colon, then the localized
                // status name.
                desc = string.Format("{0}: {1}", Language.Get("Status"), Language.Get(usrPlanet.status.ToString()));
                // The icon name takes the status enum's number; for example, a status valued 2
                // gives v8_weather_icon2.
                icon = string.Format("v8_weather_icon{0}", (int)usrPlanet.status);
                if (usrPlanet.vals != null)
                {
                    foreach (var val in usrPlanet.vals)
                    {
                        // There is one row per entry in vals, in vals' own order, each without a
                        // background.
                        texts.Add(new TextEntryVM.Parameters
                        {
                            bg = false,
                            icon = FarmService.GetAttributeIcon(val.Key),
                            statusName = FarmService.GetAttributeName(val.Key),
                            status = FarmService.FormatAttributeColored(val.Key, val.Value),
                        });
                    }
                }
            }
            else
            {
                // Without user state there is no weather icon, and textEntries ends up empty.
                desc = Language.Get(cfgPlanet.systemName);
                icon = string.Empty;
            }
            textEntries = texts.ToArray();

            var items = new List<RewardItemIconVM>();
            if (cfgPlanet.materials != null)
            {
                foreach (var material in cfgPlanet.materials)
                {
                    var cfgThing = ItemService.GetCfgThingByCfgId(material);
                    if (cfgThing != null)
                    {
                        var bundle = new VMBundle();
                        // The text is left empty and the thing's name goes into detail.
                        bundle.Write(new RewardItemIconVM.Parameters
                        {
                            cfgThing = cfgThing,
                            icon = cfgThing.icon,
                            text = string.Empty,
                            detail = cfgThing.name,
                        });
                        items.Add(new RewardItemIconVM(bundle));
                    }
                }
            }
            rewardItems = items;
        }

        private string _title = string.Empty;
        private string _desc = string.Empty;
        private string _potentialReward = string.Empty;
        private string _icon = string.Empty;
        private List<RewardItemIconVM> _rewardItems = new List<RewardItemIconVM>();
        private TextEntryVM.Parameters[] _textEntries = new TextEntryVM.Parameters[0];
    }
}

/*
 * Shows the detail popup for one tech-tree node: name, description, icon, a level fraction and a
 * progress ratio, plus one-line texts for the main attribute of the current and next level.
 * UpdateContent derives all of these from the node's configured thing and the player's owned copy,
 * which may be absent. Info and Research each open a further popup from the same node data and
 * keep it in popup so Dispose can close it.
 */
using View;
using ViewModel;
using Model.Item;
using Model.Farm;

namespace ViewModel
{
    [ViewModel(typeof(TechNodeDetailView))]
    public class TechNodeDetailVM : MainTopPopupVM
    {
        private string _name = "name";
        private string _level = "level";
        private string _currenntLevel = string.Empty;
        private string _nextLevel = string.Empty;
        private string _desc = "desc";
        private string _icon = "icon";

        private UsrThing _usrThing;
        private CfgTreeNode _cfgTreeNode;
        private CfgThing _cfgThing;
        private bool _highlight;
        private float _levelProgress;
        private bool _levelMaxed;

        /// <summary>
        /// Holds only the most recently opened child popup. Opening another replaces the reference,
        /// and Dispose closes just that one.
        /// </summary>
        private BaseVM popup;

        public class Parameters
        {
            public UsrThing usrThing;
            public CfgTreeNode cfgTreeNode;
            public bool highlight;
        }

        /// <summary>
        /// Without a bundle, the placeholder strings stay in place.
        /// </summary>
        public TechNodeDetailVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        public string currentLevel
        {
            get { return _currenntLevel; }
            set { SetProperty(ref _currenntLevel, value, () => currentLevel); }
        }

        public string nextLevel
        {
            get { return _nextLevel; }
            set { SetProperty(ref _nextLevel, value, () => nextLevel); }
        }

        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public UsrThing usrThing
        {
            get { return _usrThing; }
            set { SetProperty(ref _usrThing, value, () => usrThing); }
        }

        public CfgTreeNode cfgTreeNode
        {
            get { return _cfgTreeNode; }
            set { SetProperty(ref _cfgTreeNode, value, () => cfgTreeNode); }
        }

        public CfgThing cfgThing
        {
            get { return _cfgThing; }
            set { SetProperty(ref _cfgThing, value, () => cfgThing); }
        }

        public bool highlight
        {
            get { return _highlight; }
            set { SetProperty(ref _highlight, value, () => highlight); }
        }

        public float levelProgress
        {
            get { return _levelProgress; }
            set { SetProperty(ref _levelProgress, value, () => levelProgress); }
        }

        public bool levelMaxed
        {
            get { return _levelMaxed; }
            set { SetProperty(ref _levelMaxed, value, () => levelMaxed); }
        }

        public void Info()
        {
            VMBundle bundle = new VMBundle();
            PanelTechDetailVM.Parameters parameters = new PanelTechDetailVM.Parameters
            {
                cfgTreeNode = cfgTreeNode
            };
            bundle.Write(parameters);
            popup = CreateViewModel<PanelTechDetailVM>(bundle);
        }

        /// <summary>
        /// Closes the child popup before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (popup != null)
                popup.Close();
            base.Dispose();
        }


        /// <summary>
        /// Opens the research panel with the node, the owned copy (possibly null) and the highlight
        /// flag.
        /// </summary>
        public void Research()
        {
            VMBundle parameterBundle = new VMBundle();
            PanelCreateTechVM.Parameters parameters = new PanelCreateTechVM.Parameters
            {
                cfgTreeNode = cfgTreeNode,
                usrThing = usrThing,
                highlight = highlight
            };
            parameterBundle.Write(parameters);
            popup = CreateViewModel<PanelCreateTechVM>(parameterBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            cfgTreeNode = parameters.cfgTreeNode;
            usrThing = parameters.usrThing;
            cfgThing = cfgTreeNode.thing;
            highlight = parameters.highlight;

            name = cfgThing.name;
            // A missing owned copy counts as level 0. Example: level 2 with levelMax[0] of 5 gives
            // "2/5", levelMaxed false and levelProgress 0.4.
            int _level = usrThing == null ? 0 : usrThing.level;
            level = string.Format("{0}/{1}", _level, cfgThing.levelMax[0]);
            levelMaxed = _level == cfgThing.levelMax[0];
            // Levels are indexed from zero here, so the data for level n is at n - 1 and the data
            // for the next level is at n.
            CfgThingLevel currentCfgThingLevel = cfgThing.Level(_level - 1);
            // At level 0 nothing is researched yet, so the current line is blank.
            if (_level == 0)
            {
                currentLevel = string.Empty;
            }
            else if (currentCfgThingLevel != null)
            {
                // Only the first attribute whose key is not VarType.None is shown.
                foreach (var pair in currentCfgThingLevel.vals)
                {
                    if (pair.Key != Model.VarType.None)
                    {
                        currentLevel = string.Format("{0}: {1} {2}", Language.Get("current"),
                                                     Service.FarmService.GetAttributeName(pair.Key),
                                                     Service.FarmService.FormatAttributeUnColored(pair.Value));
                        break;
                    }
                }
            }
            // At the cap, the current line is rebuilt from the same level data and nextLevel is
            // not assigned, so it keeps its earlier value.
            if (_level == cfgThing.levelMax[0])
            {
                foreach (var pair in currentCfgThingLevel.vals)
                {
                    if (pair.Key != Model.VarType.None)
                    {
                        currentLevel = string.Format("{0}: {1} {2}", Language.Get("current"),
                                                     Service.FarmService.GetAttributeName(pair.Key),
                                                     Service.FarmService.FormatAttributeUnColored(pair.Value));
                        break;
                    }
                }
            }
            else
            {
                // Below the cap, e.g. at level 2, the next line comes from Level(2), which holds
                // the data for level 3.
                CfgThingLevel nextCfgThingLevel = cfgThing.Level(_level);
                foreach (var pair in nextCfgThingLevel.vals)
                {
                    if (pair.Key != Model.VarType.None)
                    {
                        nextLevel = string.Format("{0}: {1} {2}", Language.Get("next level"),
                                                  Service.FarmService.GetAttributeName(pair.Key),
                                                  Service.FarmService.FormatAttributeUnColored(pair.Value));
                        break;
                    }
                }
            }
            desc = cfgThing.desc;
            icon = cfgThing.icon;
            // The casts to float avoid integer division, so 2/5 gives 0.4 rather than 0.
            levelProgress = (float)_level / (float)cfgThing.levelMax[0];
        }
    }
}

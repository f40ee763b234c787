/*
 * Represents one node in the tech tree, showing the name, icon, a level label, progress, and
 * whether the node is being upgraded. If the player owns the tech, it listens to that item's
 * level. If not, it listens to the account's thing dictionary until the item appears, then
 * switches to the item and drops the account listener. Upgrade centres the tree on the node and
 * opens either the research panel or the detail popup, which Dispose and UpdateProgress can close.
 */
using ViewModel;
using Model;
using Model.Item;
using Model.Farm;
using Model.Game;

namespace ViewModel
{
    [ViewModel(typeof(View.TechNodeView))]
    public class TechNodeVM : BaseVM
    {
        private string _name = "name";
        private float _progress;
        private string _level = string.Empty;
        private string _bg = "bg";
        private string _icon = "icon";
        private PanelTechTreeVM _techTreeVm;
        private UsrThing _usrThing;
        private CfgTreeNode _cfgTreeNode;
        private CfgThing _cfgThing;
        private bool _researching;
        private bool _highlight;
        private BaseVM popup;

        public class Parameters
        {
            public PanelTechTreeVM techTreeVm;
            public UsrThing usrThing;
            public CfgTreeNode cfgTreeNode;
            public bool highlight;
        }

        public TechNodeVM(VMBundle parameterBundle = null) : base(null)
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

        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        public string bg
        {
            get { return _bg; }
            set { SetProperty(ref _bg, value, () => bg); }
        }

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public PanelTechTreeVM techTreeVm
        {
            get { return _techTreeVm; }
            set { SetProperty(ref _techTreeVm, value, () => techTreeVm); }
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

        public bool researching
        {
            get { return _researching; }
            set { SetProperty(ref _researching, value, () => researching); }
        }

        public bool highlight
        {
            get { return _highlight; }
            set { SetProperty(ref _highlight, value, () => highlight); }
        }

        /// <summary>
        /// Handler returned by the account binding, kept so UpdateProgress can remove it once the
        /// item is found.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler accHandler;
        public void UpdateContent(Parameters parameters)
        {
            // Drops bindings from an earlier call, so a reused node does not react to its old
            // item.
            ClearBindings();
            techTreeVm = parameters.techTreeVm;
            usrThing = parameters.usrThing;
            highlight = parameters.highlight;

            cfgTreeNode = parameters.cfgTreeNode;
            cfgThing = cfgTreeNode.thing;
            icon = cfgThing.icon;

            if (usrThing != null)
            {
                Bind(usrThing, u => u.level, UpdateProgress);
                UpdateProgress();
            }
            else
            {
                // An unowned tech shows level 0 against the cap, e.g. "0/10", until the account
                // gains the item.
                level = string.Format("0/{0}", cfgThing.levelMax[0]);
                var account = Service.GameAccountService.GetUsrGameAccount();
                accHandler += Bind(account, g => g.thingDict, UpdateProgress);
            }
            name = cfgThing.name;
        }

        void UpdateProgress()
        {
            // Entered from the account binding on a dictionary change. It looks the tech up by
            // repoId, and while the tech is still absent, nothing changes.
            if (usrThing == null)
            {
                var account = Service.GameAccountService.GetUsrGameAccount();
                if (account.thingDict.ContainsKey(cfgThing.repoId))
                {
                    usrThing = account.thingDict[cfgThing.repoId];
                    Bind(usrThing, u => u.level, UpdateProgress);
                    // From here on, level changes on the item drive the updates instead of account
                    // changes.
                    this.Unbind(account, accHandler);
                }
                else
                {
                    return;
                }
            }

            if (usrThing.levelMaxed)
            {
                // levelMaxed on the item decides the label. Progress still uses the ratio, e.g.
                // level 3 of 10 gives "3/10" and 0.3.
                level = "Max";
            }
            else
            {
                level = string.Format("{0}/{1}", usrThing.level, cfgThing.levelMax[0]);
            }
            progress = (float)usrThing.level / (float)cfgThing.levelMax[0];
            // researching is true only while the item's status is Upgrading.
            researching = (usrThing.status == BuildingStatus.Upgrading);

            // Runs on every progress update, so any open popup is closed as soon as the item is
            // not upgrading.
            if (!researching && popup != null)
            {
                if(popup!=null) popup.Close();
            }
        }

        public void Upgrade()
        {
            techTreeVm.SpringTo(this);
            
            // During an upgrade the research panel opens; otherwise the detail popup opens. Both
            // receive the same node, item and highlight flag.
            if (researching)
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
            else
            {
                VMBundle bundle = new VMBundle();
                TechNodeDetailVM.Parameters parameters = new TechNodeDetailVM.Parameters
                {
                    cfgTreeNode = cfgTreeNode,
                    usrThing = usrThing,
                    highlight = highlight
                };
                bundle.Write(parameters);
                popup = CreateViewModel<TechNodeDetailVM>(bundle);
            }

            // Cleared only after the popup has been given the flag, so the popup receives the
            // value from before this call.
            highlight = false;
        }

        public override void Dispose()
        {
            // Closes whichever popup was opened last, before base disposal.
            if (popup != null)
                popup.Close();
            base.Dispose();
        }

        /// <summary>
        /// Wraps the arguments in a bundle so the constructor runs UpdateContent with them.
        /// </summary>
        public static TechNodeVM Create(PanelTechTreeVM kTechTreeVm, UsrThing kUsrThing, CfgTreeNode kCfgTreeNode, bool kHighlight)
        {
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters
            {
                techTreeVm = kTechTreeVm,
                usrThing = kUsrThing,
                cfgTreeNode = kCfgTreeNode,
                highlight = kHighlight
            };
            bundle.Write(parameters);
            return CreateViewModel<TechNodeVM>(bundle);
        }
    }
}

/*
 * Shows the result of a forge. The constructor fills the name, icon and description from the
 * reward bundle passed to Create.
 */
using UnityEngine;
using Model.Game;
using View;
using Model.Item;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(PanelForgeResultView))]
    public class PanelForgeResultVM : MainTopPopupVM {

        /// <summary>
        /// Bundle payload carrying the reward bundle from Create to the constructor.
        /// </summary>
        public class Parameters
        {
            public UsrRewardBundle usrRewardBundle;
        }

        private UsrRewardBundle _usrRewardBundle;
        /// <summary>
        /// Placeholder text that stays on screen if no modifier in the bundle resolves.
        /// </summary>
        private string _name = "name";
        private string _desc = "desc";
        private string _icon = "icon";

        public string name{
            get{ return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public string desc
        {
            get{ return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string icon
        {
            get{ return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public UsrRewardBundle usrRewardBundle{
            get{ return _usrRewardBundle; }
            set{ SetProperty(ref _usrRewardBundle , value , ()=> usrRewardBundle); }
        }

        public static PanelForgeResultVM Create(UsrRewardBundle usrRewardBundle)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters parameter = new Parameters()
            {
                usrRewardBundle = usrRewardBundle
            };
            vmBundle.Write(parameter);
            return CreateViewModel<PanelForgeResultVM>(vmBundle);
        }

        public PanelForgeResultVM (VMBundle parameterBundle = null )
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// For each modifier id in the bundle, looks up the owned modifier and then its config.
        /// Each hit overwrites the icon, name and description, so with several modifiers the last
        /// one found is shown; ids with no owned modifier are skipped.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            this.usrRewardBundle = parameters.usrRewardBundle;
            for (int i = 0; i < this.usrRewardBundle.modifierList.Count; i++)
            {
                UsrModifier m = RepositoryDao<UsrModifier>.Get(this.usrRewardBundle.modifierList[i]);
                if (m != null)
                {
                    CfgModifier cfg = RepositoryDao<CfgModifier>.Get(m.cfgModifierId);
                    icon = cfg.icon;
                    name = cfg.desc;
                    desc = m.Desc(true);
                }
            }
        }
    }
}

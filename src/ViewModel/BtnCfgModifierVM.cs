/*
 * Holds the display state of one modifier slot button for BtnCfgModifierView, with each property
 * reporting its changes through SetProperty. The constructor reads a Parameters object from a
 * VMBundle and passes it to UpdateContent, which either fills the name, icon and description from
 * a stored CfgModifier or shows a prompt. Pick opens a chooser popup for the slot, and Dispose
 * closes that popup before the base cleanup.
 */
using Model;
using Model.Item;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(BtnCfgModifierView))]
    public class BtnCfgModifierVM : BaseVM
    {
        /// <summary>
        /// Carries the slot data through a VMBundle into the constructor, which hands it to
        /// UpdateContent.
        /// </summary>
        public class Parameters
        {
            public string cfgModifierId;
            public ModifierType modifierType;
            public int slotIndex;
        }

        private string _cfgModifierId = string.Empty;
        public string cfgModifierId {
            get { return _cfgModifierId; }
            set { SetProperty(ref _cfgModifierId, value, () => cfgModifierId); }
        }

        /// <summary>
        /// This starting value lasts only until UpdateContent runs, since both of its branches
        /// assign icon.
        /// </summary>
        private string _icon = "icon";
        public string icon {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private string _name = string.Empty;
        public string name {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        private string _desc = string.Empty;
        public string desc {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        private ModifierType _modifierType;
        public ModifierType modifierType {
            get { return _modifierType; }
            set { SetProperty(ref _modifierType, value, () => modifierType); }
        }

        private int _slotIndex;
        public int slotIndex {
            get { return _slotIndex; }
            set { SetProperty(ref _slotIndex, value, () => slotIndex); }
        }

        /// <summary>
        /// Set only when an id is given, so after a later empty-id update it still holds the
        /// earlier record.
        /// </summary>
        private CfgModifier cfgModifier;

        private bool _isSupport;
        public bool isSupport {
            get { return _isSupport; }
            set { SetProperty(ref _isSupport, value, () => isSupport); }
        }

        /// <summary>
        /// Kept so that Dispose can close the chooser opened by Pick.
        /// </summary>
        private BaseVM popup;

        /// <summary>
        /// Without a bundle, every property keeps its field default and UpdateContent is not
        /// called.
        /// </summary>
        public BtnCfgModifierVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public void Pick()
        {
            popup = PanelChooseModifiersVM.Create(modifierType, slotIndex);
        }

        /// <summary>
        /// A fresh Parameters has a null id, slotIndex 0 and the enum's default value, so
        /// UpdateContent takes the prompt branch.
        /// </summary>
        public static BtnCfgModifierVM Create()
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameterBundle.Write(parameters);
            return BaseVM.CreateViewModel<BtnCfgModifierVM>(parameterBundle);
        }

        #region life cycle

        /// <summary>
        /// The popup is closed and cleared before base disposal, so a second Dispose call skips it.
        /// </summary>
        public override void Dispose()
        {
            if (popup != null)
            {
                popup.Close();
                popup = null;
            }
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// Each assignment goes through its property setter, so the view is notified of changed
        /// values.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            this.cfgModifierId = parameters.cfgModifierId;
            this.modifierType = parameters.modifierType;
            this.slotIndex = parameters.slotIndex;
            // Only a non-empty id selects a part; a null id is treated like an empty one.
            // A null or empty id clears the icon and shows a prompt chosen by modifierType.
            if (!string.IsNullOrEmpty(this.cfgModifierId))
            {
                cfgModifier = RepositoryDao<CfgModifier>.Get(cfgModifierId);
                icon = cfgModifier.iconShard;
                name = cfgModifier.name;
                desc = cfgModifier.Desc(true);
            }
            else
            {
                icon = string.Empty;
                // Support gets its own prompt, while Atk and any other type share the default one.
                switch (modifierType)
                {
                    case ModifierType.Atk:
                    default:
                        name = string.Empty;
                        desc = "Choose a part";
                        break;
                    case ModifierType.Support:
                        name = string.Empty;
                        desc = "Choose a supporting part";
                        break;
                }
            }
        }
    }
}

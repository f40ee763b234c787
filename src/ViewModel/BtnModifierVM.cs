/*
 * A view model for one modifier button, bound to BtnModifierView, whose setters all route through
 * the base SetProperty. UpdateContent copies a Parameters object into the id, stack and slot, then
 * looks up the modifier config to fill the name, icon, description and count text. Choose hands
 * the chosen modifier and slot to an open forge panel and then closes an open modifier chooser.
 * Create builds one from a bundle holding default Parameters.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Model.Item;
using Facebook.Unity;
using View;

namespace ViewModel
{
    [ViewModel(typeof(BtnModifierView))]
    public class BtnModifierVM : BaseVM
    {
        private string _cfgModifierId = string.Empty;
        private string _youHave;
        /// <summary>
        /// These placeholder texts stay shown until UpdateContent replaces them.
        /// </summary>
        private string _attribute = "attribute";
        private string _name = "name";
        private string _icon = "icon";
        private bool _empty;
        private int _stack;
        private int _slotIndex;

        /// <summary>
        /// With no bundle, no content is loaded and every field keeps its initial value.
        /// </summary>
        public BtnModifierVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string cfgModifierId
        {
            get { return _cfgModifierId; }
            set { SetProperty(ref _cfgModifierId, value, () => cfgModifierId); }
        }

        public string attribute
        {
            get { return _attribute; }
            set { SetProperty(ref _attribute, value, () => attribute); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        public string youHave
        {
            get { return _youHave; }
            set { SetProperty(ref _youHave, value, () => youHave); }
        }

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public bool empty
        {
            get
            {
                return _empty;
            }
            set
            {
                SetProperty(ref _empty, value, () => empty);
            }
        }

        public int stack
        {
            get
            {
                return _stack;
            }
            set
            {
                SetProperty(ref _stack, value, () => stack);
            }
        }

        public int slotIndex
        {
            get
            {
                return _slotIndex;
            }
            set
            {
                SetProperty(ref _slotIndex, value, () => slotIndex);
            }
        }

        public void Choose()
        {
            // Only a panel that is not closed is taken, and each of the two panels may be absent,
            // so each step is skipped on its own.
            var vm = VMManager.ResolveSingle<PanelForgeEquipmentVM>(e => !e.closed);
            if (vm != null)
            {
                vm.Choose(cfgModifierId, slotIndex);
            }

            // The chooser is closed after the forge panel gets the choice, not before.
            var tt = VMManager.ResolveSingle<PanelChooseModifiersVM>(e => !e.closed);
            if (tt != null)
            {
                tt.Close();
            }
        }

        /// <summary>
        /// The Parameters written here keep their default fields: a null id and zero for both stack
        /// and slot.
        /// </summary>
        public static BtnModifierVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<BtnModifierVM>(bundle);
        }

        CfgModifier cfgModifier;
        public void UpdateContent(Parameters parameters)
        {
            cfgModifierId = parameters.cfgModifierId;
            stack = parameters.stack;
            slotIndex = parameters.slotIndex;

            // When no config matches, the texts are blanked and empty is set true, but youHave
            // keeps its previous value.
            cfgModifier = RepositoryDao<CfgModifier>.Get(cfgModifierId);
            if (cfgModifier != null)
            {
                name = cfgModifier.name;
                icon = cfgModifier.iconShard;
                attribute = cfgModifier.Desc(true);
                empty = false;
                // The format text goes through Language.Get before formatting, and N0 adds digit
                // grouping with no decimals, so a stack of 1200 gives "1,200" where the culture
                // groups with commas.
                youHave = string.Format(Language.Get("you have: {0:N0}"), stack);
            }
            else
            {
                name = string.Empty;
                icon = string.Empty;
                attribute = string.Empty;
                empty = true;
            }
        }

        public class Parameters
        {
            public string cfgModifierId;
            public int stack;
            public int slotIndex;
        }
    }
}

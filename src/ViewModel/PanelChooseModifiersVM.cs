/*
 * Builds the list of modifier consumables the player can put into one forge slot, filtered by
 * modifier type and counted from the account's inventory minus what the open forge panel already
 * holds in its other slots. Create packs the type and slot into a bundle, and the constructor
 * reads it back and runs UpdateContent. UpdateContent fills btnModifierList, then pairs its
 * entries into two-wide rows in rowList for the view. rowCount and noItem tell the view how many
 * rows to draw and whether anything is available.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelChooseModifiersView))]
	public class PanelChooseModifiersVM : BaseVM
	{
        /// <summary>
        /// Flat list of buttons in config order; it is rebuilt on every UpdateContent and then
        /// split into rowList.
        /// </summary>
        private List<BtnModifierVM.Parameters> _btnModifierList = new List<BtnModifierVM.Parameters>();
        /// <summary>
        /// Each entry is one row of exactly two button parameters, padded with an empty placeholder
        /// when the flat list has an odd count.
        /// </summary>
        public List<BtnModifierVM.Parameters[]> rowList = new List<BtnModifierVM.Parameters[]>();

        private Model.Game.UsrGameAccount acc;

        private ModifierType _modifierType;
        public ModifierType modifierType
        {
            get { return _modifierType; }
            set { SetProperty(ref _modifierType, value, ()=>this.modifierType); }
        }

        private int _rowCount;
        public int rowCount
        {
            get { return _rowCount; }
            set { SetProperty(ref _rowCount, value, ()=>this.rowCount); }
        }

        private bool _noItem;
        public bool noItem
        {
            get { return _noItem; }
            set { SetProperty(ref _noItem, value, ()=>this.noItem); }
        }

        private int _slotIndex;
        public int slotIndex
        {
            get { return _slotIndex; }
            set { SetProperty(ref _slotIndex, value, ()=>this.slotIndex); }
        }

        public List<BtnModifierVM.Parameters> btnModifierList
        {
            get { return _btnModifierList; }
            set { SetProperty(ref _btnModifierList, value, () => this.btnModifierList); }
        }

        #region Constructors
        /// <summary>
        /// Without a bundle the lists stay empty; content is filled only when a Parameters object
        /// is present.
        /// </summary>
        public PanelChooseModifiersVM(VMBundle parameterBundle = null) : base( null )
        {
            // Read ViewModel Constructor Parameters
            if (parameterBundle != null)
            {
                UpdateContent( parameterBundle.Read<Parameters>() );
            }
        }

        public static PanelChooseModifiersVM Create( ModifierType kModifierType, int slotIndex )
        {
            var parameterBundle = new VMBundle();

            var param = new Parameters()
            {
                modifierType = kModifierType,
                slotIndex = slotIndex,
            };
            parameterBundle.Write( param );

            var result = BaseVM.CreateViewModel< PanelChooseModifiersVM >( parameterBundle );
            return result;
        }
        #endregion

        #region Methods

        public void UpdateContent( Parameters parameters )
        { 
            // Both lists are cleared first so that calling UpdateContent again replaces the
            // content rather than appending to it.
            btnModifierList.Clear();
            rowList.Clear();

            this.modifierType = parameters.modifierType;
            this.slotIndex = parameters.slotIndex;

            acc = Service.GameAccountService.GetUsrGameAccount();


            // Load from Cfgs
            IEnumerable<KeyValuePair<string, CfgModifier>> cfgConsumableDict = null;
            // Atk takes every modifier that is not Support, so it also includes types other than
            // Atk; every other type matches only itself.
            if (modifierType == ModifierType.Atk)
            {
                cfgConsumableDict = 
                    RepositoryDao<CfgModifier>
                    .GetAll()
                    .Where(e => e.Value.modifierType != ModifierType.Support);
            }
            else
            {
                cfgConsumableDict =
                    RepositoryDao<CfgModifier>
                    .GetAll()
                    .Where(e => e.Value.modifierType == this.modifierType);
            }

            // The open forge panel supplies the modifier chosen in each slot, which is used below
            // to reduce the available stacks.
            var forgeVM = VMManager.ResolveSingle<PanelForgeEquipmentVM>(e => ! e.closed);

            foreach (var kv in cfgConsumableDict)
            {
                var cfgModifier = kv.Value;
                if (acc.consumableDict.ContainsKey(cfgModifier.repoId))
                {
                    int stack = acc.consumableDict[cfgModifier.repoId];

                    // Each other slot holding this modifier uses one from the stack, while the
                    // slot being edited is skipped so its current pick stays selectable; e.g.
                    // owning 3, with slots [X, null, X] and slotIndex 2, leaves a stack of 2.
                    for (int i = 0; i < forgeVM.selectedCfgModifiers.Length; i++)
                    {
                        var cfgModifierId = forgeVM.selectedCfgModifiers[i];
                        if (cfgModifierId != null && cfgModifierId == cfgModifier.repoId)
                        {
                            if (i == this.slotIndex) continue;

                            stack--;
                        }
                    }

                    // Modifiers with nothing left after the other slots take theirs are not
                    // offered.
                    if (stack > 0)
                    {
                        btnModifierList.Add(new BtnModifierVM.Parameters( ) { cfgModifierId = cfgModifier.repoId, stack = stack, slotIndex = slotIndex });
                    }
                }
            }
            // The field is written directly so no change is raised before rowList is filled; the
            // notification is raised at the end of the method. E.g. 5 buttons give CeilToInt(2.5)
            // = 3 rows.
            _rowCount = Mathf.CeilToInt((float)btnModifierList.Count/2);
            this.noItem = btnModifierList.Count == 0;

            for (int r = 0; r < this.rowCount; r++)
            {
                var param = new BtnModifierVM.Parameters[2];
                for (int i = 0; i < 2; i++)
                {
                    int index = r * 2 + i;

                    if (btnModifierList.Count > index)
                    {
                        param[i] = btnModifierList[index];
                    }
                    else
                    {
                        // Past the end of the flat list, e.g. index 5 of 5 items, the row gets a
                        // placeholder with an empty id and a zero stack.
                        param[i] = new BtnModifierVM.Parameters() { cfgModifierId = string.Empty, stack = 0 };
                    }
                }
                this.rowList.Add(param);
            }
            OnPropertyChanged((() => rowCount));
        }
        #endregion

        public class Parameters
        {
            public ModifierType modifierType;
            public int slotIndex;
        }
    }
}

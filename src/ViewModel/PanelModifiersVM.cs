/*
 * Builds the row list for a panel that manages the modifier in one slot of a user ship.
 * UpdateContent reads the ship and slot, then picks one of two lists. If the slot is free, it
 * lists every account modifier whose type matches the slot as an equip row. If the slot is already
 * taken, it lists a single row that consumes a clear-modifier item. Each row carries a delegate
 * that asks for confirmation and then calls ShipService; on success the open panel found through
 * VMManager is closed. Create packs the parameters into a bundle that the constructor reads back.
 */
using System.Collections.Generic;
using View;
using Model;
using Model.Game;
using Service;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(PanelModifiersView))]
    public class PanelModifiersVM : BaseVM
    {
        private List<AccelerateRowVM.Parameters> _accelerateRows = new List<AccelerateRowVM.Parameters>();
        /// <summary>
        /// True only when the slot is free and the account holds no modifier of the slot's type;
        /// the clear branch always sets it false.
        /// </summary>
        private bool _empty;
        /// <summary>
        /// Ship and slot from the last UpdateContent; the equip delegates read them through the
        /// resolved panel at the time they run.
        /// </summary>
        private UsrShip usrShip;
        private string slot;

        public class Parameters
        {
            public UsrShip usrShip;
            public string slot;
        }

        public List<AccelerateRowVM.Parameters> accelerateRows
        {
            get
            {
                return _accelerateRows;
            }
            set
            {
                SetProperty(ref _accelerateRows, value, () => accelerateRows);
            }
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

        /// <summary>
        /// Content is filled only when a bundle is given; Create always supplies one, so a bare
        /// construction leaves the row list empty.
        /// </summary>
        public PanelModifiersVM(VMBundle parameterBundle = null)
            : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<PanelModifiersVM.Parameters>());
            }
        }

        /// <summary>
        /// Wraps the ship and slot in Parameters and writes them to a bundle, so the constructor
        /// can read the same type back and call UpdateContent.
        /// </summary>
        public static PanelModifiersVM Create(UsrShip kUsrShip, string kSlot)
        {
            VMBundle bundle = new VMBundle();
            PanelModifiersVM.Parameters p = new PanelModifiersVM.Parameters
            {
                usrShip = kUsrShip,
                slot = kSlot,
            };
            bundle.Write<PanelModifiersVM.Parameters>(p);
            return CreateViewModel<PanelModifiersVM>(bundle);
        }

        public void UpdateContent(PanelModifiersVM.Parameters parameters)
        {
            this.usrShip = parameters.usrShip;
            this.slot = parameters.slot;

            UsrGameAccount usrGameAccount = GameAccountService.GetUsrGameAccount();
            // Cleared before either branch so rows from an earlier call never carry over.
            _accelerateRows.Clear();
            
            // A slot key on the ship means the slot is occupied; a missing key leads to the list
            // of equippable modifiers.
            if (!usrShip.modifierDict.ContainsKey(slot))
            {
                foreach (var i in usrGameAccount.modifierDict)
                {
                    // Matching compares the enum name of the modifier type to the slot string
                    // exactly and case-sensitively, so slot strings must be spelled as those
                    // names.
                    if (i.Value.modifierType.ToString() == slot)
                    {
                        // Each row gets its own delegate bound to that modifier's key.
                        PanelProgressVM.UpdateProgressDelegate apply = Equip(i.Key);  
                        _accelerateRows.Add(new AccelerateRowVM.Parameters
                        {
                            cfgConsumable = null,
                            finishProgressFunc = apply,
                            minuteToFinishCallback = null,
                            useFreeAcceleration = false,
                            state = AccelerateRowVM.State.Equip,
                            usrModifier = i.Value,
                        });
                    }
                }
                this.empty = _accelerateRows.Count == 0;
            }
            else // Empty assigned slot. Use clear modifier to empty it.
            {
                // Stays null if no config thing of type ClearModifier exists; the row is still
                // added, with a null consumable.
                CfgThing cfgClear = null;

                // The first ClearModifier entry in the repository's enumeration order is the one
                // used.
                foreach (var i in RepositoryDao<CfgThing>.GetAll())
                {
                    CfgThing type = i.Value;
                    if (type.thingType == ThingType.ClearModifier)
                    {
                        cfgClear = type;
                        break;
                    }
                }

                // Bound to the ship's config id, which is what ShipService.ClearModifier is given,
                // together with the slot.
                PanelProgressVM.UpdateProgressDelegate apply = ClearEquip(usrShip.cfgThingId, slot);

                _accelerateRows.Add(new AccelerateRowVM.Parameters
                {
                    cfgConsumable = cfgClear,
                    finishProgressFunc = apply,
                    minuteToFinishCallback = null,
                    useFreeAcceleration = false,
                    state = AccelerateRowVM.State.ConsumeOrBuy,
                    usrModifier = null,
                });

                this.empty = false;
            }

            // The list was changed in place, so its reference is unchanged; the change is raised
            // by hand here rather than through the setter.
            OnPropertyChanged(() => accelerateRows);
        }

        /// <summary>
        /// Returns null when no unclosed panel is resolvable, which leaves the row without a finish
        /// action. The returned delegate ignores stack and only shows a confirmation; the clear
        /// runs after the user picks Yes.
        /// </summary>
        private static PanelProgressVM.UpdateProgressDelegate ClearEquip(string cfgShipId, string slot)
        {
            PanelModifiersVM panel = VMManager.ResolveSingle<PanelModifiersVM>(e => !e.closed);
            if (panel != null)
            {
                return delegate (string consumableId, int stack, bool byGem)
                {
                    MessageVM.CreateMessage("Confirmation", "Are you sure to destroy the binded extension?", "Yes", () =>
                    {
                        ClearModifierConfirmed(consumableId, cfgShipId, slot, byGem);
                    }, true, "Cancel"
                     );
                };
            }

            return null;
        }

        /// <summary>
        /// Sends the chosen consumable and the gem flag. On failure it shows ShipService.status; on
        /// success it looks up the open panel again at callback time and closes it.
        /// </summary>
        private static void ClearModifierConfirmed(string consumableId, string cfgShipId, string slot, bool byGem)
        {
            ShipService.ClearModifier(cfgShipId, slot, consumableId, byGem, (status) =>
            {
                if (!status) 
                {
                    MessageVM.CreateMessage("Error", ShipService.status, "OK");
                }
                else
                {
                    PanelModifiersVM panel = VMManager.ResolveSingle<PanelModifiersVM>(e => !e.closed);
                    if (panel != null)
                    {
                        panel.Close();
                    }
                }
            });
        }      

        /// <summary>
        /// The delegate checks the ship class before asking for confirmation. A modifier with ship
        /// type Any fits any ship; otherwise it must equal the ship's classType, or a notice is
        /// shown and nothing is sent. Ship and slot come from the resolved panel when the delegate
        /// runs, not when it is built.
        /// </summary>
        private static PanelProgressVM.UpdateProgressDelegate Equip(string usrModifierId)
        {
            PanelModifiersVM panel = VMManager.ResolveSingle<PanelModifiersVM>(e => !e.closed);
            if (panel != null)
            {                
                return delegate (string consumableId, int stack, bool byGem)
                {
                    UsrModifier usrMo = RepositoryDao<UsrModifier>.Get(usrModifierId);
                    CharacterClass secClass = usrMo.ShipType();
                    if (secClass != CharacterClass.Any && usrMo.ShipType() != panel.usrShip.classType)
                    {
                        MessageVM.CreateMessage("Notice", "The chosen equipment must matche the ship type of your battleship.", "OK");
                        return;
                    }

                    MessageVM.CreateMessage("Confirmation", "Are you sure to bind this extension to the ship?", "Yes", () =>
                    {
                        EquipModifierConfirmed(usrModifierId, panel.usrShip.cfgThingId, panel.slot, byGem);
                    }, true, "Cancel");
                };
            }
            return null;
        }

        /// <summary>
        /// Only the ship config id, modifier id and slot reach ShipService.EquipModifier; on
        /// success the open panel is resolved afresh and closed.
        /// </summary>
        private static void EquipModifierConfirmed(string usrModifierId, string cfgShipId, string slot, bool byGem)
        {
            ShipService.EquipModifier(cfgShipId, usrModifierId, slot, (status) =>
            {
                if (!status)
                {
                    MessageVM.CreateMessage("Error", ShipService.status, "OK");
                }
                else
                {
                    PanelModifiersVM panel = VMManager.ResolveSingle<PanelModifiersVM>(e => !e.closed);
                    if (panel != null)
                    {
                        panel.Close();
                    }
                }
            });
        }
    }
}

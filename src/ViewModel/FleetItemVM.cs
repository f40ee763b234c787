/*
 * Represents one ship entry in fleet setup, either waiting in the choice list (side None) or
 * placed on the left or right map. Dragging from the list goes through DragDropStart, which
 * refuses when the account's troop, battleship or unit counters are exhausted, hides the setup
 * panels and schedules CreateFleetModel. That method takes ships out of the counters, removes them
 * from the choice list and creates a FleetModelVM, and DragDropReleaseOnUnknownSurface gives them
 * back. PlayerPrefs keys built from a mode prefix, fleet type, side and key mark the slots on each
 * side; AssignKeyIfEmpty picks the first free one and ResetSide deletes one slot's keys.
 */
using System;
using UnityEngine;
using View;
using System.Linq;
using Model;
using Service;
using Model.Item;
using Model.Game;
using Model.Character;

namespace ViewModel
{
	[ViewModel(typeof(FleetItemView))]
	public class FleetItemVM : BaseVM
    {
        private FleetType _fleetType;
        private string _key = string.Empty;
        private string _usrShipId = "userheroId";
        private PanelFleetMapVM.Side _side;
        private Vector3 _pos = Vector3.zero;
        private bool _dragDropStart;
        private int _stack;
        private string _icon = String.Empty;
        private string _level = String.Empty;
        private bool _selected;
        private string _full = String.Empty;
        private bool _displayFull;
        private bool _enabled;
        private int _star;
        private Parameters _parameters;
        private Mode _mode;
        /// <summary>
        /// Fetched in the constructor; its troopRemain, bsRemain and unitRemain counters are read
        /// in DragDropStart and lowered in CreateFleetModel.
        /// </summary>
        private UsrGameAccount acc;
        /// <summary>
        /// Applies the bundle first, then caches the account; with no bundle, the properties keep
        /// their field defaults.
        /// </summary>
        public FleetItemVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            acc = Service.GameAccountService.GetUsrGameAccount();
        }

        //Properties
        public string key
        {
            get => _key;
            set => SetProperty(ref _key, value, () => key);
        }
        public string usrShipId
        {
            get => _usrShipId;
            set => SetProperty(ref _usrShipId, value, () => usrShipId);
        }
        public string level
        {
            get => _level;
            set => SetProperty(ref _level, value, () => level);
        }
        public Vector3 pos
        {
            get => _pos;
            set => SetProperty(ref _pos, value, () => pos);
        }
        public PanelFleetMapVM.Side side
        {
            get => _side;
            set => SetProperty(ref _side, value, () => side);
        }
        public bool dragDropStart
        {
            get => _dragDropStart;
            private set => SetProperty(ref _dragDropStart, value, () => dragDropStart);
        }
        public int stack
        {
            get => _stack;
            private set => SetProperty(ref _stack, value, () => stack);
        }
        public int star
        {
            get => _star;
            set => SetProperty(ref _star, value, () => star);
        }

        public Parameters parameters
        {
            get => _parameters;
            set => SetProperty(ref _parameters, value, () => parameters);
        }

        public string icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value, () => icon);
        }

        public FleetType fleetType
        {
            get => _fleetType;
            set => SetProperty(ref _fleetType, value, () => fleetType);
        }

        public bool selected
        {
            get => _selected;
            private set => SetProperty(ref _selected, value, () => selected);
        }

        public string full
        {
            get => _full;
            set => SetProperty(ref _full, value, () => full);
        }

        public bool displayFull
        {
            get => _displayFull;
            private set => SetProperty(ref _displayFull, value, () => displayFull);
        }

        public bool enabled
        {
            get => _enabled;
            private set => SetProperty(ref _enabled, value, () => enabled);
        }

        public Mode mode
        {
            get => _mode;
            private set => SetProperty(ref _mode, value, () => mode);
        }

        public void FleetItem(){} // empty method
        /// <summary>
        /// Reapplies the stored parameters, which also rechecks the stage state behind enabled.
        /// </summary>
        public void Refresh()
        {
            UpdateContent(_parameters);
        }
        /// <summary>
        /// A null argument clears parameters but leaves every other property as it was.
        /// </summary>
        public void UpdateContent(Parameters param)
        {

            parameters = param;
            if (parameters != null)
            {
                fleetType = parameters.fleetType;
                key = parameters.key;
                usrShipId = parameters.usrShipId;
                side = parameters.side;
                pos = parameters.pos;
                stack = parameters.stack;
                star = parameters.star;
                icon = parameters.icon;
                level = parameters.level;
                mode = parameters.mode;
                // Defense1 and Offense1 only need a positive stack; other fleet types are also
                // disabled once FleetService reports their stage started, so stack 3 on a started
                // stage gives enabled false.
                if (fleetType == FleetType.Defense1 || fleetType == FleetType.Offense1)
                {
                    enabled = stack > 0;
                }
                else
                {
                    enabled = stack > 0 && !Service.FleetService.IsStageStarted(fleetType);
                }
            }
        }

        /// <summary>
        /// Prefix for the PlayerPrefs keys, so DemoBattle and Testing slots get names separate from
        /// Normal, which adds nothing.
        /// </summary>
        private string ModeStr()
        {
            switch (mode)
            {
                case Mode.DemoBattle:
                    return "Demo";
                case Mode.Testing:
                    return "Test";
                default:
                    return System.String.Empty;
            }
        }

        /// <summary>
        /// Deletes the five saved keys for this item's slot and removes the item from the open map
        /// panel of its side. For example, mode Testing, Defense1, key 3 on the left deletes
        /// TestDefense1.Left3, its x, y and z variants, and TestDefense1.LeftCount3. An item
        /// already on side None only has its side reset.
        /// </summary>
        public void ResetSide()
        {
            String modeStr = ModeStr();
            if (side == PanelFleetMapVM.Side.Left)
            {
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Left{key}");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Left{key}x");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Left{key}y");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Left{key}z");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.LeftCount{key}");
                // Only a panel that is not closed and shows this item's side is taken.
                PanelFleetMapVM panelFleetMapVm = (PanelFleetMapVM)VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == this.side);
                panelFleetMapVm.RemoveItem(key);
            }
            else if (side == PanelFleetMapVM.Side.Right)
            {
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Right{key}");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Right{key}x");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Right{key}y");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.Right{key}z");
                PlayerPrefs.DeleteKey($"{modeStr}{fleetType}.RightCount{key}");
                PanelFleetMapVM panelFleetMapVm = (PanelFleetMapVM)VMManager.ResolveSingle<PanelFleetMapVM>(e => !e.closed && e.side == this.side);
                panelFleetMapVm.RemoveItem(key);
            }
            // Ending on None puts the item back in the state DragDropStart and
            // DragDropReleaseOnUnknownSurface act on.
            side = PanelFleetMapVM.Side.None;
        }

        /// <summary>
        /// Runs from DragDropStart through AppVM.CallCoroutine and repeats its lookups before
        /// applying the deductions.
        /// </summary>
        private void CreateFleetModel()
        {
            UsrShip usrShip = RepositoryDao<UsrShip>.Get(usrShipId);
            CfgShip cfgShip = RepositoryDao<CfgShip>.Get(usrShip.cfgThingId);
            PanelFleetChoiceVM panelFleetChoiceVM = VMManager.ResolveSingle<PanelFleetChoiceVM>();
            int itemRemainingCount = panelFleetChoiceVM.GetItemRemainingCount(usrShipId);
            // Starts from what is left in the choice list, capped by the config troop count:
            // remaining 50 with troopCount 20 gives 20.
            int num = Mathf.Min(itemRemainingCount, cfgShip.troopCount);
            bool is_troop = (usrShip.classType & CharacterClass.Battleship) == 0;
            // Testing ignores the account and caps by the owned stack instead, leaving every
            // counter untouched.
            if (mode == Mode.Testing)
            {
                num = Mathf.Min(itemRemainingCount, usrShip.stack);
            }
            else if ((cfgShip.classType & CharacterClass.Battleship) > 0)
            {
                // Battleships are also capped by bsRemain, which is then lowered and clamped to
                // 0..bsMax; each drop costs one unit slot.
                num = Mathf.Min(num, acc.bsRemain);
                acc.bsRemain = Mathf.Clamp(acc.bsRemain - num, 0, acc.bsMax);
                acc.unitRemain -= 1;
            }
            else
            {
                // Troops are capped by troopRemain: with num 20 and troopRemain 12, num becomes 12
                // and troopRemain 0.
                num = Mathf.Min(num, acc.troopRemain);
                acc.troopRemain -= num;
                acc.unitRemain -= 1;
            }

            // Describes the amount actually taken, with stack set to num, for the choice panel's
            // RemoveItem.
            Parameters parameters = new Parameters
            {
                fleetType = fleetType,
                key = key,
                usrShipId = usrShipId,
                pos = pos,
                side = side,
                star = cfgShip.star,
                stack = num,
                icon = usrShip.icon,
                level = $"{usrShip.level}"
            };
            panelFleetChoiceVM.RemoveItem(parameters);
            // The mode cast maps by numeric value between the two Mode enums.
            FleetModelVM.Create( fleetType, key, usrShipId, pos, side, num, cfgShip.star, usrShip.icon, $"{usrShip.level}", true, string.Empty, (FleetModelVM.Mode)mode );
            // Selecting also deselects every other item; see Select.
            if ( !selected ){Select();}
        }

        /// <summary>
        /// Only items still in the choice list (side None) start a drag.
        /// </summary>
        public void DragDropStart()
        {
            if (side == PanelFleetMapVM.Side.None)
            {
                UsrShip usrShip = RepositoryDao<UsrShip>.Get(usrShipId);
                CfgShip cfgShip = RepositoryDao<CfgShip>.Get(usrShip.cfgThingId);
                PanelFleetChoiceVM panelFleetChoiceVM = VMManager.ResolveSingle<PanelFleetChoiceVM>();
                int itemRemainingCount = panelFleetChoiceVM.GetItemRemainingCount(usrShipId);
                int num = Mathf.Min(itemRemainingCount, cfgShip.troopCount);
                bool is_troop = (usrShip.classType & CharacterClass.Battleship) == 0;
                // Outside Testing, a drag is refused when the matching counter is exactly 0 or no
                // unit slot is left. In that case full gets the message and a change notice for
                // displayFull is raised, though displayFull itself is not set here.
                if(mode != Mode.Testing)
                {
                    if (is_troop)
                    {
                        if (acc.troopRemain == 0)
                        {
                            full = "troop full";
                            OnPropertyChanged(() => displayFull);
                            return;
                        }
                        else if (acc.unitRemain <= 0)
                        {
                            full = String.Format(Language.Get("you can deploy at most {0} units"), 15);
                            OnPropertyChanged(() => displayFull);
                            return;
                        }
                    }
                    else
                    {
                        if (acc.bsRemain == 0)
                        {
                            full = "bc full";
                            OnPropertyChanged(() => displayFull);
                            return;
                        }
                        else if (acc.unitRemain <= 0)
                        {
                            full = String.Format(Language.Get("you can deploy at most {0} units"), 15);
                            OnPropertyChanged(() => displayFull);
                            return;
                        }
                    }
                }
                // The other panels may be absent, hence the null checks; the choice panel is
                // hidden unconditionally.
                PanelFleetVsVM panelFleetVsVM = VMManager.ResolveSingle<PanelFleetVsVM>();
                PanelEnemyEncounteredExVM panelEnemyEncounteredExVM = VMManager.ResolveSingle<PanelEnemyEncounteredExVM>();
                PanelFleetSetupVM panelFleetSetupVM = VMManager.ResolveSingle<PanelFleetSetupVM>();
                panelFleetChoiceVM.Hide();
                if (panelFleetVsVM != null)
                {
                    panelFleetVsVM.Hide();
                }
                if (panelEnemyEncounteredExVM != null)
                {
                    panelEnemyEncounteredExVM.Hide();
                }
                if (panelFleetSetupVM != null)
                {
                    panelFleetSetupVM.Hide();
                }
                // CreateFleetModel is handed to AppVM.CallCoroutine with a delay of 0 instead of
                // being called here.
                AppVM.CallCoroutine(new Action(CreateFleetModel), 0f);
            }
        }

        /// <summary>
        /// Undoes CreateFleetModel for a drop outside any map. The entry goes back to the choice
        /// list; outside Testing mode, its stack returns to the matching counter, and one unit slot
        /// is returned.
        /// </summary>
        public void DragDropReleaseOnUnknownSurface()
        {
            // Only applies to items still on side None; the item's current values are handed back
            // to the choice panel.
            if (side == PanelFleetMapVM.Side.None)
            {
                PanelFleetChoiceVM panelFleetChoiceVM = VMManager.ResolveSingle<PanelFleetChoiceVM>();
                FleetItemVM.Parameters parameters = new FleetItemVM.Parameters
                {
                    fleetType = fleetType,
                    key = key,
                    usrShipId = usrShipId,
                    pos = pos,
                    side = side,
                    star = star,
                    stack = stack,
                    icon = icon,
                    level = level
                };
                panelFleetChoiceVM.AddItem(parameters);
                
                UsrShip usrShip = RepositoryDao<UsrShip>.Get(usrShipId);
                bool is_troop = (usrShip.classType & CharacterClass.Battleship) == 0;
                UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
                // Outside Testing, adds this item's stack back to the troop or battleship counter,
                // chosen by the UsrShip class, and frees one unit slot.
                if (mode != Mode.Testing)
                {
                    if (is_troop)
                    {
                        acc.troopRemain += stack;
                    }
                    else
                    {
                        acc.bsRemain += stack;
                    }
                    acc.unitRemain ++;
                }
                
                // Closes this item once its data has been handed back.
                Close();
            }
        }

        /// <summary>
        /// Runs only for items without a key. It sets the side, then takes the first i from 1 to 10
        /// whose Count key is absent; with LeftCount1 and LeftCount2 present on the left, key
        /// becomes 3. If all ten exist, key stays empty, and any side other than Left uses the
        /// Right names.
        /// </summary>
        public void AssignKeyIfEmpty(PanelFleetMapVM.Side newSide)
        {
            if (key == String.Empty)
            {
                side = newSide;
                String modeStr = ModeStr();
                for (int i = 1; i <= 10; i++)
                {
                    if (!PlayerPrefs.HasKey($"{modeStr}{fleetType.ToString()}.{((side == PanelFleetMapVM.Side.Left) ? "Left" : "Right")}Count{i}"))
                    {
                        key = i.ToString();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes enabled from the stack alone, without the stage check UpdateContent applies;
        /// a negative val can take stack to zero or below and disable the item.
        /// </summary>
        public void AddStack(int val)
        {
            stack += val;
            enabled = stack > 0;
        }
        /// <summary>
        /// Toggles selection. Turning it on clears selected on every other FleetItemVM that
        /// VMManager resolves, so at most one of them stays selected; turning it off touches no
        /// other item.
        /// </summary>
        public void Select()
        {
            selected = !selected;
            if (selected)
            {
                var selections = VMManager.ResolveMult<FleetItemVM>(e => e != this);
                foreach (var kvp in selections)
                {
                    kvp.selected = false;
                }
            }
        }
        /// <summary>
        /// Chooses the PlayerPrefs prefix and whether the account counters apply; only Testing
        /// skips the counters.
        /// </summary>
        public enum Mode
        {
            Normal,
            Testing,
            DemoBattle,
        }
        /// <summary>
        /// Everything UpdateContent copies; it is also the shape handed to the choice panel.
        /// </summary>
        public class Parameters
        {
            public FleetType fleetType;
            public string key;
            public string usrShipId;
            public Vector3 pos;
            public PanelFleetMapVM.Side side;
            public int stack;
            public int star;
            public string icon;
            public string level;
            public Mode mode;
        }
    }
}

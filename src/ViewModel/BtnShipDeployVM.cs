/*
 * Controls one ship or troop entry in the fleet deployment panel. It holds how many units the
 * player picked (selected), an extra amount (val) and the upper bound max. The bound depends on
 * the unit's class: ship-flagged classes draw on the panel's battleship capacity, the three troop
 * classes on troop capacity, and the three land classes on land capacity. UpdateContent binds to
 * the matching panel counters and to the ship's stack, so a change in any of them recomputes max.
 * Every assignment to selected is written back into the shared Parameters and makes the panel
 * recompute power and time.
 */
using UnityEngine;


using Model;
using Model.Item;
using Model.Game;
using Model.Battle;

using Service;
using View;

namespace ViewModel
{
    [ViewModel(typeof(BtnShipDeployView))]
    public class BtnShipDeployVM : BaseVM
    {
        private UsrShip _usrShip;
        private PanelDeployFleetVM _panelDeployFleetVm;
        private int _selected;
        private int _val;
        private int _max;
        private int _iStar;
        /// <summary>
        /// The caller's Parameters instance; selected is written back into it, so the caller sees
        /// the player's choice.
        /// </summary>
        private Parameters _param;


        private string _name = "name";
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, () => name); }
        }

        private string _level = "level";
        public string level
        {
            get { return _level; }
            set { SetProperty(ref _level, value, () => level); }
        }

        private string _icon = "icon";
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private string _star = "star";
        public string star
        {
            get { return _star; }
            set { SetProperty(ref _star, value, () => star); }
        }

        public UsrShip usrShip
        {
            get { return _usrShip; }
            set { SetProperty(ref _usrShip, value, () => usrShip); }
        }

        public PanelDeployFleetVM panelDeployFleetVm
        {
            get { return _panelDeployFleetVm; }
            set { SetProperty(ref _panelDeployFleetVm, value, () => panelDeployFleetVm); }
        }

        public int selected
        {
            get { return _selected; }
            set
            {
                // The incoming value is clamped to max before it is stored. UpdateData then pushes
                // it into param and refreshes the panel totals, even when the value did not
                // change.
                SetProperty(ref _selected, Mathf.Min(max, value), () => selected);
                UpdateData();
            }
        }

        public int val
        {
            get { return _val; }
            set { SetProperty(ref _val, Mathf.Min(max, value), () => val); }
        }

        public int max
        {
            get { return _max; }
            set { SetProperty(ref _max, value, () => max); }
        }

        public int iStar
        {
            get { return _iStar; }
            set { SetProperty(ref _iStar, value, () => iStar); }
        }

        public Parameters param
        {
            get { return _param; }
            set { SetProperty(ref _param, value, () => param); }
        }

        public BtnShipDeployVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                UpdateContent(parameters);
            }
        }

        public static BtnShipDeployVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);

            return CreateViewModel<BtnShipDeployVM>(bundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Drops the bindings from an earlier call, so a reused entry stops reacting to a
            // previous ship or panel.
            ClearBindings();
            param = parameters;
            
            panelDeployFleetVm = parameters.panelDeployFleetVm;
            usrShip = parameters.usrShip;

            if (usrShip!=null)
            {
                // Ship is tested as a bit flag, while the troop and land classes need an exact
                // match. A class that matches none of them gets no capacity binding.
                if ((usrShip.classType & CharacterClass.Ship)>0)
                {
                    Bind(panelDeployFleetVm, e => e.iBsToBattle, UpdateMax);
                    Bind(panelDeployFleetVm, e => e.iBsToBattleMax, UpdateMax);
                }
                else if (usrShip.classType == CharacterClass.Tank || usrShip.classType == CharacterClass.Speeder || usrShip.classType == CharacterClass.Ranger)
                {
                    Bind(panelDeployFleetVm, e => e.iTroopToBattle, UpdateMax);
                    Bind(panelDeployFleetVm, e => e.iTroopToBattleMax, UpdateMax);
                }
                else if (usrShip.classType == CharacterClass.LandTank || usrShip.classType == CharacterClass.LandSpeeder || usrShip.classType == CharacterClass.LandRanger)
                {
                    Bind(panelDeployFleetVm, e => e.iLandToBattle, UpdateMax);
                    Bind(panelDeployFleetVm, e => e.iLandToBattleMax, UpdateMax);
                }
                
                Bind(usrShip, e => e.stack, UpdateMax);
                
                // Written to the backing fields directly because the setters would clamp against a
                // max not yet computed, and the selected setter would also notify the panel.
                _val = param.val;
                _selected = param.selected;

                UpdateMax();
              
                param.selected = Mathf.Min(param.selected, max);

                // Assigning through the property stores the clamped value, writes it back into
                // param and asks the panel to refresh power and time.
                selected = param.selected;
                
                icon = usrShip.icon;
                level = usrShip.level.ToString();
                name = usrShip.character.name;
                iStar = usrShip.star;
                star = ItemService.GetStarSprite(usrShip.star);
            }
        }

        /// <summary>
        /// max is the smaller of the units available (stack plus val) and the room left in the
        /// class's capacity plus this entry's own selection. Example: stack 5, val 2, capacity max
        /// 10, in battle 8 and selected 3 give min(7, 5) = 5. The backing field is written directly
        /// and the notification is raised here, so no setter clamps the value.
        /// </summary>
        private void UpdateMax()
        {
            if ((usrShip.classType & CharacterClass.Ship)>0)
            {
                _max = Mathf.Min(usrShip.stack + val, panelDeployFleetVm.iBsToBattleMax - panelDeployFleetVm.iBsToBattle + selected);
            }
            else if (usrShip.classType == CharacterClass.Tank || usrShip.classType == CharacterClass.Speeder || usrShip.classType == CharacterClass.Ranger)
            {
                _max = Mathf.Min(usrShip.stack + val, panelDeployFleetVm.iTroopToBattleMax - panelDeployFleetVm.iTroopToBattle + selected);
            }
            else if (usrShip.classType == CharacterClass.LandTank || usrShip.classType == CharacterClass.LandSpeeder || usrShip.classType == CharacterClass.LandRanger)
            {
                _max = Mathf.Min(usrShip.stack + val, panelDeployFleetVm.iLandToBattleMax - panelDeployFleetVm.iLandToBattle + selected);
            }
            
            OnPropertyChanged(() => max);
        }

        /// <summary>
        /// param and the panel are null-checked because selected can be set before UpdateContent
        /// has supplied them.
        /// </summary>
        private void UpdateData()
        {
            if (param!=null)
            {
                param.selected = selected;
            }

            if (panelDeployFleetVm != null)
            {
                panelDeployFleetVm.UpdatePower();
                panelDeployFleetVm.UpdateTime();
            }
        }
        
        public class Parameters
        {
            public UsrShip usrShip;
            public PanelDeployFleetVM panelDeployFleetVm;
            public int selected;
            public int val;
        }
    }
}

/*
 * Holds the bindable state for one ship entry in a repair garage list, filled from a Parameters
 * object carried in a VMBundle. UpdateContent copies the parameters into properties, derives max
 * and the delete flags from the ship, and binds to the ship's level and repairing values so later
 * changes refresh the display. Setting val writes the count back into the shared Parameters object
 * and asks the garage view model to recompute its cost. Delete passes the ship's cfgThingId to
 * ShipService.DeleteDamaged and, on success, tells the garage to remove deleted entries.
 */
using Model;
using Model.Item;

using Service;

using UnityEngine;

using View;

using EventDelegate = global::EventDelegate;

namespace ViewModel
{
    [ViewModelAttribute(typeof(BtnShipRepairView))]
    public class BtnShipRepairVM : BaseVM
    {
        private int _val;
        private int _max;
        private int _iStar;
        private UsrShip _usrShip;
        private PanelGarageVM _panelGarageVm;
        private Parameters _param;

        private string _name = "name";
        private string _level = "level";
        private string _icon = string.Empty;
        private string _star = "star";
        private bool _enableDelete = true;
        private bool _enabled = true;
        private bool _canDelete = true;

        /// <summary>
        /// Without a bundle nothing is loaded, and the placeholder texts stay until UpdateContent
        /// is called.
        /// </summary>
        public BtnShipRepairVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        public string name
        {
            get { return _name; }
            set { this.SetProperty(ref _name, value, () => name); }
        }

        public string level
        {
            get { return _level; }
            set { this.SetProperty(ref _level, value, () => level); }
        }

        public string icon
        {
            get { return _icon; }
            set { this.SetProperty(ref _icon, value, () => icon); }
        }

        public string star
        {
            get { return _star; }
            set { this.SetProperty(ref _star, value, () => star); }
        }

        public int val
        {
            get { return _val; }
            set
            {
                // UpdateData runs on every assignment, so the garage cost and param.val follow
                // val.
                this.SetProperty(ref _val, value, () => val);
                UpdateData();
            }
        }

        public int max
        {
            get { return _max; }
            set { this.SetProperty(ref _max, value, () => max); }
        }

        public int iStar
        {
            get { return _iStar; }
            set { this.SetProperty(ref _iStar, value, () => iStar); }
        }
        public bool enableDelete
        {
            get { return _enableDelete; }
            set { this.SetProperty(ref _enableDelete, value, () => enableDelete); }
        }

        public UsrShip usrShip
        {
            get { return _usrShip; }
            set { this.SetProperty(ref _usrShip, value, () => usrShip); }
        }

        public PanelGarageVM panelGarageVm
        {
            get { return _panelGarageVm; }
            set { this.SetProperty(ref _panelGarageVm, value, () => panelGarageVm); }
        }

        public bool enabled
        {
            get { return _enabled; }
            set { this.SetProperty(ref _enabled, value, () => enabled); }
        }

        public Parameters param
        {
            get { return _param; }
            set { this.SetProperty(ref _param, value, () => param); }
        }

        public bool canDelete
        {
            get { return _canDelete; }
            set { this.SetProperty(ref _canDelete, value, () => canDelete); }
        }

        public void Delete()
        {
            ShipService.DeleteDamaged(usrShip.cfgThingId, DeleteCallback, true);
        }

        private void DeleteCallback(bool status)
        {
            if (!status)
            {
                // On failure the service's status text is shown and the garage list is left
                // unchanged.
                MessageVM.CreateMessage("Error", ShipService.status,"OK", null, false, string.Empty, null, false, true);
                return;
            }
            panelGarageVm.RemoveDeleted();
        }

        public static BtnShipRepairVM New(UsrShip u, PanelGarageVM vm)
        {
            // Only the ship and garage are set, so enabled is false and val is 0, which makes max
            // equal the ship's repairing count.
            var b = new VMBundle();
            var p = new Parameters() { usrShip = u, panelGarageVm = vm };
            b.Write(p);
            return new BtnShipRepairVM(b);
        }

        public class Parameters
        {
            public UsrShip usrShip;
            public PanelGarageVM panelGarageVm;
            public bool enabled;
            public int val;
        }

        public void UpdateContent(Parameters parameters)
        {
            // param and panelGarageVm must be assigned before val, because the val setter writes
            // back into param and calls UpdateCost on panelGarageVm.
            param = parameters;
            usrShip = parameters.usrShip;
            panelGarageVm = parameters.panelGarageVm;
            enabled = parameters.enabled;
            val = parameters.val;
            // With damaged 5 and repairing 2, an enabled entry gets max 3 and a disabled one gets
            // max 2.
            if (enabled)
                _max = usrShip.damaged - usrShip.repairing;
            else
                _max = usrShip.repairing;
            // _max is written directly, bypassing SetProperty, so the change is announced here by
            // hand.
            OnPropertyChanged(() => max);

            // A mothership entry never allows deletion, whatever its repair state.
            if (usrShip.classType == CharacterClass.Mothership)
                canDelete = false;
            else
                canDelete = true;
            icon = usrShip.icon;
            level = usrShip.level.ToString();
            name = usrShip.character.name;
            star = ItemService.GetStarSprite(usrShip.star);
            iStar = usrShip.star;
            // Level and repairing changes on the ship re-run these handlers; the two direct calls
            // below apply the current values once.
            Bind(usrShip, u => u.level, UpdateLevel);
            Bind(usrShip, u => u.repairing, UpdateEnableDelete);
            UpdateLevel();
            UpdateEnableDelete();
        }

        void UpdateEnableDelete()
        {
            // Deletion is offered only while no repair of this ship is in progress.
            enableDelete = usrShip.repairing == 0;
        }

        void UpdateLevel()
        {
            level = usrShip.level.ToString();
        }

        void UpdateData()
        {
            if (panelGarageVm != null)
                panelGarageVm.UpdateCost();
            if (param != null)
                param.val = val;
        }
    }
}

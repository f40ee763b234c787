/*
 * Backs EquipmentInfoBox1View with bindable text for one equipment entry (level, target level,
 * cost, info, name, exp, total power, icon, star) and two fill amounts for exp bars. Each setter
 * routes through SetProperty so the view hears of each change. ClearInfo resets all of these and
 * the cfgEquip reference together, then raises onUpdate so listeners can refresh after a reset. A
 * Parameters object read from a VMBundle at construction goes to UpdateContent.
 */
using System;

using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(EquipmentInfoBox1View))]
    public class EquipmentInfoBox1VM : BaseVM
    {
        #region private properties
        /// <summary>
        /// Starts as placeholder text; ClearInfo sets it to empty rather than back to this value.
        /// </summary>
        private string _level = "1 / 99";
        
        private string _levelTo = string.Empty;

        private string _cost = "cost";

        private string _info = "info";

        private string _name = "name";

        private string _exp = "exp";

        private string _totalPower = "exp";

        private string _icon = "icon";

        /// <summary>
        /// Both fill amounts start at 0 and ClearInfo returns them to 0, so a cleared box matches a
        /// new one on these values.
        /// </summary>
        private float _expBarFillAmount = 0F;

        private float _getExpBarFillAmount = 0F;

        private string _star = "1";


        /// <summary>
        /// Config entry of the equipment shown; ClearInfo sets it to null, so code reading it after
        /// a clear must handle null.
        /// </summary>
        public CfgThing cfgEquip = null;
        #endregion
        /// <summary>
        /// Raised last in ClearInfo, after every field has been reset, so a handler reads the
        /// cleared state.
        /// </summary>
        public event System.Action onUpdate;
        #region Public Properties
        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                SetProperty(ref _level, value, () => level);
            }
        }

        public string levelTo
        {
            get
            {
                return _levelTo;
            }
            set
            {
                SetProperty(ref _levelTo, value, () => levelTo);
            }
        }

        public string cost
        {
            get 
            {
                return _cost;
            }
            set
            {
                SetProperty(ref _cost, value, () => cost);
            }
        }

        public string info
        {
            get
            {
                return _info;
            }
            set
            {
                SetProperty(ref _info, value, () => info);
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }

        public string exp
        {
            get
            {
                return _exp;
            }
            set
            {
                SetProperty(ref _exp, value, () => exp);
            }
        }

        public string totalPower
        {
            get
            {
                return _totalPower;
            }
            set
            {
                SetProperty(ref _totalPower, value, () => totalPower);
            }
        }

        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                SetProperty(ref _icon, value, () => icon);
            }
        }

        public string star
        {
            get
            {
                return _star;
            }
            set
            {
                SetProperty(ref _star, value, () => star);
            }
        }

        /// <summary>
        /// No range is enforced here; any float passed in is stored.
        /// </summary>
        public float expBarFillAmount
        {
            get
            {
                return _expBarFillAmount;
            }
            set
            {
                SetProperty(ref _expBarFillAmount, value, () => expBarFillAmount);
            }
        }

        public float getExpBarFillAmount
        {
            get
            {
                return _getExpBarFillAmount;
            }
            set
            {
                SetProperty(ref _getExpBarFillAmount, value, () => getExpBarFillAmount);
            }
        }
        #endregion

        #region Public methods
        private void DefaultCallback(bool pStatus)
        {
            Debug.LogWarning("DefaultCallback");
        }

        public void UpdateEquipmentInfoPreLevelUp(int _getExp)
        {
        }

        /// <summary>
        /// Each assignment below is its own SetProperty call, so a bound view may receive several
        /// change notices before onUpdate fires at the end.
        /// </summary>
        public void ClearInfo()
        {
            cfgEquip = null;
            icon = string.Empty;
            star = string.Empty;
            levelTo = string.Empty;
            level = string.Empty;
            cost = string.Empty;
            exp = string.Empty;
            info = string.Empty;
            name = string.Empty;
            totalPower = string.Empty;
            expBarFillAmount = 0F;
            getExpBarFillAmount = 0F;

            // The null check skips the call when no handler is attached, which would otherwise
            // throw a NullReferenceException.
            if (onUpdate != null)
                onUpdate();
        }

        public void UpdateContent(Parameters parameters)
        {
        }
        #endregion Public methods

        #region Constructor
        /// <summary>
        /// With no bundle the placeholder values stay in place.
        /// </summary>
        public EquipmentInfoBox1VM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                this.UpdateContent(parameters);
            }
        }
        #endregion Constructor


        #region public types/enums/struct/class

        public class Parameters
        {
        }
        #endregion
    }
}

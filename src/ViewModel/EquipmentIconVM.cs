/*
 * Declares the view model bound to EquipmentIconView together with the data that describes one
 * icon: a Parameters record of item id, level, cost, icon name, lock state and type and status
 * flags, and a ButtonType enum. The constructor takes no bundle, so nothing is read at creation.
 */
using UnityEngine;
using View;
using Model;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(EquipmentIconView))]
    public class EquipmentIconVM : BaseVM
    {
        #region Constructor
        public EquipmentIconVM() : base()
        { }
        #endregion Constructor
        #region Public
        #endregion Public
        #region Class
        public class Parameters
        {
            public string itemId;
            public string mainSub;
            public string level;
            public string attrValue;
            public string cost;
            public string icon;
            public string unlockLevel;
            public bool levelLocked = false;
            public ButtonType btnType = ButtonType.None;
            public Model.ItemType itemType = ItemType.None;
            public ItemStatus itemStatus = ItemStatus.Normal;

            public bool needCounter = false;

            public bool isMatched = false;
        }
        #endregion Class


        /// <summary>
        /// Values are set explicitly, so reordering the members keeps stored or compared numbers
        /// stable; None (0) is also the default for btnType.
        /// </summary>
        public enum ButtonType
        {
            None = 0
            , Business = 1
            , Strengthening = 2
            , Materials = 3
            ,Equipment = 4
            ,EquipmentSelection = 5
            ,Evolve = 6
        }

    }
}

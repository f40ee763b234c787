/*
 * Builds the face picker grid. Each face gets one ItemIconVM; its icon name is the gender prefix
 * plus a three-digit number, with the number capped at 10. The icons are then grouped into rows of
 * five, and the last row is padded with nulls. Clicking an icon raises onFaceChanged with that
 * icon's itemId.
 */
using View;
using System.Collections.Generic;
using System;

namespace ViewModel
{
    [ViewModelAttribute(typeof(PanelFaceSelectView))]
	public class PanelFaceSelectVM: BaseVM 
	{
        public class Parameters
        {
            public int itemCount;
            public bool isMale;
        }
        string f_face = "f_face";
        string m_face = "m_face";

        public PanelFaceSelectVM(VMBundle parameterBundle = null) : base()
        {
            // Without a bundle, itemCount is 0, so the icon array and the row list stay empty.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());


            // Rounds up to whole rows: 12 items gives 12 % 5 = 2, which is more than 0, so 3 rows;
            // 10 items give exactly 2 rows.
            int rowCount = 0;
            if (itemCount % 5 > 0) rowCount = (itemCount / 5) + 1;
            else rowCount = (itemCount / 5);

            itemIcons = new ItemIconVM.Parameters[itemCount];
            var iiVmList = new ItemIconVM[itemCount];
            for(int i = 0; i < itemCount; ++i) {
                itemIcons[i] = new ItemIconVM.Parameters();
                // itemId is the zero-based index, while the icon number below is one-based.
                itemIcons[i].itemId = i.ToString();
                // Example: i = 0 gives "m_face001" or "f_face001"; i = 11 gives index 12, capped
                // to 10, so "010". Every face from the tenth on shares that image.
                int index = i + 1;
                if(index > 10) index = 10;
                itemIcons[i].icon = (isMale ? m_face : f_face) + index.ToString("000");
                itemIcons[i].itemType = ItemIconVM.ItemType.HeroCreateIcon;
               

                var vmBundle = new VMBundle();
                vmBundle.Write(itemIcons[i]);
                iiVmList[i] = new ItemIconVM(vmBundle);
                // onFaceChanged is checked when the icon is clicked, so handlers attached after
                // construction still fire.
                iiVmList[i].onClicked += (string _itemId) => { if(onFaceChanged != null) onFaceChanged(_itemId); };
            }

            for(int r = 0; r < rowCount; ++r) {
                var itemRow = new ItemIconVM[5];
                for(int c = 0; c < 5; ++c) {
                  

                    // Row-major position. With 12 items, row 2 column 2 gives tot = 12, which is
                    // at least itemCount, so that slot is null. The last row is items 10 and 11
                    // followed by three nulls.
                    int tot = r * 5 + c;
                    if(tot >= itemCount) {
                        itemRow[c] = null;
                    }
                    else {
                        itemRow[c] = iiVmList[tot];
                    }
                }
                itemRowList.Add(itemRow);
            }



        }

        /// <summary>
        /// Initialized at its declaration, which runs before the constructor body, so the Add calls
        /// there have a list to fill.
        /// </summary>
        public List<ItemIconVM[]> itemRowList = new List<ItemIconVM[]>();



        public event Action<string> onFaceChanged;

        ItemIconVM.Parameters[] _itemIcons;
        public ItemIconVM.Parameters[] itemIcons
        {
            get
            {
                return _itemIcons;
            }
            set
            {
                SetProperty(ref _itemIcons, value, () => itemIcons);
            }
        }

        int _itemCount;
        public int itemCount
        {
            get
            {
                return _itemCount;
            }
            set
            {
                SetProperty(ref _itemCount, value, () => itemCount);
            }
        }

        /// <summary>
        /// Defaults to male. UpdateContent replaces this whenever a bundle is passed in.
        /// </summary>
        bool _isMale = true;
        public bool isMale
        {
            get
            {
                return _isMale;
            }
            set
            {
                SetProperty(ref _isMale, value, () => isMale);
            }
        }

        void DefaultCallback(bool pStatus)
        {
            UnityEngine.Debug.LogWarning("DefaultCallback");
        }



        /// <summary>
        /// changes page content
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            itemCount = parameters.itemCount;
            isMale = parameters.isMale;
        }



    }
}

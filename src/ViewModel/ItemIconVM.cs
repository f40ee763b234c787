using System;

namespace ViewModel
{
    /// <summary>
    /// One selectable icon in an item row (hero creation: face, hair, hair colour). Click reports
    /// the icon's itemId through onClicked. It has no view of its own: ItemRowView draws it.
    /// </summary>
    public class ItemIconVM : BaseVM
    {
        public enum ItemType
        {
            None,
            HeroCreateIcon,
        }

        public class Parameters
        {
            public string itemId;
            public string icon;
            public ItemType itemType;
        }

        public ItemIconVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                var parameters = parameterBundle.Read<Parameters>();
                itemId = parameters.itemId ?? string.Empty;
                icon = parameters.icon ?? string.Empty;
                itemType = parameters.itemType;
            }
        }

        public event Action<string> onClicked;

        private string _itemId = string.Empty;
        public string itemId { get { return _itemId; } set { SetProperty(ref _itemId, value, () => itemId); } }

        private string _icon = string.Empty;
        public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => icon); } }

        private ItemType _itemType;
        public ItemType itemType { get { return _itemType; } set { SetProperty(ref _itemType, value, () => itemType); } }

        public void Click()
        {
            if (onClicked != null)
            {
                onClicked(itemId);
            }
        }
    }
}

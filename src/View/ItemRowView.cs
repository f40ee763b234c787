namespace View
{
    using System.Collections.Generic;

    using UnityEngine;
    using ViewModel;

    /// <summary>
    /// One row of selectable item icons (hero creation: face, hair, hair colour). Each slot shows
    /// its ItemIconVM's icon and calls its Click; a null slot is hidden.
    /// </summary>
    [View("05_Prefabs/UI/HeroCreate/Item Row")]
    public class ItemRowView : UIView
    {
        [SerializeField] private List<UIButton> itemButtonList;
        [SerializeField] private List<UISprite> itemIconList;

        private List<EventDelegate.Callback> boundClicks = new List<EventDelegate.Callback>();

        public void UpdateContent(ItemIconVM[] itemIconVMs)
        {
            // A null array hides the whole row.
            gameObject.SetActive(itemIconVMs != null);

            for (int i = 0; i < itemButtonList.Count; i++)
            {
                if (i < boundClicks.Count && boundClicks[i] != null)
                {
                    itemButtonList[i].Unbind(boundClicks[i]);
                }
            }

            boundClicks.Clear();

            for (int i = 0; i < itemButtonList.Count; i++)
            {
                ItemIconVM iconVm = (itemIconVMs != null && i < itemIconVMs.Length) ? itemIconVMs[i] : null;
                itemButtonList[i].gameObject.SetActive(iconVm != null);
                if (iconVm == null)
                {
                    boundClicks.Add(null);
                    continue;
                }

                if (i < itemIconList.Count && itemIconList[i] != null)
                {
                    itemIconList[i].spriteName = iconVm.icon;
                }

                EventDelegate.Callback click = iconVm.Click;
                itemButtonList[i].Bind(click);
                boundClicks.Add(click);
            }
        }
    }
}

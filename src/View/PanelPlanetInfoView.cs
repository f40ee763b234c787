/*
 * Planet info panel. Text fields and the status icon follow the view model, and two wrap grids
 * show the gatherable reward items and the attribute rows. Both grids get their callbacks and
 * index ranges once in Start, taken from the view model's lists as they are at that moment.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel planet info")]
    public class PanelPlanetInfoView : UIView
    {
        [SerializeField] UILabel lblDesc;
        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel labelPotentialReward;
        [SerializeField] UIButton btnClose;
        [SerializeField] UIWrapContentMF wrapContent;
        [SerializeField] List<RewardItemIconView> rewardItemList;
        [SerializeField] UISprite icon;
        [SerializeField] UIWrapContentMF wrapContentAttributes;
        [SerializeField] List<TextEntryView> textEntryList;

        public new PanelPlanetInfoVM viewModel { get { return (PanelPlanetInfoVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();

            Bind(lblDesc, viewModel, vm => vm.desc, usekeyPopTextWhenChange: true);
            Bind(lblTitle, viewModel, vm => vm.title, usekeyPopTextWhenChange: true);
            Bind(labelPotentialReward, viewModel, vm => vm.potentialReward, usekeyPopTextWhenChange: true);
            Bind(icon, viewModel, vm => vm.icon);
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");

            wrapContent.onInitializeItem = UpdateRewardItem;
            wrapContent.minIndex = 0;
            // Count - 1 is used for the List and Length - 1 for the array below; with no entries
            // the value is -1 and the range checks reject every index.
            wrapContent.maxIndex = viewModel.rewardItems.Count - 1;

            wrapContentAttributes.onInitializeItem = UpdateTextEntry;
            wrapContentAttributes.minIndex = 0;
            wrapContentAttributes.maxIndex = viewModel.textEntries.Length - 1;

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void UpdateTextEntry(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContentAttributes.minIndex && realIndex <= wrapContentAttributes.maxIndex)
            {
                // Attribute rows have their content copied into the existing row view model
                // through UpdateContent, whereas reward items below receive the view model itself
                // through ChangeVM.
                textEntryList[wrapIndex].viewModel.UpdateContent(viewModel.textEntries[realIndex]);
            }
        }

        void UpdateRewardItem(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                // rewardItemList needs one view per wrap slot, since wrapIndex indexes it
                // directly.
                rewardItemList[wrapIndex].ChangeVM(viewModel.rewardItems[realIndex]);
            }
        }

    }
}

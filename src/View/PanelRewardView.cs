/*
 * Mission reward panel. The heading and score labels follow the view model, and the OK button
 * fades out and closes with the reward sound. A wrap grid shows one icon per reward entry, with
 * its range taken from thingIcons at Start.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Map/panel reward")]
    public class PanelRewardView : UIView
    {
        [SerializeField] UILabel lblMissionCompleted;
        [SerializeField] UILabel lblScore;
        [SerializeField] UIButton btnOk;
        [SerializeField] UIWrapContentMF rewardGrid;
        [SerializeField] List<ThingIconView> thingIconViewList;

        public new PanelRewardVM viewModel { get { return (PanelRewardVM)base.viewModel; } set { base.viewModel = value; } }

        protected override void Start()
        {
            base.Start();

            Bind(lblMissionCompleted, viewModel, vm => vm.title, usekeyPopTextWhenChange: true);
            Bind(lblScore, viewModel, vm => vm.score, usekeyPopTextWhenChange: true);
            Bind(btnOk, viewModel.FadeOutNClose, "07_sfx/sfx reward");

            rewardGrid.onInitializeItem = UpdateThingIcon;
            rewardGrid.minIndex = 0;
            // With no rewards this is -1, so UpdateThingIcon fills nothing.
            rewardGrid.maxIndex = viewModel.thingIcons.Count - 1;

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
        }

        void UpdateThingIcon(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= rewardGrid.minIndex && realIndex <= rewardGrid.maxIndex)
            {
                // Each pooled icon keeps its own view model and is refilled from the parameters at
                // realIndex.
                thingIconViewList[wrapIndex].viewModel.UpdateContent(viewModel.thingIcons[realIndex]);
            }
        }
    }
}

/*
 * Builds the fleet deployment panel on top of PanelDeployFleetVM. Start binds labels, sprites, the
 * refill toggle and buttons to view-model properties and commands, then calls the update methods
 * once so the panel matches the view model from the start. Ship items and attribute entries appear
 * in two UIWrapContentMF grids. Each grid's onInitializeItem callback copies the data item at
 * realIndex into the pooled row view at wrapIndex, and each grid's index range is reset whenever
 * its bound list changes. Crew buttons are a fixed list filled in order, and the deploy and
 * defense buttons are enabled from the counts of units sent to battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/SubMap/panel deploy fleet")]
    public class PanelDeployFleetView : UIView
    {
        [SerializeField]
        UILabel lblTitle;

        [SerializeField]
        UILabel lblBuild;

        [SerializeField]
        UILabel lblTime;

        [SerializeField]
        UILabel lblBsCount;

        [SerializeField]
        UILabel lblTroopCount;

        [SerializeField]
        UILabel lblLandCount;

		[SerializeField]
		UILabel lblPower;

		[SerializeField]
		UILabel lblCargo;

        [SerializeField]
        UIButton btnClose;

        [SerializeField]
        UIButton btnBs;

        [SerializeField]
        UIButton btnTroop;

        [SerializeField]
        UIButton btnLandTroop;

        [SerializeField]
        UIButton btnDeploy;

        [SerializeField]
        UIButton btnDefense;

        [SerializeField]
        UIButton btnStop;

        [SerializeField]
        UIButton btnPrev;

        [SerializeField]
        UIButton btnNext;

        [SerializeField]
        UISprite sptTime;

        /// <summary>
        /// Recycling grid for ship items; its row views are the entries of btnShipDeployViewList,
        /// addressed by wrapIndex.
        /// </summary>
        [SerializeField]
        UIWrapContentMF grid;

        [SerializeField]
        List<BtnShipDeployView> btnShipDeployViewList;

        [SerializeField]
        List<BtnDeployCrewView> btnCrewList;

        [SerializeField]    
        UIWrapContentMF attrGrid;

        [SerializeField]
        List<AttrEntryView> attrViews;
		
		[SerializeField]
		GameObject objDeploy;

		[SerializeField]
		GameObject objDefense;

		[SerializeField]
		UILabel lblDefense;

		[SerializeField]
		UILabel lblDeploy;

		[SerializeField]
		GameObject objSuggestedPower;

		[SerializeField]
		UILabel lblSuggestedPower;

		[SerializeField]
		GameObject objHighlightCrew;

        [SerializeField]
        UIToggle utRefill;

        [SerializeField]
        UIButton btnNotifyRefill;

        [SerializeField]
        UIButton btnHelp;

        [SerializeField]
        UIButton btnHelpClose;

        [SerializeField]
        GameObject objHelp;

        [SerializeField]
        UISprite sptHelpIcon;

        [SerializeField]
        UILabel lblCommanders;

        /// <summary>
        /// Typed access to the base view model; the cast throws if a view model of another type is
        /// assigned.
        /// </summary>
        public PanelDeployFleetVM viewModel
        {
            get { return (PanelDeployFleetVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(lblTitle, viewModel, vm => vm.title, true);
            Bind(lblBuild, viewModel, vm => vm.build, true);
            Bind(lblTime, viewModel, vm => vm.time, true);
            Bind(lblBsCount, viewModel, vm => vm.bsCount, true);
            Bind(lblTroopCount, viewModel, vm => vm.troopCount, true);
            Bind(lblLandCount, viewModel, vm => vm.landCount, true);
            Bind(lblCargo, viewModel, vm => vm.cargo, true);
			Bind(lblPower, viewModel,vm=>vm.power,true);

			Bind(lblDefense,viewModel,vm=>vm.defenseBtnText,true);
			Bind(lblDeploy,viewModel,vm=>vm.deployBtnText,true);

			// These two use handlers instead of label binds because they drive visibility and
			// button state. A change in power re-runs the deploy check, which reads the battle
			// counts and inOperation rather than power itself.
			Bind(viewModel,vm=>vm.suggestedPower,UpdateSuggestedPower);
			Bind(viewModel,vm=>vm.power,UpdateDeployBtn);

            Bind(sptTime,viewModel,vm=>vm.time);
            Bind(sptHelpIcon, viewModel, vm => vm.helpIcon);



            Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
            Bind(btnPrev, viewModel.Prev, "07_sfx/sfx generic click");
            Bind(btnNext, viewModel.Next, "07_sfx/sfx generic click");
            Bind(btnBs, viewModel.Bs, "07_sfx/sfx generic click");
            Bind(btnTroop, viewModel.Troop, "07_sfx/sfx generic click");
            Bind(btnLandTroop, viewModel.LandTroop, "07_sfx/sfx generic click");
            Bind(btnDeploy,viewModel.SetupDeploy,"07_sfx/sfx generic click");
            Bind(btnDefense,viewModel.SetupDefense,"07_sfx/sfx generic click");
            Bind(btnStop, viewModel.StopDefense, "07_sfx/sfx generic click");
            Bind(btnHelp, viewModel.ToggleHelp, "07_sfx/sfx generic click");
            Bind(btnHelpClose, viewModel.CloseHelp, "07_sfx/sfx generic click");

            Bind(objHelp, viewModel, v => v.showHelp);

			Bind(objHighlightCrew,viewModel,v=>v.highlightCrew);

            Bind(viewModel, v => v.itemVMList, UpdateItemList);


            Bind(viewModel, v => v.crewVmLists, UpdateCrewList);

            //Update Attr entries

            Bind(viewModel, v => v.attrEntries, UpdateAttrEntries);

			Bind(viewModel,v=>v.defense,UpdateDefense);

            // Button enablement follows the view model's flags directly, separate from the
            // isEnabled values set in UpdateDeployBtn.
            BindEnable(btnStop, viewModel, v => v.canStopDefense);
            BindEnable(btnDefense, viewModel, v => v.canDefense);

            ////FreeFleetRefill
            Bind(btnNotifyRefill, viewModel.NotifyRefill, "07_sfx/sfx generic click");
            Bind(viewModel, v => v.refillFleet, UpdateRefill);
            // The notify-refill button is shown or hidden as a whole object according to
            // refillFleetAvailable.
            Bind(btnNotifyRefill.gameObject,viewModel,v=>v.refillFleetAvailable);
            Bind(lblCommanders, viewModel, vm => vm.lblCommanders, true);
            // Called directly, like the update calls below, so these parts reflect current values
            // before any change notification arrives.
            UpdateRefill();

            // maxIndex is Count - 1, so an empty list gives -1 and UpdateBtnShipDeploy rejects
            // every index.
            grid.onInitializeItem = UpdateBtnShipDeploy;
            grid.minIndex = 0;
            grid.maxIndex = viewModel.itemVMList.Count - 1;

            // The attribute grid's range is set in UpdateAttrEntries, called just below.
            attrGrid.onInitializeItem = UpdateAttEntry;

            UpdateAttrEntries();
			UpdateDeployBtn();
			UpdateDefense();
			UpdateSuggestedPower();



			// Crew buttons are first filled after waiting one fixed update instead of
			// synchronously in Start.
			StartCoroutine(UpdateCrewListAsync());
        }

        void UpdateRefill()
        {
            // Mirrors refillFleet on the toggle, passing false as UIToggle.Set's second argument.
            utRefill.Set(viewModel.refillFleet, false);
        }

		void UpdateSuggestedPower()
		{
			// An empty string hides the whole suggested-power block. Any other value is shown as
			// the label text.
			if (viewModel.suggestedPower != string.Empty) {
				objSuggestedPower.SetActive (true);
				lblSuggestedPower.text = viewModel.suggestedPower;
			} else {
				objSuggestedPower.SetActive (false);
			}
		}

        void UpdateAttrEntries()
        {
            attrGrid.minIndex = 0;
            // Resets the range from the current list and rebuilds the visible rows. An empty list
            // gives maxIndex -1.
            attrGrid.maxIndex = viewModel.attrEntries.Count - 1;
            attrGrid.ForceResetContent();
        }

        void UpdateAttEntry(GameObject go, int wrapIndex, int realIndex)
        {
            // Rows scrolled outside 0..Count-1 are left unchanged. attrViews needs an entry for
            // every wrapIndex the grid uses.
            if (realIndex >= attrGrid.minIndex && realIndex <= attrGrid.maxIndex)
            {
                attrViews[wrapIndex].viewModel.UpdateContent(viewModel.attrEntries[realIndex]);
            }
        }

		void UpdateDefense()
		{
			// Exactly one of the defense and deploy groups is active at a time.
			objDefense.SetActive(viewModel.defense);
			objDeploy.SetActive(!viewModel.defense);

            // Both navigation buttons follow the same nextBtnEnabled flag, so they appear and
            // disappear together.
            btnNext.gameObject.SetActive(viewModel.nextBtnEnabled);
            btnPrev.gameObject.SetActive(viewModel.nextBtnEnabled);

		}

		void UpdateDeployBtn()
		{
            // Example: 0 battleships, 2 troops, 0 landing units and not in operation gives a sum
            // of 2, so deploy is enabled. If inOperation is true, it is disabled whatever the
            // counts.
            btnDeploy.isEnabled = (!viewModel.inOperation && viewModel.iBsToBattle+viewModel.iTroopToBattle+viewModel.iLandToBattle > 0);

            // Defense checks only that the sum is above zero and ignores inOperation.
            btnDefense.isEnabled = (viewModel.iBsToBattle + viewModel.iTroopToBattle + viewModel.iLandToBattle > 0);
		}

        void UpdateCrewList()
        {
            int i = 0;
            // Buttons are filled in list order. With 6 crew view models and 4 buttons, only the
            // first 4 are shown, and the rest are skipped by the break.
            foreach (var vm in viewModel.crewVmLists)
            {
                if (i < btnCrewList.Count)
                {
                    btnCrewList[i].viewModel.UpdateContent(vm);
                }
                else
                {
                    break;
                }

                i++;
            }
        }

        IEnumerator UpdateCrewListAsync()
        {
            yield return new WaitForFixedUpdate();
            UpdateCrewList();
        }

        void UpdateItemList()
        {
            // minIndex is not reset here, so this relies on Start having set it to 0.
            grid.maxIndex = viewModel.itemVMList.Count - 1;
            grid.ForceResetContent();
        }

        void UpdateBtnShipDeploy(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
            {
                btnShipDeployViewList[wrapIndex].viewModel.UpdateContent(viewModel.itemVMList[realIndex]);
            }
        }
    }
}

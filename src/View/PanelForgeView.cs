/*
 * Runs the forge panel, which switches between a forge tab and a rob tab. Start binds labels,
 * buttons and visibility to PanelForgeVM, and each hierarchy button passes its own index to
 * ChangeHeirarchy. UpdateHierarchy refreshes the hierarchy icons and selection, then rebuilds the
 * fleet-location wrap list. UpdateReq fills the requirement icons once on the first Update and
 * again whenever reqs changes.
 */
using UnityEngine;
using System;

namespace View
{
	[ViewAttribute("05_Prefabs/UI/Farm/panel forge")]
	public class PanelForgeView : UIView
	{
		[SerializeField]
		private UILabel lblItemName;
		[SerializeField]
		private UILabel lblMoney;
		[SerializeField]
		private UIButton btnClose;
		[SerializeField]
		private UIButton btnForge;
		[SerializeField]
		private UIButton[] btnHierarchy;
		[SerializeField]
		private UISprite[] iconHierarchy;
		[SerializeField]
		private GameObject[] selectedHierarchy;
		[SerializeField]
		private UISprite sptIcon;
		[SerializeField]
		private ThingIconView[] reqViews;
		[SerializeField]
		private UIButton btnTabForge;
		[SerializeField]
		private UIButton btnTabRob;
		[SerializeField]
		private GameObject objForge;
		[SerializeField]
		private GameObject objRob;
		[SerializeField]
		private UIWrapContentMF grid;
		[SerializeField]
		private FleetLocationRowView[] fleetLocationViews;
		[SerializeField]
		private UILabel lblRobMessage;
		/// <summary>
		/// Set on the first Update so the requirement views are filled from there only once; later
		/// refreshes come through the reqs binding.
		/// </summary>
		bool reqUpdated = false;
		
		public new ViewModel.PanelForgeVM viewModel
		{
			get
			{
				return (ViewModel.PanelForgeVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}
		
		protected override void Start()
		{
			base.Start();
			this.Bind(lblItemName, viewModel, vm => vm.itemName, true);
			this.Bind(lblMoney, viewModel, vm => vm.money, true);
			this.Bind(lblRobMessage, viewModel, vm => vm.robMessage, true);
			base.Bind(btnClose, viewModel.Close);
			base.Bind(btnForge, viewModel.Forge);
			for(int i = 0 ; i < btnHierarchy.Length; i++)
			{
				// Each delegate captures its own copy of the index; if the loop variable were
				// captured, every button with three buttons would pass 3.
				int capti = i;
				base.Bind(btnHierarchy[capti], delegate() { viewModel.ChangeHeirarchy(capti); });
			}
			
			this.Bind(sptIcon, viewModel, vm => vm.icon);
			this.Bind(viewModel, vm => vm.cfgThingHierarchy, UpdateHierarchy);
			this.Bind(viewModel, vm => vm.reqs, UpdateReq);
			this.Bind(objForge, viewModel, vm=>vm.forge);
			this.Bind(objRob, viewModel, vm=>vm.rob);
			base.Bind(btnTabForge, viewModel.TabForge);
			base.Bind(btnTabRob, viewModel.TabRob);
			this.Bind(viewModel, vm=>vm.forgeDisabled, UpdateForgeDisabled);
			UpdateHierarchy();
			UpdateForgeDisabled();
		}

		/// <summary>
		/// When forging is disabled, both tabs are hidden and the rob panel is forced on. Otherwise
		/// both tabs are shown and each panel follows the view model's forge and rob flags.
		/// </summary>
		private void UpdateForgeDisabled()
		{			
			if(viewModel.forgeDisabled == true)
			{
				btnTabRob.gameObject.SetActive(false);
				btnTabForge.gameObject.SetActive(false);
				
				objRob.SetActive(true);
				objForge.SetActive(false);
			}
			else
			{
				btnTabRob.gameObject.SetActive(true);
				btnTabForge.gameObject.SetActive(true);
				objRob.SetActive(viewModel.rob);
				objForge.SetActive(viewModel.forge);
			}
		}
		
		/// <summary>
		/// Walks the icon slots. Slot i is shown with iconHierarchy[i] and marked selected only
		/// when i equals currentHierarchy; slots at or past cfgThingHierarchy.Count hide their
		/// button. btnHierarchy and selectedHierarchy must be at least as long as iconHierarchy.
		/// With 2 entries and 4 slots, slots 2 and 3 are hidden.
		/// </summary>
		private void UpdateHierarchy()
		{
			for(int i = 0 ; i < iconHierarchy.Length; i++)
			{
				if(viewModel.cfgThingHierarchy.Count > i)
				{
					iconHierarchy[i].spriteName = viewModel.iconHierarchy[i];
					btnHierarchy[i].gameObject.SetActive(true);
					selectedHierarchy[i].SetActive(i == viewModel.currentHierarchy);
				}
				else
				{
					btnHierarchy[i].gameObject.SetActive(false);	
				}
				
			}
			
			UpdatePlanet();
		}
		
		void Update()
		{
			if(reqUpdated == false)
			{
				reqUpdated = true;
				UpdateReq();
			}
		}
		
		/// <summary>
		/// Shows one requirement view per entry in reqs and hides the rest; entries beyond
		/// reqViews.Length get no view.
		/// </summary>
		private void UpdateReq()
		{
			for(int i = 0; i < reqViews.Length; i++)
			{
				if(i < viewModel.reqs.Count)
				{
					reqViews[i].gameObject.SetActive(true);
					reqViews[i].viewModel.UpdateContent(viewModel.reqs[i]);
				}
				else
				{
					reqViews[i].gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the fleet-location list from the current count and reassigns the item callback
		/// each time; a count of 0 gives maxIndex -1.
		/// </summary>
		private void UpdatePlanet()
		{
			grid.onInitializeItem = UpdatePlanetLocationEntry;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.fleetLocations.Count - 1;
			grid.ForceResetContent();
		}
		
		/// <summary>
		/// wrapIndex selects the pooled row view and realIndex selects the fleet location; indexes
		/// outside the grid's range are skipped.
		/// </summary>
		private void UpdatePlanetLocationEntry(GameObject go, int wrapIndex, int realIndex)
		{
			bool inScreen = realIndex >= grid.minIndex && realIndex <= grid.maxIndex;
			if (inScreen)
			{
				fleetLocationViews[wrapIndex].viewModel.UpdateContent(viewModel.fleetLocations[realIndex]);
			}
		}
	}
}

/*
 * Opens a popup that lists one building-description child for each thing type of the building
 * passed in. UpdateContent copies initialBuilding and highlight from the bundle, and the
 * constructor then builds the children from them. A child is highlighted only when highlighting
 * was requested and the account's selected adventure quest's thing has that type.
 */
using View;
using System.Collections.Generic;
using Model;
using Model.Game;
using Service;
using Model.Farm;


namespace ViewModel
{
    [ViewModel(typeof(PanelSelectBldgView))]
	public class PanelSelectBldgVM : MainTopPopupVM
    {
		public class Parameters
		{
			public CfgInitialBuilding initialBuilding;
			public bool highlight = false;
		}

		private CfgInitialBuilding _initialBuilding;
		public CfgInitialBuilding initialBuilding
		{
			get { return _initialBuilding; }
			private set { SetProperty(ref _initialBuilding, value, () => initialBuilding); }
		}

		private List<PanelBuildingDescVM> _buildingDescVms;
		public List<PanelBuildingDescVM> buildingDescVms
		{
			get { return _buildingDescVms; }
			private set { SetProperty(ref _buildingDescVms, value, () => _buildingDescVms); }
		}

		private bool _highlight = false;
		public bool highlight
		{
			get { return _highlight; }
			private set { SetProperty(ref _highlight, value, () => highlight); }
		}

		private UsrGameAccount acc;

		/// <summary>
		/// UpdateContent must run first, since the loop reads initialBuilding and
		/// CreateDescVmHelper reads highlight.
		/// </summary>
		public PanelSelectBldgVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
				this.UpdateContent(parameterBundle.Read<Parameters>());

			acc = GameAccountService.GetUsrGameAccount();
			buildingDescVms = new List<PanelBuildingDescVM>();
			//Highlight in building that will contain a selected adv quest
			foreach(var thingType in initialBuilding.thingTypes)
			{
				CreateDescVmHelper(thingType);
			}
		}

		/// <summary>
		/// Every child shares the building's position and positionId and differs only in type and
		/// highlight.
		/// </summary>
		private void CreateDescVmHelper(ThingType _thingType)
		{
			bool found = false;
			// Checked only when highlighting was requested and an adventure quest is selected.
			if (highlight && acc.selectedAdvQuest != null)
			{
				var cfgThing = ItemService.GetCfgThingByCfgId(acc.selectedAdvQuest.cfgThingId);
				if(cfgThing.thingType == _thingType)
				{
					found = true;
				}
			}
			VMBundle pBundle = new VMBundle();
			PanelBuildingDescVM.Parameters parameters = new PanelBuildingDescVM.Parameters {
				buildingType = _thingType,
				position = initialBuilding.position.v,
				positionId = initialBuilding.positionId,
				highlight = found
			};
			pBundle.Write<PanelBuildingDescVM.Parameters>(parameters);
			buildingDescVms.Add(CreateViewModel<PanelBuildingDescVM>(pBundle));
		}

		/// <summary>
		/// Called from the constructor before the children are built.
		/// </summary>
		public void UpdateContent(Parameters parameters)
		{
			this.initialBuilding = parameters.initialBuilding;
			this.highlight = parameters.highlight;
		}

		public override void Close()
		{
			base.Close();
		}
    }
}

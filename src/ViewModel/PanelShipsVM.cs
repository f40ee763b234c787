/*
 * Shows the account's ships in three tabs (all, troops, battleships) with a "Ships Built :
 * current/capacity" line. The constructor binds changes to shipDict and vals to UpdateCount, so
 * the counter stays current without a rebuild. It then fills the list for the default Troops tab.
 * Each tab switch sets panelType and then rebuilds the entries through AssignShips, which also
 * recomputes the counter for the new tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using Model.Item;
using Prime31;
using UnityEngine;
using View;
using System.Linq.Expressions;
using Object = UnityEngine.Object;

namespace ViewModel
{
[ViewModel(typeof(PanelShipsView))]
public class PanelShipsVM : MainTopPopupVM
{
	#region constructor
	public UsrGameAccount	acc;

	public PanelShipsVM (VMBundle parameterBundle = null)
	{
		this.acc = Service.GameAccountService.GetUsrGameAccount();
		this.Bind (this.acc, 
				   g => g.shipDict, 
				   UpdateCount);

		this.Bind(this.acc,
				  g => g.vals,
				  UpdateCount);

		if (parameterBundle != null)

		{
			// Parameters are read only when a bundle is given.
			this.UpdateContent (parameterBundle.Read<Parameters>());
		}

		// Troops matches the initial value of _panelType.
		AssignShips (Service.ShipService.GetAllTroops ());
	}
	#endregion

	#region Properties
	private ShipEntryVM.Parameters[] _shipEntrys;
	public ShipEntryVM.Parameters[] shipEntrys
	{
		get
		{ return _shipEntrys; }
		set
		{
			this.SetProperty(ref _shipEntrys, value, () => shipEntrys);
		}
	}

	private PanelType _panelType = PanelType.Troops;
	public PanelType panelType
	{
		get
		{ return _panelType; }
		private set
		{
			this.SetProperty(ref _panelType, value, () => panelType);
		}
	}

	private string _shipsBuilt = string.Empty;
	public string shipsBuilt
	{
		get
		{ return _shipsBuilt; }
		private set
		{
			this.SetProperty(ref _shipsBuilt, value, () => shipsBuilt);
		}
	}

	private bool _empty;
	public bool empty
	{
		get
		{
			return _empty;
		}
		private set
		{
			this.SetProperty(ref _empty, value, () => empty);
		}
	}
	#endregion

	#region Services
	private void AssignShips(List<UsrShip> usrShips)
	{
		// The backing field is written directly, so no change event fires per element. The single
		// notification comes after empty and the counter are updated.
		this._shipEntrys = new ShipEntryVM.Parameters[usrShips.Count];
		for(var i = 0; i < usrShips.Count; i++)
		{
			this._shipEntrys[i] = new ShipEntryVM.Parameters()
			{
				usrShip = usrShips[i]
			};
		}
		// With an empty list, empty becomes true.
		empty = usrShips.Count <= 0;
		UpdateCount();
		this.OnPropertyChanged(() => shipEntrys);
	}

	private void UpdateCount()
	{
		int count = 0;
		int curr = 0;
		// Capacity and built count depend on the current tab, so panelType must be set before this
		// runs.
		switch(this.panelType)
		{
		case PanelType.All:
			// The four capacities are summed before the cast to int, so only the total is
			// truncated.
			count = (int)(acc.vals.GetValueOrDefault(VarType.CvCap) + acc.vals.GetValueOrDefault(VarType.DsCap) + acc.vals.GetValueOrDefault(VarType.FgCap) + acc.vals.GetValueOrDefault(VarType.BsCap));
			curr = Service.GameAccountService.GetShipsBuilt(CharacterClass.Tank) + Service.GameAccountService.GetShipsBuilt(CharacterClass.Speeder) + Service.GameAccountService.GetShipsBuilt(CharacterClass.Ranger) + Service.GameAccountService.GetBsBuilt();
			break;
				
		case PanelType.Battleships:
			count = (int)acc.vals.GetValueOrDefault(VarType.BsCap);
			curr = Service.GameAccountService.GetBsBuilt();
			break;
						
		case PanelType.Troops:
			// For example, caps of 10, 5 and 5 with 12 built give "Ships Built : 12/20".
			count = (int)(acc.vals.GetValueOrDefault(VarType.CvCap) + acc.vals.GetValueOrDefault(VarType.DsCap) + acc.vals.GetValueOrDefault(VarType.FgCap));
			curr = Service.GameAccountService.GetShipsBuilt(CharacterClass.Tank) + Service.GameAccountService.GetShipsBuilt(CharacterClass.Speeder) + Service.GameAccountService.GetShipsBuilt(CharacterClass.Ranger);
			break;
		}
		this.shipsBuilt = string.Format("{0} : {1}/{2}", Language.Get("Ships Built"), curr, count);
	}

	public void Tab1All()
	{
		// Returning early when the tab is already active avoids rebuilding an unchanged list.
		if (this.panelType == PanelType.All)
		{
			return;
		}
		this.panelType = PanelType.All;
		AssignShips(Service.ShipService.GetAllUsrships());
	}

	public void Tab2Troops()
	{
		if (this.panelType == PanelType.Troops)
		{
			return;
		}
		this.panelType = PanelType.Troops;
		AssignShips(Service.ShipService.GetAllTroops());
	}

	public void Tab3Battleships()
	{
		if (this.panelType == PanelType.Battleships)
		{
			return;
		}
		// The tab is set before AssignShips because UpdateCount reads it.
		this.panelType = PanelType.Battleships;
		AssignShips(Service.ShipService.GetAllBattleships());
	}
	#endregion

	#region Factory Methods
	public static PanelShipsVM Create()
	{
		VMBundle bundle = new VMBundle();
		Parameters parameters = new Parameters();

		bundle.Write(parameters);
		// The bundle carries an empty Parameters, so the constructor takes the parameter branch.
		return BaseVM.CreateViewModel<PanelShipsVM> (bundle);
	}
	#endregion

	#region Enum
	public enum PanelType
	{
		All,
		Troops,
		Battleships,
	}
	#endregion

	#region parameters
	public class Parameters
	{
	}
	#endregion

	#region Update Services
	public void UpdateContent(Parameters parameters)
	{
	}
	#endregion
}
}

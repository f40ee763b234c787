/*
 * Backs one modifier slot of a ship: given a ship and a slot type, it shows either the installed
 * modifier's description, icon and stat lines with a Remove label, or an empty slot with an Add
 * label and an optional highlight. Parameters come in a VMBundle through the constructor and go to
 * UpdateContent. UpdateContent stores the ship and type, binds the ship's modifierDict to
 * UpdateVals and runs UpdateVals once to fill the display strings. ChangeCrew opens a modifiers
 * panel for the slot and keeps it so Dispose can close it.
 */
using System.Linq.Expressions;
using System.Collections.Generic;

namespace ViewModel
{
	[ViewModel(typeof(View.ModifierEntryView))]
	public class ModifierEntryVM : BaseVM
	{
		public class Parameters
		{
			public Model.ModifierType modifierType;
			public Model.Item.UsrShip usrShip;
		}

		Model.ModifierType _modifierType;
		public Model.ModifierType modifierType
		{
			get { return _modifierType; }
			set { SetProperty (ref _modifierType, value, () => modifierType); }
		}
		
		Model.Item.UsrShip _usrShip;
		public Model.Item.UsrShip usrShip
		{
			get { return _usrShip; }
			set { SetProperty (ref _usrShip, value, () => usrShip); }
		}
		
		/// <summary>
		/// Each display string starts as its own property name, so an unfilled entry shows that
		/// text until UpdateVals or a setter replaces it.
		/// </summary>
		string _crewButtonT = "crewButtonT";
		public string crewButtonT
		{
			get { return _crewButtonT; }
			set { SetProperty (ref _crewButtonT, value, () => crewButtonT); }
		}
		
		string _name = "name";
		public string name
		{
			get { return _name; }
			set { SetProperty (ref _name, value, () => name); }
		}
		
		string _crewStatValues = "crewStatValues";
		public string crewStatValues
		{
			get { return _crewStatValues; }
			set { SetProperty (ref _crewStatValues, value, () => crewStatValues); }
		}
		
		string _crewStatNames = "crewStatNames";
		public string crewStatNames
		{
			get { return _crewStatNames; }
			set { SetProperty (ref _crewStatNames, value, () => crewStatNames); }
		}
		
		string _icon = "icon";
		public string icon
		{
			get { return _icon; }
			set { SetProperty (ref _icon, value, () => icon); }
		}
		
		bool _highlight;
		public bool highlight
		{
			get { return _highlight; }
			set { SetProperty (ref _highlight, value, () => highlight); }
		}

		bool isDestroy;

		/// <summary>
		/// Panel opened by ChangeCrew, held so Dispose can close it.
		/// </summary>
		BaseVM popup;

		public void ChangeCrew()
		{
			// Adding an empty string turns the enum into its member name, so Atk becomes "Atk",
			// the same key UpdateVals looks up in modifierDict.
			popup = PanelModifiersVM.Create(usrShip, modifierType + "");
		}
		
		public void ChangeCrew2()
		{
			ChangeCrew();
		}
		
		public override void Dispose()
		{
			// Any open panel is closed before base disposal so it does not outlive this entry.
			if (popup != null) {
				popup.Close();
			}
			popup = null;
			base.Dispose ();
		}

		/// <summary>
		/// The Parameters written here are empty, so the ship is null and the type is the enum
		/// default, and UpdateContent returns before binding.
		/// </summary>
		public static ModifierEntryVM Create()
		{
			VMBundle parameters = new VMBundle();
			Parameters content = new Parameters();
			parameters.Write(content);
			
			return CreateViewModel<ModifierEntryVM>(parameters);
		}
		
		public ModifierEntryVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		void UpdateVals()
		{
			Model.Item.UsrModifier usrMod;
			if (usrShip.modifierDict.ContainsKey(modifierType + "")) {
				highlight = false;
				usrMod = usrShip.modifierDict[modifierType + ""];
			
				// A key that maps to null skips this block and ends up on the Add path below, the
				// same as an empty slot.
				if (usrMod != null)
				{
					isDestroy = true;
					crewButtonT = "Remove";
	
					Model.Item.CfgModifier cfgMod = usrMod.cfgModifier;
	
	
					name = cfgMod.desc;
					icon = cfgMod.icon;
	
	
					crewStatNames = string.Empty;
					crewStatValues = string.Empty;
	
					
					// A multiplier type is handled by the first switch and skips the second.
					foreach (KeyValuePair<Model.VarType, double> pair in usrMod.vals)
					{
						Model.VarType var = pair.Key;
						switch (var)
						{
						case Model.VarType.BsCvAtkMult:
						case Model.VarType.BsDsAtkMult:
						case Model.VarType.BsFgAtkMult:
						case Model.VarType.BsAtkMult:
							crewStatNames += Language.Get("ATK") + "\n";
							// Multiplier values are fractions shown as percents, so 0.15 prints as
							// "15.0%".
							crewStatValues += string.Format("{0:N1}%\n", pair.Value * 100);
							continue;
						case Model.VarType.BsCvDfMult:
						case Model.VarType.BsDsDfMult:
						case Model.VarType.BsFgDfMult:
						case Model.VarType.BsDfMult:
							crewStatNames += Language.Get("DEF") + "\n";
							crewStatValues += string.Format("{0:N1}%\n", pair.Value * 100);
							continue;
						case Model.VarType.BsCvHpMult:
						case Model.VarType.BsDsHpMult:
						case Model.VarType.BsFgHpMult:
						case Model.VarType.BsHpMult:
							crewStatNames += Language.Get("HP") + "\n";
							crewStatValues += string.Format("{0:N1}%\n", pair.Value * 100);
							continue;
						}
						switch (var)
						{
						case Model.VarType.BsCvAtk:
						case Model.VarType.BsDsAtk:
						case Model.VarType.BsFgAtk:
						case Model.VarType.BsAtk:
							crewStatNames += Language.Get("ATK") + "\n";
							// Flat bonuses print as plain numbers with one decimal, so 25 prints
							// as "25.0".
							crewStatValues += string.Format("{0:N1}\n", pair.Value);
							break;
						case Model.VarType.BsCvDf:
						case Model.VarType.BsDsDf:
						case Model.VarType.BsFgDf:
						case Model.VarType.BsDf:
							crewStatNames += Language.Get("DEF") + "\n";
							crewStatValues += string.Format("{0:N1}\n", pair.Value);
							break;
						case Model.VarType.BsCvHp:
						case Model.VarType.BsDsHp:
						case Model.VarType.BsFgHp:
						case Model.VarType.BsHp:
							crewStatNames += Language.Get("HP") + "\n";
							crewStatValues += string.Format("{0:N1}\n", pair.Value);
							break;
						default:
							// Any other variable is labelled through FarmService and shown as a
							// percent, like the multipliers.
							crewStatNames += Service.FarmService.GetAttributeName(var) + "\n";
							crewStatValues += string.Format("{0:N1}%\n", pair.Value * 100);
							break;
						}
					}
					// Returning here keeps the stats just filled in from being overwritten by the
					// empty-slot texts below.
					return;
				}
			}
			else {
				highlight = false;
				Model.Game.UsrGameAccount gameAcct = Service.GameAccountService.GetUsrGameAccount();
				// The highlight turns on only while the selected quest is of the EquipModifer type
				// and the account owns a modifier of this slot's type that fits this ship's class
				// or any class.
				if (gameAcct.selectedAdvQuest != null && gameAcct.selectedAdvQuest.questType == Model.QuestType.EquipModifer) {
					foreach (KeyValuePair<string, Model.Item.UsrModifier> pair in gameAcct.modifierDict) {

						Model.CharacterClass shipType = pair.Value.ShipType();
						Model.ModifierType modType = pair.Value.modifierType;
	
						if( shipType == Model.CharacterClass.Any || shipType == usrShip.classType ) {
							if( modifierType == modType ) {
								highlight = true;
								break;
							}
							
						} 
					}
				}
			}

			isDestroy = true;
			crewButtonT = "Add";

			// Only these three types get a slot name; for any other type, name keeps whatever
			// value it had before.
			if (modifierType == Model.ModifierType.Atk) {
				name = "Attack Extension Slot";
			} else if (modifierType == Model.ModifierType.Def) {
				name = "Defense Extension Slot";
			} else if (modifierType == Model.ModifierType.Hp) {
				name = "Hull Extension Slot";
			}
			crewStatValues = string.Empty ;
			crewStatNames = string.Empty ;
			icon = string.Empty ;		
		}

		public void UpdateContent(Parameters parameters)
		{
			// Earlier bindings are cleared first so an entry reused for another ship stops
			// reacting to the old one.
			ClearBindings ();	
			this.usrShip = parameters.usrShip;
			this.modifierType = parameters.modifierType;
			// An entry made with no ship yet (Create) keeps its placeholder texts until it gets one.
			if (usrShip == null) {
				return;
			}
			// The binding reruns UpdateVals when the ship's modifierDict changes, and the direct
			// call fills the texts right away.
			Bind (usrShip, u => u.modifierDict, UpdateVals);
			UpdateVals ();
		}
	}
}

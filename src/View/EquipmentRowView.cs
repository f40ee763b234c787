/*
 * Represents one row of equipment icons and holds the icon views for that row. UpdateContent uses
 * the array only to decide visibility: null hides the row and any array, even an empty one, shows
 * it.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{ 
	[View("05_Prefabs/UI/Equipment/Equipment Row 5")]
	public class EquipmentRowView: UIView
	{
		[SerializeField] List<EquipmentIconView> equipmentIconViewList;

		public new ViewModel.EquipmentRowVM viewModel{
			get{ return (ViewModel.EquipmentRowVM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			base.Start ();
		}

		void Update(){
		}

		public void UpdateContent(ViewModel.EquipmentIconVM[] equipmentIconVMs){
			gameObject.SetActive (equipmentIconVMs != null);
		}
	}
}

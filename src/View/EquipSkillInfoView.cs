/*
 * Displays an equipment skill's name and description from a view model that can be swapped. Start
 * calls ChangeVM(null), so the panel starts hidden until a caller passes a model. Each later
 * ChangeVM clears earlier bindings and binds both labels to the new model.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/equip skill info")]
	public class EquipSkillInfoView: UIView
	{
		[SerializeField] UILabel lblName;
		[SerializeField] UILabel lblDescription;

		public new ViewModel.EquipSkillInfoVM viewModel{
			get{ return (ViewModel.EquipSkillInfoVM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			ChangeVM(null);
		}

		void Update(){
		}

		public void ChangeVM(ViewModel.EquipSkillInfoVM myVM){

			ClearAllBindings ();

			if (myVM == null) {
				gameObject.SetActive (false);
				return;
			}
			gameObject.SetActive (true);

			viewModel = myVM;
			this.Bind (lblName, viewModel, x => x.name);
			this.Bind (lblDescription, viewModel, x => x.description);

			VMChanged ();
		}
	}
}

/*
 * Shows one class-skill button for a view model that can be swapped at runtime. ChangeVM calls
 * ClearAllBindings, hides the object when given null, and otherwise shows it. It then stores the
 * new model and runs the refresh hooks before VMChanged.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Class Skill Button")]
	public class ClassSkillButtonView: UIView
	{
		[SerializeField] UILabel lblSkillName;
		[SerializeField] UILabel lblSkillType;
		[SerializeField] UILabel lblSkillLevel;
		[SerializeField] UILabel lblRequiredLevel;
		[SerializeField] UIButton classSkillBtn;
		[SerializeField] UISprite sptExp;
		[SerializeField] UITexture texSkillIcon;
		[SerializeField] GameObject selectedObj;
		[SerializeField] GameObject lockedObj;

		public new ViewModel.ClassSkillButtonVM viewModel{
			get{ return (ViewModel.ClassSkillButtonVM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
		}

		void Update(){
		}

		public void ChangeVM(ViewModel.ClassSkillButtonVM myVM){

			// Runs before the null check, so bindings tied to the previous model are cleared even
			// when the button is about to be hidden.
			ClearAllBindings ();

			if (myVM == null) {
				gameObject.SetActive (false);
				return;
			}
			gameObject.SetActive (true);

			viewModel = myVM;

			OnIsSelectedChanged ();
			OnUpdatedFillAmount ();
			VMChanged ();
		}

		void OnIsSelectedChanged(){
		}
		void OnUpdatedFillAmount(){
		}

	}
}

/*
 * Shows an equipment item on two tabbed pages: one holds the details text, the other the skill
 * name, icon and description. The two buttons are bound to the model's Details and Skill members
 * together with a click sound path. A binding on currentPage calls OnPageChange, which maps page 0
 * or 1 onto PagesControl.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Equipment Info Box3")]
	public class EquipmentInfoBox3View: UIView
	{
		[SerializeField] UILabel lblDetails;
		[SerializeField] UILabel lblSkillName;
		[SerializeField] UILabel lblSkillContent;
		[SerializeField] UIButton btnSkill;
		[SerializeField] UIButton btnDetails;
		[SerializeField] UITexture texSkillIcon;
		[SerializeField] GameObject GO_Details;
		[SerializeField] GameObject GO_Skill;

		public new ViewModel.EquipmentInfoBox3VM viewModel{
			get{ return (ViewModel.EquipmentInfoBox3VM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			base.Start ();
			this.Bind (lblDetails, viewModel, x=>x.content);
			this.Bind (lblSkillContent, viewModel, x=>x.skillContent);
			this.Bind (lblSkillName, viewModel, x=>x.skillName);
			this.Bind (texSkillIcon, viewModel, x=>x.skillIcon);
			Bind (btnSkill, viewModel.Skill, "07_sfx/sfx generic click");
			Bind (btnDetails, viewModel.Details, "07_sfx/sfx generic click");
			this.Bind (viewModel, x => x.currentPage,OnPageChange);
			// Called once directly so the matching page is visible before currentPage first
			// changes.
			OnPageChange ();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
		}

		void Update()
		{
		}

		void OnPageChange()
		{
			switch (viewModel.currentPage) {
			case 0:
				PagesControl (true, false);
				break;
			case 1:
				PagesControl (false, true);
				break;
			// Any page other than 0 or 1 leaves both pages and both toggles as they were.
			default:
				break;
			}
		}

		/// <summary>
		/// The first flag drives the details page and its button, the second the skill page and its
		/// button.
		/// </summary>
		void PagesControl(bool _page1Enable, bool _page2Enable)
		{
			GO_Details.SetActive (_page1Enable);
			GO_Skill.SetActive (_page2Enable);
			// Each tab's UIToggle is set to match its page's visibility, so the highlighted tab
			// and the visible page stay in step.
			btnDetails.gameObject.GetComponent<UIToggle> ().Set (_page1Enable, true);
			btnSkill.GetComponent<UIToggle> ().Set (_page2Enable, true);
		}
	}
}

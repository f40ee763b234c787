/*
 * Lists up to six attribute rows of an equipment item, each made of a title label, a value label
 * and an icon sprite. Start binds all eighteen widgets to the matching numbered view-model
 * properties. It also subscribes OnUpdate to the model's onUpdate event and adds a 0.15-second
 * fade-in to the panel.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Equipment Info Box2")]
	public class EquipmentInfoBox2View: UIView
	{
		[SerializeField] UILabel lblTitle1;
		[SerializeField] UILabel lblTitle2;
		[SerializeField] UILabel lblTitle3;
		[SerializeField] UILabel lblTitle4;
		[SerializeField] UILabel lblTitle5;
		[SerializeField] UILabel lblTitle6;
		[SerializeField] UILabel lblAttribute1;
		[SerializeField] UILabel lblAttribute2;
		[SerializeField] UILabel lblAttribute3;
		[SerializeField] UILabel lblAttribute4;
		[SerializeField] UILabel lblAttribute5;
		[SerializeField] UILabel lblAttribute6;
		[SerializeField] UISprite sptAttrIcon1;
		[SerializeField] UISprite sptAttrIcon2;
		[SerializeField] UISprite sptAttrIcon3;
		[SerializeField] UISprite sptAttrIcon4;
		[SerializeField] UISprite sptAttrIcon5;
		[SerializeField] UISprite sptAttrIcon6;

		public new ViewModel.EquipmentInfoBox2VM viewModel{
			get{ return (ViewModel.EquipmentInfoBox2VM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			base.Start ();

			// Subscribing dereferences viewModel, so the model must be assigned before Start runs.
			viewModel.onUpdate += () => {
				OnUpdate();
			};
			// Indexes pair across the three groups: lblTitleN, lblAttributeN and sptAttrIconN bind
			// to titleN, attributeN and attrIconN. Changing the numbering in one group without the
			// others mixes up the rows.
			this.Bind (lblTitle1, viewModel, x => x.title1);
			this.Bind (lblTitle2, viewModel, x => x.title2);
			this.Bind (lblTitle3, viewModel, x => x.title3);
			this.Bind (lblTitle4, viewModel, x => x.title4);
			this.Bind (lblTitle5, viewModel, x => x.title5);
			this.Bind (lblTitle6, viewModel, x => x.title6);
			this.Bind (lblAttribute1, viewModel, x => x.attribute1);
			this.Bind (lblAttribute2, viewModel, x => x.attribute2);
			this.Bind (lblAttribute3, viewModel, x => x.attribute3);
			this.Bind (lblAttribute4, viewModel, x => x.attribute4);
			this.Bind (lblAttribute5, viewModel, x => x.attribute5);
			this.Bind (lblAttribute6, viewModel, x => x.attribute6);
			this.Bind (sptAttrIcon1, viewModel, x => x.attrIcon1);
			this.Bind (sptAttrIcon2, viewModel, x => x.attrIcon2);
			this.Bind (sptAttrIcon3, viewModel, x => x.attrIcon3);
			this.Bind (sptAttrIcon4, viewModel, x => x.attrIcon4);
			this.Bind (sptAttrIcon5, viewModel, x => x.attrIcon5);
			this.Bind (sptAttrIcon6, viewModel, x => x.attrIcon6);
			// Runs last, after every binding is in place, with the same 0.15 values the other
			// equipment panels use.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
		}

		void Update(){
		}

		void OnUpdate(){
		}
	}
}

/*
 * Shows an equipment item's summary: name, cost, info, experience, total power, icon, star and
 * level. Start binds most widgets directly and subscribes OnUpdate to the model's onUpdate event.
 * OnUpdate covers the values that are not bound: the two bar fill amounts and the level text.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Equipment Info Box1")]
	public class EquipmentInfoBox1View: UIView
	{
		[SerializeField] UILabel lblLevel;
		[SerializeField] UILabel lblCost;
		[SerializeField] UILabel lblInfo;
		[SerializeField] UILabel lblName;
		[SerializeField] UILabel lblExp;
		[SerializeField] UILabel lblTotalPower;
		[SerializeField] UITexture texIcon;
		[SerializeField] UISprite sptExpBar;
		[SerializeField] UISprite sptGetExpBar;
		[SerializeField] UISprite sptStar;

		public new ViewModel.EquipmentInfoBox1VM viewModel{
			get{ return (ViewModel.EquipmentInfoBox1VM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			base.Start ();

			// This dereferences viewModel, so the model has to be assigned before Start runs.
			viewModel.onUpdate += () => {
				OnUpdate();
			};

			this.Bind (lblTotalPower, viewModel, x => x.totalPower);
			this.Bind (lblCost, viewModel, x => x.cost);
			this.Bind (lblInfo, viewModel, x => x.info);
			this.Bind (lblName, viewModel, x => x.name);
			this.Bind (lblExp, viewModel, x => x.exp);
			this.Bind (texIcon, viewModel, x => x.icon);
			this.Bind (sptStar, viewModel, x => x.star);
			// Called once directly so the bars and level are correct before onUpdate first fires.
			OnUpdate ();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
		}

		void Update(){
		}

		void OnUpdate(){
			sptExpBar.fillAmount = viewModel.expBarFillAmount;
			sptGetExpBar.fillAmount = viewModel.getExpBarFillAmount;

			// A non-empty levelTo wins; for example, level "5" with levelTo "7" shows "7". A null
			// or empty levelTo falls back to level.
			if (!string.IsNullOrEmpty (viewModel.levelTo)) {
				lblLevel.text = viewModel.levelTo;
			} else {
				lblLevel.text = viewModel.level;
			}
		}
	}
}

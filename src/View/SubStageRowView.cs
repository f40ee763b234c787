/*
 * One sub-stage row in a list, filled directly from its view model rather than through value
 * bindings. ChangeVM swaps the model: it clears old bindings, rebinds the click command and
 * refreshes the description, status, prize texture and rarity star. OnEnable matches the selected
 * highlight to the toggle state.
 */
using UnityEngine;
using ViewModel;
using System.Linq.Expressions;

namespace View
{
	using System.Timers;

	[View("05_Prefabs/UI/Skill/Skill Row 10")]
	public class SubStageRowView : BaseView
	{
		#region UI Binding

		[SerializeField] private UIToggle toggle_selected;
		[SerializeField] private UILabel Lbl_SubStageDesc;
		[SerializeField] private UISprite Sprite_Completed;
		[SerializeField] private UITexture Texture_FirstPrize;
		[SerializeField] private UISprite Sprite_PrizeRarity;
		[SerializeField] private UIButton Btn_Clicked;

		#endregion

		public SubStageRowVM viewModel
		{
			get
			{
				return (SubStageRowVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		/// <summary>
		/// Binds the click command and redraws the fields; the fields do not update if the model
		/// changes later.
		/// </summary>
		public override void BindVM(BaseVM _vm)
		{
			base.BindVM (_vm);
			Bind (Btn_Clicked, viewModel.ClickCommand, "07_sfx/sfx generic click");
			UpdateInfo();
		}

		protected override void Start()
		{
			base.Start();
		}

		public void OnEnable()
		{
			// Keeps the highlight in step with the toggle each time the row is re-enabled.
			toggle_selected.activeSprite.alpha = toggle_selected.value ? 1f : 0f;
		}

		public void ChangeVM(SubStageRowVM vm)
		{
			// Clears old bindings first so the button does not keep running the old model's
			// command.
			ClearAllBindings();
			BindVM(vm);
			VMChanged();
		}

		public void UpdateInfo()
		{
			// For example subStageNum 3 and name Forest give "3 Forest".
			Lbl_SubStageDesc.text = viewModel.subStageNum.ToString() + " " + viewModel.subStageName;
			Sprite_Completed.spriteName = viewModel.completed ? "v5_map_status_complete" : "v5_map_status_new";
			Sprite_Completed.MakePixelPerfect();
			// textureUrl is a Resources path.
			Texture_FirstPrize.mainTexture = (Texture)Resources.Load(viewModel.textureUrl);
			// The rarity value picks the sprite, so prizeRarity 4 gives v4_icon_star4.
			Sprite_PrizeRarity.spriteName = "v4_icon_star" + viewModel.prizeRarity.ToString();
			if(viewModel.completed)
			{
				Texture_FirstPrize.color = viewModel.completed ? Color.grey : Color.white;
			}
		}
	}
}

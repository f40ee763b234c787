/*
 * Top bar with a back button and a title sprite bound to the view model's title, kept
 * pixel-perfect whenever the title changes.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Global/Panel title top bar")]
	public class PanelTitleTopBarView : UIView
	{
		#region UI Binding

		[SerializeField] private UIButton btnBack;
		[SerializeField] private UISprite sptTitle;
		[SerializeField] private UITexture sptBg;

		#endregion



		public PanelTitleTopBarVM viewModel
		{
			get
			{
				return (PanelTitleTopBarVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		protected override void Start ()
		{
			base.Start();

			Bind (sptTitle, viewModel, vm => vm.title);

			Bind (btnBack, viewModel.Back, "07_sfx/sfx generic click");

			// Resizes the sprite each time title changes, so a new sprite keeps its natural size.
			Bind (viewModel, vm => vm.title, OnSpriteChanged);
			// Called once now so the first title is sized too, not only later changes.
			OnSpriteChanged ();
		}

		void Update ()
		{
	
		}

		private void OnSpriteChanged()
		{
			sptTitle.MakePixelPerfect ();
		}
	}
}

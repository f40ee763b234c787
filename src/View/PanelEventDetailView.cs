/*
 * Shows the details of one event. Period, content, title, subtitle, banner texture, shard icon and
 * shard description each follow a view-model property. Close runs FadeOutNClose and the rank
 * button runs Rank. After binding, the panel gets a fade-in.
 */
using UnityEngine;
using System.Linq.Expressions;

namespace View
{
	[View("05_Prefabs/UI/Global/panel event detail")]
	public class PanelEventDetailView : UIView
	{
		[SerializeField] private UILabel lblPeriod = null;
		[SerializeField] private UILabel lblContent = null;
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UILabel lblSubTitle = null;
		[SerializeField] private UIButton btnClose = null;

		[SerializeField] private UIButton btnRank = null;

		[SerializeField] private UITexture txBanner = null;
		[SerializeField] private UISprite sptShard = null;
		[SerializeField] private UILabel lblShardDesc = null;


		public new ViewModel.PanelEventDetailVM viewModel
		{
			get { return (ViewModel.PanelEventDetailVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			base.Start();
			
			Bind(lblPeriod, viewModel, vm => vm.period);
			Bind(lblContent, viewModel, vm => vm.content);
			Bind(lblTitle, viewModel, vm => vm.title);
			Bind(lblSubTitle, viewModel, vm => vm.subTitle);
			// Unlike the close buttons on most panels here, this one plays the click sound rather
			// than the cancel sound.
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic click");
			Bind(btnRank, viewModel.Rank, "07_sfx/sfx generic click");
			Bind(txBanner, viewModel, vm => vm.banner);
			Bind(sptShard, viewModel, vm => vm.shardIcon);
			Bind(lblShardDesc, viewModel, vm => vm.shardDesc);

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
	}
}

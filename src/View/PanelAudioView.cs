/*
 * Shows the audio settings panel, with close, music and sound-effect buttons bound to PanelAudioVM
 * actions. The two toggles are set only once, from bgmEnabled and sfxEnabled, when the panel
 * starts; nothing here binds them to later changes.
 */
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Farm/panel audio")] 
	public class PanelAudioView : UIView 
	{
		[SerializeField] private UIButton btnClose = default;
		[SerializeField] private UIToggle utBgm = default;
		[SerializeField] private UIButton btnBgm = default;
		[SerializeField] private UIToggle utSfx = default;
		[SerializeField] private UIButton btnSfx = default;

		public ViewModel.PanelAudioVM viewModel
		{
			get { return (ViewModel.PanelAudioVM) base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnBgm, viewModel.Bgm, "07_sfx/sfx generic click");
			Bind(btnSfx, viewModel.Sfx, "07_sfx/sfx generic click");

			utBgm.Set(viewModel.bgmEnabled, false);
			utSfx.Set(viewModel.sfxEnabled, false);

			
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
	}
}

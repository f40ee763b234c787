/*
 * Runs a panel fade that survives scene loads. Fade is called once at Start and again whenever the
 * view model's fade property changes.
 */
using UnityEngine;
using System.Linq.Expressions;

namespace View
{
	[View("05_Prefabs/UI/Global/Panel Fade")]
	public class PanelFadeView : UIView
	{
		public new ViewModel.PanelFadeVM viewModel
		{
			get { return (ViewModel.PanelFadeVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			uiDontDestroyOnLoad = true;
			base.Start();
			
			Bind(viewModel, vm => vm.fade, Fade);
			Fade();
		}

		public void Fade()
		{
			// The mode picks the direction. FadeOutIn starts the same fade-out as FadeOut, and
			// both times are passed through unchanged.
			switch (viewModel.mode)
			{
			case ViewModel.PanelFadeVM.Mode.FadeIn:
				AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, viewModel.fadeOutTime, viewModel.fadeInTime);
				break;
			case ViewModel.PanelFadeVM.Mode.FadeOut:
				AddFadeInToPanel(UIPanelFadeIn.Mode.FadeOut, viewModel.fadeOutTime, viewModel.fadeInTime);
				break;
			case ViewModel.PanelFadeVM.Mode.FadeOutIn:
				AddFadeInToPanel(UIPanelFadeIn.Mode.FadeOut, viewModel.fadeOutTime, viewModel.fadeInTime);
				break;
			}
		}

		private void OnFadeInFinished()
		{
			gameObject.SetActive(false);
		}
	}
}

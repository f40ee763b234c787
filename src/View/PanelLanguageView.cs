/*
 * Shows the language picker: each of nine buttons calls ChangeLanguageHelper with its own language
 * code, and the close button plays the cancel sound and fades the panel out. The view model's
 * withClose flag is bound to both the close button's object and the background object, so the two
 * follow the same value.
 */
namespace View {
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel language")]
	public class PanelLanguageView : UIView {
		// Child views.
		// UI Objects.
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnS1English = null;
		[SerializeField] private UIButton btnS2TraditionalChinsese = null;
		[SerializeField] private UIButton btnS3SimplifiedChinsese = null;
		[SerializeField] private UIButton btnS4Spanish = null;
		[SerializeField] private UIButton btnS5Portuguese = null;
		[SerializeField] private UIButton btnS6Russian = null;
		[SerializeField] private UIButton btnS7German = null;
		[SerializeField] private UIButton btnS8Korean = null;
		[SerializeField] private UIButton btnS9French = null;
		[SerializeField] private GameObject panelBg = null;
		// View model.
		public new ViewModel.PanelLanguageVM viewModel {
			get { return (ViewModel.PanelLanguageVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			// Each lambda captures a fixed code, so the button-to-language mapping lives only in
			// these lines; a new language needs its own serialized button and its own Bind here.
			Bind(btnS1English, () => viewModel.ChangeLanguageHelper(LanguageCode.EN), "07_sfx/sfx generic click");
			Bind(btnS2TraditionalChinsese, () => viewModel.ChangeLanguageHelper(LanguageCode.ZH_TW), "07_sfx/sfx generic click");
			Bind(btnS3SimplifiedChinsese, () => viewModel.ChangeLanguageHelper(LanguageCode.ZH_CN), "07_sfx/sfx generic click");
			Bind(btnS4Spanish, () => viewModel.ChangeLanguageHelper(LanguageCode.ES), "07_sfx/sfx generic click");
			Bind(btnS5Portuguese, () => viewModel.ChangeLanguageHelper(LanguageCode.PT), "07_sfx/sfx generic click");
			Bind(btnS6Russian, () => viewModel.ChangeLanguageHelper(LanguageCode.RU), "07_sfx/sfx generic click");
			Bind(btnS7German, () => viewModel.ChangeLanguageHelper(LanguageCode.DE), "07_sfx/sfx generic click");
			Bind(btnS8Korean, () => viewModel.ChangeLanguageHelper(LanguageCode.KO), "07_sfx/sfx generic click");
			Bind(btnS9French, () => viewModel.ChangeLanguageHelper(LanguageCode.FR), "07_sfx/sfx generic click");
			// The same bool drives two separate bindings, so the close button and panelBg always
			// change together when withClose changes.
			this.Bind<PanelLanguageVM, bool>(btnClose.gameObject, viewModel, vm => vm.withClose);
			this.Bind<PanelLanguageVM, bool>(panelBg, viewModel, vm => vm.withClose);
			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}
	}
}

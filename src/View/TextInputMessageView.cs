/*
 * Text-entry dialog whose input is bound to the view model's inputMessage. Its submit button runs
 * SubmitCommand, and its close button destroys the dialog. BindVM wires the bindings and Start
 * sets up the initial state; both read the close-button config from viewModel.xc.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Global/TextInputMessagePrefab")]
	public class TextInputMessageView : BaseView
	{
		#region UI Binding

		[SerializeField] private UILabel Lbl_Title;
		[SerializeField] private UIInput Input_Text;
		[SerializeField] private UIButton Btn_Close;
		[SerializeField] private UIButton Btn_Submit;
		[SerializeField] private UISprite spriteBg;

		#endregion

		private MessageView.XConfig xConfig;


		public TextInputMessageVM viewModel
		{
			get
			{
				return (TextInputMessageVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		public override void BindVM(BaseVM _vm)
		{

			base.BindVM (_vm);


			xConfig = viewModel.xc;
			Bind (Lbl_Title, viewModel, vm => vm.title);

			Bind (Input_Text, "OnChange", viewModel, vm => vm.inputMessage);

			Bind (Btn_Submit, viewModel.SubmitCommand, "07_sfx/sfx generic click");
			// When a close command is configured, the dialog is destroyed first and the command
			// runs afterwards.
			if (xConfig.Command != null) {
				Bind(Btn_Close, () =>
				     {
					CloseView();
					xConfig.Command();
				}, "07_sfx/sfx generic click");
			} else {
				Bind(Btn_Close, CloseView, "07_sfx/sfx generic click");
			}
		}
		protected override void Start()
		{
			base.Start();
			// Clears the placeholder text so an empty field shows nothing.
			Input_Text.defaultText = string.Empty;
			xConfig = viewModel.xc;
			// A null or empty title hides the title label.
			if ( string.IsNullOrEmpty(viewModel.title)) {
				Lbl_Title.enabled = false;
			}
			// ShowX decides whether the close button is shown at all.
			Btn_Close.gameObject.SetActive (xConfig.ShowX);
		}

		private void CloseView()
		{
			Destroy(gameObject);
		}
	}
}

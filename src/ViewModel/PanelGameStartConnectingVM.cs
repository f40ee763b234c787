/*
 * Exposes a text property that BindValue ties to GameAccountService.instance.status, so the view
 * shows the account service's current status while the panel is open.
 */
using Model;
using Service;
using System.Linq.Expressions;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelGameStartConnectingView))]
	public class PanelGameStartConnectingVM : BaseVM
	{
		public class Parameters
		{
		}

		private string _text;

		public string text
		{
			get
			{
				return this._text;
			}
			set
			{
				base.SetProperty<string>(ref this._text, value, () => this.text);
			}
		}

		public PanelGameStartConnectingVM(VMBundle parameterBundle = null) : base(null)
		{
			// Starts empty until the binding on the last constructor line supplies a value.
			this._text = string.Empty;
			if (parameterBundle != null)
			{
				this.UpdateContent(parameterBundle.Read<PanelGameStartConnectingVM.Parameters>());
			}
			base.BindValue<GameAccountService, string>(GameAccountService.instance, (GameAccountService b) => b.status, () => this.text);
		}

		public void UpdateContent(PanelGameStartConnectingVM.Parameters parameters)
		{
		}
	}
}

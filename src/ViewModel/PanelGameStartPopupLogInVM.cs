/*
 * Shows a sign-in choice popup that registers itself with PopupVM on creation, with Cancel as the
 * callback, and unregisters in Close. The sign-in handlers ask the shared LoginVM instance to
 * retrieve an account, then close. Cancel shows PanelGameStartVM page 2 when
 * GameAccountService.loginDone is set, otherwise page 1.
 */
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelGameStartPopupLogInView))]
	public class PanelGameStartPopupLogInVM : BaseVM
	{
		public class Parameters
		{
		}

		public PanelGameStartPopupLogInVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				this.UpdateContent(parameterBundle.Read<PanelGameStartPopupLogInVM.Parameters>());
			}
			PopupVM.Add(this, new EventDelegate.Callback(this.Cancel));
		}

		public override void Close()
		{
			PopupVM.Remove(this);
			base.Close();
		}

		public void Facebook()
		{
			BaseVM.Instance<LoginVM>(true).FBRetrieve();
			this.Close();
		}

		public void GameCenter()
		{
			// Only closes the popup; LoginVM is not called here.
			this.Close();
		}

		public void GooglePlus()
		{
			BaseVM.Instance<LoginVM>(true).GooglePlayRetrieve();
			this.Close();
		}

		public void Cancel()
		{
			if (Service.GameAccountService.loginDone)
			{
				BaseVM.Instance<PanelGameStartVM>(true).ShowPage2();
			}
			else
			{
				BaseVM.Instance<PanelGameStartVM>(true).ShowPage1();
			}
			this.Close();
		}

		public void UpdateContent(PanelGameStartPopupLogInVM.Parameters parameters)
		{
		}
	}
}

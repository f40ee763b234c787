/*
 * Sets up a test screen by registering serializers, starting notifications and making sure the
 * account is logged in, then opens the fleet-versus panel in testing mode, or shows a retry
 * message if login fails.
 */
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(BattleBalanceTestView))]
	public class BattleBalanceTestVM : BaseVM
	{
		public BattleBalanceTestVM(VMBundle parameterBundle = null) : base(null)
		{
			if(parameterBundle != null)
				UpdateContent(parameterBundle.Read<Parameters>());


			ZeroFormatter.ZeroFormatterInitializer.Register();
			
			global::Service.NotificationService.Init();
			// When login already finished, the callback runs at once with true, so no second login
			// flow starts.
			if(global::Service.GameAccountService.loginDone==false)
				global::Service.GameAccountService.LoginFlow(LoginCallback);
			else
				LoginCallback(true);
		}
		private void LoginCallback(bool status)
		{
			if(status)
			{
				PanelFleetVsVM.Create(PanelFleetVsVM.Mode.Testing);
			}
			else
			{
				MessageVM.CreateMessage("Error", global::Service.GameAccountService.instance.status, "Retry",
					()=>{
					// Retrying passes the same callback, so failures keep offering another attempt
					// until one succeeds.
					global::Service.GameAccountService.LoginFlow(LoginCallback);
				});
			}
		}

		public static BattleBalanceTestVM Create()
		{
			VMBundle bundle = new VMBundle();
			var parameters = new Parameters();

			bundle.Write<Parameters>(parameters);
			// The constructor reads these Parameters back from the bundle and passes them to
			// UpdateContent.
			return BaseVM.CreateViewModel<BattleBalanceTestVM>(bundle);
		}

		public void UpdateContent(Parameters parameters)
		{
		}

		public class Parameters
		{
			public Parameters()
			{
			}
		}
	}
}

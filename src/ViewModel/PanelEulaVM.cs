/*
 * Shows an agreement panel whose Ok handler stores "Accepted Agreement" = 1 in PlayerPrefs and
 * closes it, while CreateIfNeeded creates the panel only while that value is 0 or unset. The other
 * handlers forward to AppVM or open the language panel.
 */
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelEulaView))]
	public class PanelEulaVM : BaseVM
	{
		public class Parameters
		{
		}

		public PanelEulaVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				this.UpdateContent(parameterBundle.Read<PanelEulaVM.Parameters>());
			}
		}

		public void Ok()
		{
			// Once this is 1, CreateIfNeeded returns null on every later call.
			PlayerPrefs.SetInt("Accepted Agreement", 1);
			this.Close();
		}

		public void PrivacyPolicy()
		{
			AppVM.PrivacyPolicy();
		}

		public void TermsOfUse()
		{
			AppVM.TermsOfUse();
		}

		public void Eula()
		{
			AppVM.Eula();
		}

		public void SwitchLanguage()
		{
			PanelLanguageVM.Create();
		}

		public static PanelEulaVM Create()
		{
			VMBundle vMBundle = new VMBundle();
			PanelEulaVM.Parameters parameters = new PanelEulaVM.Parameters();
			vMBundle.Write<PanelEulaVM.Parameters>(parameters);
			return BaseVM.CreateViewModel<PanelEulaVM>(vMBundle);
		}

		public static PanelEulaVM CreateIfNeeded()
		{
			if (PlayerPrefs.GetInt("Accepted Agreement", 0) == 0)
			{
				return PanelEulaVM.Create();
			}
			return null;
		}

		public void UpdateContent(PanelEulaVM.Parameters parameters)
		{
		}
	}
}

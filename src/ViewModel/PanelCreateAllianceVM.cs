/*
 * Backs the create-alliance popup: it holds the name, tag, language and two logo layer strings as
 * bound properties, checks the name and tag, and sends them to Service.AllianceService. Language
 * and logo are read from the service when the popup is built, and again whenever the static
 * onLanguageChanged or onLogoConfirmed events fire. The pickers opened by ChooseLanguage and
 * DesignLogo raise those events. Dispose must run to unsubscribe, because a static event keeps
 * each subscribed instance alive. After a successful create, the callback closes this popup and
 * the join-or-create panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Game;
using View;
namespace ViewModel
{
	[ViewModel(typeof(PanelCreateAllianceView))]
	public class PanelCreateAllianceVM : MainTopPopupVM
	{
		public PanelCreateAllianceVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<PanelCreateAllianceVM.Parameters>());
			}
			// The placeholders are stored in the same properties the user edits, so CreateAlliance
			// treats a value equal to the localized placeholder as unset.
			this.name = Language.Get("Enter a new Alliance Name...");
			this.tag = Language.Get("Enter a new Alliance Tag...");
			CfgGame cfgGame = RepositoryDao<CfgGame>.GetAll().First<KeyValuePair<string, CfgGame>>().Value;
			// Reads the current language and logo once, then subscribes so that later picker
			// confirmations refresh the bound properties.
			this.OnLanguageChanged();
			SelectDefaultLanguageEntryVM.onLanguageChanged += this.OnLanguageChanged;
			SelectAllianceLogoVM.onLogoConfirmed += this.UpdateLogo;
			this.UpdateLogo();
		}
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				base.SetProperty<string>(ref this._name, value, () => this.name);
			}
		}
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				base.SetProperty<string>(ref this._tag, value, () => this.tag);
			}
		}
		public string language
		{
			get
			{
				return this._language;
			}
			set
			{
				base.SetProperty<string>(ref this._language, value, () => this.language);
			}
		}
		public string logo
		{
			get
			{
				return this._logo;
			}
			set
			{
				base.SetProperty<string>(ref this._logo, value, () => this.logo);
			}
		}
		public string logoBg
		{
			get
			{
				return this._logoBg;
			}
			set
			{
				base.SetProperty<string>(ref this._logoBg, value, () => this.logoBg);
			}
		}
		private void OnLanguageChanged()
		{
			this.language = Service.AllianceService.GetLanguage().ToString();
		}
		private void UpdateLogo()
		{
			// logoBg receives the base layer and logo receives the crest layer, each looked up by
			// the service's key constant.
			this.logoBg = Service.AllianceService.GetLogoConfirmed(Service.AllianceService.LogoBaseKey);
			this.logo = Service.AllianceService.GetLogoConfirmed(Service.AllianceService.LogoCrestKey);
		}
		public override void Dispose()
		{
			SelectDefaultLanguageEntryVM.onLanguageChanged -= this.OnLanguageChanged;
			SelectAllianceLogoVM.onLogoConfirmed -= this.UpdateLogo;
			base.Dispose();
		}
		public void OnNameChanged()
		{
			// When the user clears the name field, the placeholder text is put back.
			if (this.name == string.Empty)
			{
				this.name = "Enter a new Alliance Name...";
			}
		}
		public void DesignLogo()
		{
			VMBundle vmbundle = new VMBundle();
			// The logo picker returns nothing to this method; a confirmed logo comes back through
			// onLogoConfirmed and UpdateLogo.
			vmbundle.Write<SelectAllianceLogoVM.Parameters>(new SelectAllianceLogoVM.Parameters
			{
				paid = false
			});
			BaseVM.CreateViewModel<SelectAllianceLogoVM>(vmbundle);
		}
		/// <summary>
		/// Takes the crest picked in PanelSelectAllianceSymbolVM (index 0-9), named as
		/// AllianceEntryVM names crests.
		/// </summary>
		public void SetSymbol(int i)
		{
			// For example, SetSymbol(3) sets logo to "flag_logo3", replacing only the crest layer
			// and leaving logoBg unchanged.
			this.logo = string.Format("flag_logo{0}", i);
		}
		public void ChooseLanguage()
		{
			BaseVM.CreateViewModel<SelectDefaultLanguageVM>(null);
		}
		public void CreateAlliance()
		{
			// A name that still equals the placeholder is rejected; otherwise its length must be
			// from 3 to 15 inclusive, so "Ab" fails and "Abc" passes.
			if (this.name == Language.Get("Enter a new Alliance Name...") || this.name.Length < 3 || this.name.Length > 15)
			{
				MessageVM.CreateMessage("Notice", "An alliance's name must be 3 to 15 characters only", "OK", null, false, string.Empty, null, false, true);
				return;
			}
			if (this.tag == Language.Get("Enter a new Alliance Tag..."))
			{
				MessageVM.CreateMessage("Notice", "Alliance description cannot be empty.", "OK", null, false, string.Empty, null, false, true);
				return;
			}
			// The service reports success or failure through CreateCallback.
			Service.AllianceService.Create(this.name, this.tag, new Action<bool>(this.CreateCallback));
		}
		private void CreateCallback(bool status)
		{
			if (status)
			{
				// This popup closes first, and then the join-or-create panel closes if one is
				// currently resolved.
				this.Close();
				PanelJoinOrCreateAllianceVM panelJoinOrCreateAllianceVM = VMManager.ResolveSingle<PanelJoinOrCreateAllianceVM>(null);
				if (panelJoinOrCreateAllianceVM != null)
				{
					panelJoinOrCreateAllianceVM.Close();
				}
			}
			else
			{
				// On failure, the service instance's status text is shown as the error message.
				MessageVM.CreateMessage("Error", Service.AllianceService.instance.status, "OK", null, false, string.Empty, null, false, true);
			}
		}
		public void UpdateContent(PanelCreateAllianceVM.Parameters parameters)
		{
		}
		public static PanelCreateAllianceVM Create()
		{
			// The bundle carries empty Parameters, so the constructor calls UpdateContent, which
			// currently does nothing.
			VMBundle vmbundle = new VMBundle();
			PanelCreateAllianceVM.Parameters parameters = new PanelCreateAllianceVM.Parameters();
			vmbundle.Write(parameters);
			return BaseVM.CreateViewModel<PanelCreateAllianceVM>(vmbundle);
		}
		private string _name = string.Empty;
		private string _tag = string.Empty;
		private string _language = string.Empty;
		private string _logo = string.Empty;
		private string _logoBg = string.Empty;
		public class Parameters
		{
			public Parameters()
			{
			}
		}
	}
}

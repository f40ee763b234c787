/*
 * Two view models hold tooltip text in change-notifying properties. Each static Create writes a
 * Parameters object into a VMBundle and passes it to CreateViewModel. The constructor reads that
 * Parameters back and copies its fields through UpdateContent, which can also be called later to
 * refresh the text.
 */
namespace ViewModel
{
	[ViewModel(typeof(View.ResourceTipView))]
	public class ResourceTipVM : BaseVM
	{
		public class Parameters
		{
			public string storage = string.Empty;
			public string hourlyProduction = string.Empty;
		}

		public ResourceTipVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		private string _storage = string.Empty;
		public string storage
		{
			get { return _storage; }
			set { this.SetProperty(ref _storage, value, () => storage); }
		}

		private string _hourlyProduction = string.Empty;
		public string hourlyProduction
		{
			get { return _hourlyProduction; }
			set { this.SetProperty(ref _hourlyProduction, value, () => hourlyProduction); }
		}

		public static ResourceTipVM Create()
		{
			var bundle = new VMBundle();
			var parameters = new Parameters();

			// The Parameters fields start as empty strings, so a new resource tip is blank until
			// UpdateContent gets real values.
			bundle.Write(parameters);

			return CreateViewModel<ResourceTipVM>(bundle);
		}

		public void UpdateContent(Parameters parameters)
		{
			hourlyProduction = parameters.hourlyProduction;
			storage = parameters.storage;
		}

		public void HideNow()
		{
			// Hiding goes through an open PanelMainTopVM, not through this view model. If none
			// resolves, the call does nothing.
			var panelMainTopVM = VMManager.ResolveSingle<PanelMainTopVM>((e) => !e.closed);
			if (panelMainTopVM != null)
			{
				panelMainTopVM.HideTip();
			}
		}
	}

	[ViewModel(typeof(View.TipView))]
	public class TipVM : BaseVM
	{
		public class Parameters
		{
			/// <summary>
			/// Unlike the ResourceTipVM fields, tip has no initializer, so a Parameters built
			/// without setting it passes null into the tip property.
			/// </summary>
			public string tip;
		}

		public TipVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		private string _tip = string.Empty;
		public string tip
		{
			get { return _tip; }
			set { this.SetProperty(ref _tip, value, () => tip); }
		}

		public static TipVM Create(string kTip)
		{
			var bundle = new VMBundle();
			var parameters = new Parameters()
			{
				tip = kTip
			};

			bundle.Write(parameters);

			return CreateViewModel<TipVM>(bundle);
		}

		public void UpdateContent(Parameters parameters)
		{
			tip = parameters.tip;
		}
	}
}

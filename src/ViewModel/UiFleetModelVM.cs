/*
 * Bindable holder for a fleet entry's type text, count text and a nested FleetModelVM. Create
 * packs the three values into a Parameters bundle, and the constructor reads it back through
 * UpdateContent, which copies each value into a change-notifying property.
 */
namespace ViewModel
{
	[ViewModel(typeof(global::View.UiFleetModelView))]
	public class UiFleetModelVM : BaseVM
	{
		private FleetModelVM _fleetModelVm;
		/// <summary>
		/// These placeholder strings are what the view shows until UpdateContent replaces them.
		/// </summary>
		private string _count = "count";
		private string _type = "type";

		public UiFleetModelVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public string count
		{
			get
			{
				return _count;
			}
			set
			{
				SetProperty(ref _count, value, () => count);
			}
		}

		public string type
		{
			get
			{
				return _type;
			}
			set
			{
				SetProperty(ref _type, value, () => type);
			}
		}

		public FleetModelVM fleetModelVm
		{
			get
			{
				return _fleetModelVm;
			}
			set
			{
				SetProperty<FleetModelVM>(ref _fleetModelVm, value, () => fleetModelVm);
			}
		}

		/// <summary>
		/// Arguments are passed through unchanged; the kFleetModelVm reference is stored as given,
		/// not copied.
		/// </summary>
		public static UiFleetModelVM Create(string kType, string kCount, FleetModelVM kFleetModelVm)
		{
			var bundle = new VMBundle();
			var parameters = new Parameters { type = kType, count = kCount, fleetModelVm = kFleetModelVm };
			bundle.Write<Parameters>(parameters);
			return CreateViewModel<UiFleetModelVM>(bundle);
		}

		public void UpdateContent(global::ViewModel.UiFleetModelVM.Parameters parameters)
		{
			this.count = parameters.count;
			this.type = parameters.type;
			this.fleetModelVm = parameters.fleetModelVm;
		}

		/// <summary>
		/// Only used to carry Create's arguments through the VMBundle into the constructor.
		/// </summary>
		public class Parameters
		{
			public string count;
			public string type;
			public FleetModelVM fleetModelVm;
		}
	}
}

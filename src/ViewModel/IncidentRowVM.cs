using Model.Atlas;
using UnityEngine;

namespace ViewModel
{
	/// <summary>
	/// Defines the <see cref="IncidentRowVM" />
	/// </summary>
	[ViewModel(typeof (View.IncidentRowView))]
	public class IncidentRowVM : BaseVM
	{
		/// <summary>
		/// Defines the _usrIncident
		/// </summary>
		private UsrIncident _usrIncident;

		/// <summary>
		/// Defines the _time
		/// </summary>
		private string _time = string.Empty;

		/// <summary>
		/// Defines the _desc
		/// </summary>
		private string _desc = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="IncidentRowVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">The parameterBundle<see cref="VMBundle"/></param>
		public IncidentRowVM(VMBundle parameterBundle = null) : base(null)
		{
			// A bundle may carry a null incident, in which case the text stays empty. The text
			// is built once, here, and is not refreshed afterwards.
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			if (usrIncident != null)
			{
				desc = Language.Get(usrIncident.cfgIncident.desc);
				// The win or lose suffix is added only to incidents tied to an attack event. Both
				// suffixes are localized separately from the description.
				if (usrIncident.usrAttackEventId != string.Empty)
				{
					if (usrIncident.win)
					{
						desc += " " + Language.Get("You win!");
					} else
					{
						desc += " " + Language.Get("You lose.");
					}
				}
				// 24-hour hours and minutes, without a date. For example, a time of 2:05 PM shows
				// as "14:05".
				time = usrIncident.time.ToString("HH:mm");
			}
		}

		/// <summary>
		/// Gets or sets the time
		/// </summary>
		public string time
		{
			get
			{
				return _time;
			}

			set
			{
				SetProperty(ref _time, value, () => time);
			}
		}

		/// <summary>
		/// Gets or sets the desc
		/// </summary>
		public string desc
		{
			get
			{
				return _desc;
			}

			set
			{
				SetProperty(ref _desc, value, () => desc);
			}
		}

		/// <summary>
		/// Gets or sets the usrIncident
		/// </summary>
		public UsrIncident usrIncident
		{
			get
			{
				return _usrIncident;
			}

			set
			{
				SetProperty(ref _usrIncident, value, () => usrIncident);
			}
		}

		/// <summary>
		/// The Create
		/// </summary>
		/// <returns>The <see cref="IncidentRowVM"/></returns>
		public static IncidentRowVM Create()
		{
			VMBundle viewBundle = new VMBundle();

			var parameters = new Parameters();

			viewBundle.Write(parameters);

			return CreateViewModel<IncidentRowVM>(viewBundle);
		}

		/// <summary>
		/// The UpdateContent
		/// </summary>
		/// <param name="parameters">The parameters<see cref="Parameters"/></param>
		public void UpdateContent(Parameters parameters)
		{
			usrIncident = parameters.usrIncident;
		}

		/// <summary>
		/// Defines the <see cref="Parameters" />
		/// </summary>
		public class Parameters
		{
			/// <summary>
			/// Defines the usrIncident
			/// </summary>
			public UsrIncident usrIncident;
		}
	}
}

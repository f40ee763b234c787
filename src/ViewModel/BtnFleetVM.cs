using Model.Game;
using Model.Atlas;
using Model;
using Model.Battle;

namespace ViewModel
{
	/// <summary>
	/// Defines the <see cref="BtnFleetVM" />
	/// </summary>
	[ViewModel(typeof(View.BtnFleetView))]
	public class BtnFleetVM : BaseVM
	{
		/// <summary>
		/// Defines the _fleetName
		/// </summary>
		private string _fleetName;

		/// <summary>
		/// Defines the _power
		/// </summary>
		private string _power;

		/// <summary>
		/// Defines the _timeToFinish
		/// </summary>
		private string _timeToFinish;

		/// <summary>
		/// Defines the _progress
		/// </summary>
		private float _progress;

		/// <summary>
		/// Defines the _locked
		/// </summary>
		private bool _locked;

		/// <summary>
		/// Defines the _buttons
		/// </summary>
		private bool _buttons;

		/// <summary>
		/// Defines the _fleetType
		/// </summary>
		private FleetType _fleetType;

		/// <summary>
		/// Defines the _enableCancel
		/// </summary>
		private bool _enableCancel = false;

		/// <summary>
		/// Defines the _enableStatus
		/// </summary>
		private bool _enableStatus = false;

		/// <summary>
		/// Defines the _enableEdit
		/// </summary>
		private bool _enableEdit = false;

		/// <summary>
		/// Defines the _usrStage
		/// </summary>
		private UsrStage _usrStage;

		/// <summary>
		/// Defines the _lockedText
		/// </summary>
		private string _lockedText;

		/// <summary>
		/// Defines the panelFleetSetupVm
		/// </summary>
		private PanelFleetSetupVM panelFleetSetupVm;

		/// <summary>
		/// Game account read once in the constructor. UpdateStage reads stageDict from it, so it
		/// must not be null when that path runs.
		/// </summary>
		private UsrGameAccount acc;

		/// <summary>
		/// Initializes a new instance of the <see cref="BtnFleetVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">The parameterBundle<see cref="VMBundle"/></param>
		public BtnFleetVM(VMBundle parameterBundle = null) : base(parameterBundle)
		{
			fleetName = "fleetName";
			power = "power";
			timeToFinish = string.Empty;
			lockedText = string.Empty;
			if (parameterBundle != null)
			{
				// This must run before the switch below, because the display name and every
				// service lookup depend on the fleetType passed in.
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			// Fleet types not listed here keep the "fleetName" placeholder.
			switch (fleetType)
			{
				case FleetType.Defense1:
					fleetName = "Defense Fleet I";
					break;

				case FleetType.Mining1:
					fleetName = "Mining Fleet I";
					break;

				case FleetType.Mining2:
					fleetName = "Mining Fleet II";
					break;

				case FleetType.Explore1:
					fleetName = "Scouting Fleet I";
					break;

				case FleetType.Explore2:
					fleetName = "Scouting Fleet II";
					break;
			}

			// The stage may not exist yet for a fleet that has never been sent out.
			usrStage = Service.FleetService.GetUsrStage(fleetType.ToString());
			acc = Service.GameAccountService.GetUsrGameAccount();
			if (acc != null)
			{
				Bind(acc, g => g.stageDict, UpdatePower);
				Bind(acc, g => g.vals, UpdateLocked);
				// Bind only reacts to later changes, so each handler is also called once here to
				// fill in the initial values.
				UpdatePower();
				UpdateLocked();
			}

			if (usrStage != null)
			{
				// Refreshes progress and timeToFinish before they are bound, so the button shows
				// current values straight away.
				usrStage.Update();
				Bind(usrStage, u => u.started, UpdateState);
				BindValue(usrStage, u => u.progress, () => progress);
				BindValue(usrStage, u => u.timeToFinish, () => timeToFinish);
			}
			else
			{
				// With no stage yet, watch stageDict so the stage is picked up as soon as it
				// appears. UpdateStage then binds started itself.
				Bind(acc, g => g.stageDict, UpdateStage);
				UpdateStage();
			}

			// Runs on both paths so the enable flags are correct even when no stage was found.
			UpdateState();
		}

		/// <summary>
		/// Gets or sets the fleetName
		/// </summary>
		public string fleetName
		{
			get
			{
				return _fleetName;
			}

			set
			{
				SetProperty(ref _fleetName, value, () => fleetName);
			}
		}

		/// <summary>
		/// Gets or sets the power
		/// </summary>
		public string power
		{
			get
			{
				return _power;
			}

			set
			{
				SetProperty(ref _power, value, () => power);
			}
		}

		/// <summary>
		/// Gets or sets the timeToFinish
		/// </summary>
		public string timeToFinish
		{
			get
			{
				return _timeToFinish;
			}

			set
			{
				SetProperty(ref _timeToFinish, value, () => timeToFinish);
			}
		}

		/// <summary>
		/// Gets or sets the progress
		/// </summary>
		public float progress
		{
			get
			{
				return _progress;
			}

			set
			{
				SetProperty(ref _progress, value, () => progress);
			}
		}

		/// <summary>
		/// Gets or sets the locked
		/// </summary>
		public bool locked
		{
			get
			{
				return _locked;
			}

			set
			{
				SetProperty(ref _locked, value, () => locked);
			}
		}

		/// <summary>
		/// Gets or sets the buttons
		/// </summary>
		public bool buttons
		{
			get
			{
				return _buttons;
			}

			set
			{
				SetProperty(ref _buttons, value, () => buttons);
			}
		}

		/// <summary>
		/// Gets or sets the fleetType
		/// </summary>
		public FleetType fleetType
		{
			get
			{
				return _fleetType;
			}

			set
			{
				SetProperty(ref _fleetType, value, () => fleetType);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether enableCancel
		/// </summary>
		public bool enableCancel
		{
			get
			{
				return _enableCancel;
			}

			set
			{
				SetProperty(ref _enableCancel, value, () => enableCancel);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether enableStatus
		/// </summary>
		public bool enableStatus
		{
			get
			{
				return _enableStatus;
			}

			set
			{
				SetProperty(ref _enableStatus, value, () => enableStatus);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether enableEdit
		/// </summary>
		public bool enableEdit
		{
			get
			{
				return _enableEdit;
			}

			set
			{
				SetProperty(ref _enableEdit, value, () => enableEdit);
			}
		}

		public UsrStage usrStage
		{
			get
			{
				return _usrStage;
			}

			set
			{
				SetProperty(ref _usrStage, value, () => usrStage);
			}
		}

		public string lockedText
		{
			get
			{
				return _lockedText;
			}

			set
			{
				SetProperty(ref _lockedText, value, () => lockedText);
			}
		}

		/// <summary>
		/// lockedText is only refreshed while locked, so it keeps its old text after an unlock. The
		/// action buttons are shown exactly when the fleet is not locked.
		/// </summary>
		void UpdateLocked()
		{
			locked = Service.FleetService.IsFleetLocked(fleetType);
			if (locked)
			{
				lockedText = Service.FleetService.GetUnlockText(fleetType);
			}
			buttons = !locked;
		}

		/// <summary>
		/// Status and cancel need a started mission. Edit is allowed only while the stage has not
		/// started, or when there is no stage at all.
		/// </summary>
		void UpdateState()
		{
			enableStatus = usrStage != null && usrStage.started;
			enableCancel = usrStage != null && usrStage.started;
			if (usrStage != null)
			{
				enableEdit = !usrStage.started;
			}
			else
			{
				enableEdit = true;
			}
		}

		/// <summary>
		/// Adopts the stage only once. After usrStage is set, later stageDict changes are ignored
		/// here.
		/// </summary>
		void UpdateStage()
		{
			if (usrStage == null)
			{
				if (acc.stageDict.ContainsKey(fleetType.ToString()))
				{
					usrStage = acc.stageDict[fleetType.ToString()];
					usrStage.Update();
					Bind(usrStage, u => u.started, UpdateState);
					BindValue(usrStage, u => u.progress, () => progress);
					BindValue(usrStage, u => u.timeToFinish, () => timeToFinish);
					UpdateState();
				}
			}
		}

		void UpdatePower()
		{
			int p = Service.FleetService.GetPowerFromAcc(fleetType);
			// N0 adds group separators and no decimals, following the current culture. For
			// example, 12345 shows as "12,345" in an English culture.
			power = string.Format("{0:N0}", p);
		}

		/// <summary>
		/// The Edit
		/// </summary>
		public void Edit()
		{
			// The setup panel is kept so Dispose can close it. The fleet panel and the galaxy map
			// are hidden while it is open.
			panelFleetSetupVm = PanelFleetSetupVM.Create(fleetType);
			PanelFleetVM p = VMManager.ResolveSingle<PanelFleetVM>();
			if(p != null)
			{
				p.Hide();
			}
			GalaxyMapVM ga = VMManager.ResolveSingle<GalaxyMapVM>();
			if( ga != null)
			{
				ga.Hide();
			}
		}

		/// <summary>
		/// The Cancel
		/// </summary>
		public void Cancel()
		{
			// Only Mining1/2 and Explore1/2 ask for confirmation. Any other fleet type does
			// nothing here.
			switch(fleetType)
			{
				case FleetType.Mining1:
				case FleetType.Mining2:
					MessageVM.CreateMessage("Confirmation", "Are you sure to cancel the mining mission?", "Yes", CancelConfirmed, true, "No", null, false, true);
					break;
				case FleetType.Explore1:
				case FleetType.Explore2:
					MessageVM.CreateMessage("Confirmation", "Are you sure to cancel the scouting mission?", "Yes", CancelConfirmed, true, "No", null, false, true);
					break;
			}
		}

		void CancelConfirmed()
		{
			// The map entry is removed locally before the server update is requested, so it
			// disappears even if that update then fails.
			Service.FleetService.RemoveFleetMapFromLocal(fleetType);
			Service.FleetService.UpdateUsrStage(fleetType.ToString(), 0, string.Empty, true, UpdateStageCallback);
		}

		void UpdateStageCallback(bool status)
		{
			if (!status)
			{
				// On failure, the service's status text is shown as the error message.
				MessageVM.CreateMessage("Error", Service.FleetService.status, "Ok", null, false, string.Empty, null, false, true);
			}
		}

		/// <summary>
		/// The Status
		/// </summary>
		public void Status()
		{
			PanelMiningVM.Create(fleetType);
		}

		/// <summary>
		/// The Focus
		/// </summary>
		public void Focus()
		{
			// Focusing works only when an open map fleet of this type exists and its view has been
			// built.
			var f = VMManager.ResolveSingle<MapFleetVM>(e => e.fleetType == fleetType && !e.closed);
			if (f != null && f.view != null)
			{
				GalaxyMapVM m = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
				if(m != null)
				{
					// The map position is the negated local position of the fleet view. For
					// example, a fleet at (120, -40) gives a focus of (-120, 40).
					m.FocusPosition(new UnityEngine.Vector3(-f.view.transform.localPosition.x, -f.view.transform.localPosition.y, 0));
				}
				PanelFleetVM p = VMManager.ResolveSingle<PanelFleetVM>(e => !e.closed);
				if (p != null)
				{
					p.Close();
				}
			}
		}

		/// <summary>
		/// The Create
		/// </summary>
		/// <returns>The <see cref="BtnFleetVM"/></returns>
		public static BtnFleetVM Create()
		{
			VMBundle viewBundle = new VMBundle();

			var parameters = new Parameters();

			viewBundle.Write(parameters);

			return CreateViewModel<BtnFleetVM>(viewBundle);
		}

		/// <summary>
		/// The UpdateContent
		/// </summary>
		/// <param name="parameters">The parameters<see cref="Parameters"/></param>
		public void UpdateContent(Parameters parameters)
		{
			fleetType = parameters.fleetType;
		}

		/// <summary>
		/// The Dispose
		/// </summary>
		public override void Dispose()
		{
			// Closes any setup panel opened by Edit, so it does not outlive the button.
			if (panelFleetSetupVm != null)
			{
				panelFleetSetupVm.Close();
			}

			base.Dispose();
		}

		/// <summary>
		/// Defines the <see cref="Parameters" />
		/// </summary>
		public class Parameters
		{
			/// <summary>
			/// Defines the fleetType
			/// </summary>
			public FleetType fleetType;
		}
	}
}

/*
 * Represents one stage button in a stage list. UpdateContent copies the stage config, position,
 * index, schedule and planet from Parameters and builds a multi-line label. It sets locked and
 * cleared from the account, using event-stage checks when a schedule is given and planet-stage
 * checks otherwise. Select opens an encounter panel for an unlocked stage after closing any open
 * one, and Close also closes the panel this entry opened.
 */
using View;
using ViewModel;
using Model;
using UnityEngine;
using Model.Battle;
using Model.Atlas;
using Model.Game;

namespace ViewModel 
{
	[ViewModelAttribute(typeof(StageEntryView))]
	public class StageEntryVM : BaseVM
	{
		private CfgStage _cfgStage;
		private Vector3 _pos;
		private bool _locked;
		private bool _cleared;
		private int _stageIndex;
		private string _icon;
		private string _name = "name";
		private UsrSchedule _usrSchedule;
		private string _planetId;

		/// <summary>
		/// Encounter panel opened by Select; Close shuts it.
		/// </summary>
		private BaseVM popup;

		public StageEntryVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null) 
			{
				UpdateContent (parameterBundle.Read<Parameters> ());
			}
		}

		public string name
		{
			set { this.SetProperty(ref _name, value, () => name); }
			get { return _name; }
		}

		public CfgStage cfgStage
		{
			set { this.SetProperty(ref _cfgStage, value, () => cfgStage); }
			get { return _cfgStage; }
		}

		public Vector3 pos
		{
			set { this.SetProperty(ref _pos, value, () => pos); }
			get { return _pos; }
		}

		public bool locked
		{
			set { this.SetProperty(ref _locked, value, () => locked); }
			get { return _locked; }
		}

		public bool cleared
		{
			set { this.SetProperty(ref _cleared, value, () => cleared); }
			get { return _cleared; }
		}

		public int stageIndex
		{
			set { this.SetProperty(ref _stageIndex, value, () => stageIndex); }
			get { return _stageIndex; }
		}

		public string icon
		{
			set { this.SetProperty(ref _icon, value, () => icon); }
			get { return _icon; }
		}

		public UsrSchedule usrSchedule
		{
			set { this.SetProperty(ref _usrSchedule, value, () => usrSchedule); }
			get { return _usrSchedule; }
		}

		public string planetId
		{
			set { this.SetProperty(ref _planetId, value, () => planetId); }
			get { return _planetId; }
		}
			
		/// <summary>
		/// Builds the entry through BaseVM.CreateViewModel. New below passes the same bundle
		/// straight to the constructor instead.
		/// </summary>
		public static StageEntryVM Create(CfgStage kCfgStage, Vector3 kPos, int kStageIndex, UsrSchedule kUsrSchedule, string kPlanetId)
		{
			var bundle = new VMBundle ();
			var parameters = new Parameters
			{ 
				cfgStage = kCfgStage, pos = kPos, stageIndex = kStageIndex, usrSchedule = kUsrSchedule, planetId = kPlanetId
			};
			bundle.Write (parameters);
			return BaseVM.CreateViewModel<StageEntryVM> (bundle);
		}

		public static StageEntryVM New(CfgStage kCfgStage, Vector3 kPos, int kStageIndex, UsrSchedule kUsrSchedule, string kPlanetId)
		{
			var bundle = new VMBundle ();
			var parameters = new Parameters
			{ 
				cfgStage = kCfgStage, pos = kPos, stageIndex = kStageIndex, usrSchedule = kUsrSchedule, planetId = kPlanetId
			};
			bundle.Write (parameters);
			return new StageEntryVM (bundle);
		}

		public void UpdateContent(Parameters parameters)
		{
			cfgStage = parameters.cfgStage;
			// Example: a stage named "Stage 1" with power 12000 and AP cost 5 gives "Stage 1",
			// "[ff6d6d]Power : 12,000[-]" and "[ffff00]AP -5[-]" on three lines, each text
			// translated first.
			name = string.Format("{0}\n[ff6d6d]{1} : {2:N0}[-]\n[ffff00]{3} -{4:N0}[-]",
				Language.Get(cfgStage.name), Language.Get("Power"), cfgStage.power, 
				Language.Get("AP"), cfgStage.apCost);
			pos = parameters.pos;
			stageIndex = parameters.stageIndex;
			usrSchedule = parameters.usrSchedule;
			planetId = parameters.planetId;

			// A non-null schedule selects the event-stage checks; otherwise the stage counts as a
			// regular stage of planetId.
			var usrGameAccount = Service.GameAccountService.GetUsrGameAccount ();

			if (usrSchedule != null) 
			{
				locked = !usrGameAccount.IsEventStageUnlock (stageIndex, usrSchedule);
				cleared = usrGameAccount.IsEventStageCleared (stageIndex, usrSchedule);
			} 
			else 
			{
				locked = !usrGameAccount.IsStageUnlock (stageIndex, planetId);
				cleared = usrGameAccount.IsStageCleared (stageIndex, planetId);
			}

			icon = cfgStage.icon;
		}

		/// <summary>
		/// Ignores locked stages. Otherwise it closes one open encounter panel and opens a new one
		/// for this stage's repository id and schedule.
		/// </summary>
		public void Select()
		{
			if (locked) 
			{
				return;
			}

			var panel = VMManager.ResolveSingle<PanelEnemyEncounteredVM>( e => !e.closed);

			if (panel != null) 
			{
				panel.Close ();
			}

			popup = PanelEnemyEncounteredVM.Create(cfgStage.repoId, string.Empty, usrSchedule,
				true, PanelEnemyEncounteredVM.Alignment.Left, string.Empty, false);
		}

		public override void Close()
		{
			if (popup != null) 
			{
				popup.Close ();
			}

			base.Close();
		}

        public class Parameters
	    {
		    public CfgStage cfgStage;
		    public Vector3 pos;
		    public int stageIndex;
		    public UsrSchedule usrSchedule;
		    public string planetId;
	    }
	}
}

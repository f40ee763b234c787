/*
 * Drives the research screen's five tech-tree buttons: it tracks which tech the account is
 * researching, and it marks the button whose tree matches a selected Tech quest. The constructor
 * takes the opening parameters, loads the account, binds the account's researchInProgress and
 * selectedAdvQuest to the two update methods, and runs both once. Each TechN button opens a
 * PanelTechTreeVM for its tree and passes that tree's highlight flag. Opening any tree clears
 * every highlight flag, so the quest guidance lasts until the first tree is opened. Dispose closes
 * the last tree panel that was opened.
 */
using Model;
using Model.Game;
using Model.Item;
using System.Linq.Expressions;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelTechView))]
	public class PanelTechVM : MainTopPopupVM
	{
		/// <summary>
		/// Carried inside a VMBundle by Create and read back in the constructor.
		/// </summary>
		public class Parameters
		{
			public bool highlight;
		}
        BuffTreeType _treeInProgress;
        /// <summary>
        /// Set only when a researching tech is found, and never reset, so it keeps its old value
        /// when research stops.
        /// </summary>
        public BuffTreeType treeInProgress
        {
            get { return _treeInProgress; }
            set { SetProperty(ref _treeInProgress, value, () => treeInProgress); }
        }

        UsrThing _researchInProgress;
        public UsrThing researchInProgress
        {
            get { return _researchInProgress; }
            set { SetProperty(ref _researchInProgress, value, () => researchInProgress); }
        }

		/// <summary>
		/// Master switch for quest highlighting; while false, UpdateHighlight leaves the per-tree
		/// flags untouched.
		/// </summary>
		bool _highlight;
		public bool highlight
		{
			get { return _highlight; }
			set { SetProperty(ref _highlight, value, () => highlight); }
		}
		/// <summary>
		/// The five per-tree flags map to trees in order: 1 Construction, 2 Troop, 3 Bs, 4 Land, 5
		/// Advanced.
		/// </summary>
		bool _highlight1;
		public bool highlight1
		{
			get { return _highlight1; }
			set { SetProperty(ref _highlight1, value, () => highlight1); }
		}
		bool _highlight2;
		public bool highlight2
		{
			get { return _highlight2; }
			set { SetProperty(ref _highlight2, value, () => highlight2); }
		}
		bool _highlight3;
		public bool highlight3
		{
			get { return _highlight3; }
			set { SetProperty(ref _highlight3, value, () => highlight3); }
		}
		bool _highlight4;
		public bool highlight4
		{
			get { return _highlight4; }
			set { SetProperty(ref _highlight4, value, () => highlight4); }
		}
		bool _highlight5;
		public bool highlight5
		{
			get { return _highlight5; }
			set { SetProperty(ref _highlight5, value, () => highlight5); }
		}

        public PanelTechVM(VMBundle parameterBundle = null)
        {
            // This runs before acc is assigned, which works only because UpdateContent touches
            // nothing but highlight.
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

			// Both update calls below read acc, so it must be assigned before them.
			acc = Service.GameAccountService.GetUsrGameAccount();
            this.Bind(acc, g => g.researchInProgress, UpdateResearchInProgress);

			this.Bind(acc, g => g.selectedAdvQuest, UpdateHighlight);
			UpdateResearchInProgress();
			UpdateHighlight();
        }

		void UpdateHighlight()
		{
			if (!highlight) return;

			var quest = acc.selectedAdvQuest;
			// Flags are rewritten only for a Tech quest. For example, a quest whose thing maps to
			// Troop sets highlight2 true and the other four false.
			if (quest != null && quest.questType == QuestType.Tech)
			{
				var cfgThing = Service.FarmService.GetCfgThing(quest.cfgThingId);
				var treeType = Service.TechService.GetTreeType(cfgThing.thingType);
				highlight1 = treeType == BuffTreeType.Construction;
				highlight2 = treeType == BuffTreeType.Troop;
				highlight3 = treeType == BuffTreeType.Bs;
				highlight4 = treeType == BuffTreeType.Land;
				highlight5 = treeType == BuffTreeType.Advanced;
			}
        }

		Model.Game.UsrGameAccount acc;
		BaseVM popupVm;

        void UpdateResearchInProgress()
        {
            // Cleared first so it ends null when no tech is found; if several keys are techs, the
            // last one in iteration order wins.
            researchInProgress = null;
            if (acc.researchInProgress == null) return;
            if (acc.researchInProgress.Count > 0)
            {
                foreach (var key in acc.researchInProgress)
                {
                    // Keys missing from thingDict are skipped rather than failing.
                    if (acc.thingDict.ContainsKey(key))
                    {
                        var thing = acc.thingDict[key];
                        if (CfgThing.IsTech(thing.thingType))
                        {
                            researchInProgress = thing;
                            treeInProgress = Service.TechService.GetTreeType(thing.thingType);
                        }
                    }
                }
            }
        }

		void CreatePanelTechTree(BuffTreeType _treeType, bool _highlight)
		{
			var vmBundle = new VMBundle();
			var parameters = new PanelTechTreeVM.Parameters
			{
				treeType = _treeType,
				highlight = _highlight,
			};
			vmBundle.Write(parameters);

			// Only the latest tree panel is kept, and it replaces any earlier reference.
			popupVm = BaseVM.CreateViewModel<PanelTechTreeVM>(vmBundle);
            // Clearing the master switch too makes later quest changes return early in
            // UpdateHighlight.
            highlight = highlight1 = highlight2 = highlight3 = highlight4 = highlight5 = false;
		}

        public void OpenByCfgThingId(string cfgThingId)
        {
            CfgThing cfgThing = Service.FarmService.GetCfgThing(cfgThingId);
            BuffTreeType treetype = Service.TechService.GetTreeType(cfgThing.thingType);
            // Opening a tree for a given thing never highlights it.
            CreatePanelTechTree(treetype, false);
        }

		public void Tech1()
		{
			CreatePanelTechTree(BuffTreeType.Construction, highlight1);
		}

		public void Tech2()
		{
			CreatePanelTechTree(BuffTreeType.Troop, highlight2);
		}

		public void Tech3()
		{
			CreatePanelTechTree(BuffTreeType.Bs, highlight3);
		}

		public void Tech4()
		{
			CreatePanelTechTree(BuffTreeType.Land, highlight4);
		}

		public void Tech5()
		{
			CreatePanelTechTree(BuffTreeType.Advanced, highlight5);
		}

        public void UpdateContent(Parameters parameters)
        {
			highlight = parameters.highlight;
		}

        public override void Dispose()
        {
			// popupVm is null until a tree has been opened.
			if (popupVm != null)
				popupVm.Close();

			base.Dispose();
        }

        public static PanelTechVM Create(bool kHighlight)
        {
            var vmBundle = new VMBundle();
            var parameters = new Parameters
            {
                highlight = kHighlight,
            };
            vmBundle.Write(parameters);

            return BaseVM.CreateViewModel<PanelTechVM>(vmBundle);
        }
	}
}

/*
 * Builds the crew list for a popup as rows of four button view models, filtered by character class
 * and optionally by grade. Creation reads a Parameters bundle into the mode flags. LoadContent
 * then rebuilds the flat itemVMList, slices it into itemVMRowList and picks a row to scroll to.
 * The filter methods and ItemChanged all go through LoadContent and then raise a property
 * notification so the view redraws. Outside unlocked-only mode the constructor marks the crew tab
 * active on an open PanelMainTopVM. Dispose clears that flag and sets displayModel on any
 * PanelBsDetailVM.
 */
using System;
using System.Collections.Generic;
using Model;
using View;
using Model.Item;

namespace ViewModel
{
    [ViewModel(typeof(PanelCrewsView))]
    public class PanelCrewsVM : MainTopPopupVM
    {
        /// <summary>
        /// Number of configured crews that passed the grade filter in the last load, owned or not;
        /// the Remove Crew entry is not counted.
        /// </summary>
        public int itemCount
        {
            get { return _itemCount; }
            set { SetProperty (ref _itemCount, value, () => itemCount); }
        }
        int _itemCount;

        /// <summary>
        /// Number of four-slot rows in itemVMRowList; the row loop in LoadContent expects
        /// itemVMList to hold exactly this many times four entries.
        /// </summary>
        public int itemRowCount
        {
            get { return _itemRowCount; }
            set { SetProperty (ref _itemRowCount, value, () => itemRowCount); }
        }
        int _itemRowCount;

        /// <summary>
        /// Not assigned in this class; the filter methods raise a change notification for it with
        /// its value unchanged, as a signal for the view to rebuild.
        /// </summary>
        public bool forceReset
        {
            get { return _forceReset; }
            set { SetProperty (ref _forceReset, value, () => forceReset); }
        }
        bool _forceReset;
        
        public bool itemChanged
        {
            get { return _itemChanged; }
            set { SetProperty (ref _itemChanged, value, () => itemChanged); }
        }
        bool _itemChanged;

        /// <summary>
        /// Flat, row-major list of slots; null entries are blank cells that pad rows out to four.
        /// </summary>
        List<BtnCrewVM> itemVMList = new List<BtnCrewVM> ();
        /// <summary>
        /// The same items sliced into arrays of exactly four, one array per displayed row.
        /// </summary>
        public List<BtnCrewVM[]> itemVMRowList = new List<BtnCrewVM[]> ();

        /// <summary>
        /// When true the list acts as a picker: it starts with a Remove Crew entry, lists owned
        /// crews only and marks every entry choosable.
        /// </summary>
        public bool unlockedOnly
        {
            get { return _unlockedOnly; }
            set { SetProperty (ref _unlockedOnly, value, () => unlockedOnly); }
        }
        bool _unlockedOnly;

        public bool enableClassTbn
        {
            get { return _enableClassTbn; }
            set { SetProperty (ref _enableClassTbn, value, () => enableClassTbn); }
        }
        bool _enableClassTbn;

        /// <summary>
        /// When set and the class is not All, every crew is loaded and the class is handed to each
        /// button as classTypeToCheck instead of narrowing the list.
        /// </summary>
        public bool equippingBattleShip
        {
            get { return _equippingBattleShip; }
            set { SetProperty (ref _equippingBattleShip, value, () => equippingBattleShip); }
        }
        bool _equippingBattleShip;

        public CharacterClass currentType
        {
            get { return _currentType; }
            set { SetProperty (ref _currentType, value, () => currentType); }
        }
        CharacterClass _currentType;

        /// <summary>
        /// Index of the first row holding a crew flagged justUnlocked or toBeUnlocked, or 0 when
        /// there is none.
        /// </summary>
        public int scrollToRow
        {
            get { return _scrollToRow; }
            set { SetProperty (ref _scrollToRow, value, () => scrollToRow); }
        }
        int _scrollToRow;

        /// <summary>
        /// Parameters are applied before the first load so that unlockedOnly, currentType and
        /// equippingBattleShip shape it; without a bundle the first load uses the field defaults.
        /// </summary>
        public PanelCrewsVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent (parameterBundle.Read<Parameters> ());
            }

            LoadContent (currentType);

            // Only the full browsing mode marks the crew tab active on the open main top panel.
            if (!unlockedOnly)
            {
                var panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM> ((e) => !e.closed);
                if (panelMainTopVm != null)
                    panelMainTopVm.CrewActive (true);
            }
        }

        /// <summary>
        /// These filter buttons pass grade 0, so any of them clears a grade filter set by
        /// Legendary.
        /// </summary>
        public void All ()
        {
            LoadContent (CharacterClass.All);
            OnPropertyChanged (() => forceReset);
        }

        public void Any ()
        {
            LoadContent (CharacterClass.Any);
            OnPropertyChanged (() => forceReset);
        }

        public void Tank ()
        {
            LoadContent (CharacterClass.BsTank);
            OnPropertyChanged (() => forceReset);
        }

        public void Speeder ()
        {
            LoadContent (CharacterClass.BsSpeeder);
            OnPropertyChanged (() => forceReset);
        }

        public void Ranger ()
        {
            LoadContent (CharacterClass.BsRanger);
            OnPropertyChanged (() => forceReset);
        }

		/// <summary>
		/// Uses every class but keeps only crews whose grade equals 2.
		/// </summary>
		public void Legendary ()
		{
			LoadContent(CharacterClass.All, 2);
			OnPropertyChanged (() => forceReset);
		}

		/// <summary>
		/// Grade filter from the last load, where 0 means no grade filter; it is kept so that
		/// ItemChanged can reload with the same filter.
		/// </summary>
		int grade;

        /// <summary>
        /// Rebuilds both lists from scratch, with owned crews (a user record with star at least 1)
        /// placed first. itemVMRowList changes in place, so callers raise their own notification
        /// afterwards.
        /// </summary>
        public void LoadContent (CharacterClass kClassType, int kGrade = 0)
        {
            currentType = kClassType;
			grade = kGrade;
            itemVMList.Clear ();
            itemVMRowList.Clear ();

            List<CfgEquipment> partList;
            // Any means the buttons do no class check; only the battleship-equipping case replaces
            // it.
            CharacterClass typeToCheck = CharacterClass.Any;
            // All is checked first, so equipping with All still loads every crew with no class
            // check.
            if (currentType == CharacterClass.All)
            {
                partList = Service.CrewService.GetAllCfgCrew ();
            }
            else if (equippingBattleShip)
            {
                partList = Service.CrewService.GetAllCfgCrew ();
                typeToCheck = currentType;
            }
            else
            {
                partList = Service.CrewService.GetCfgCrews (currentType);
            }

            itemCount = 0;

            var filledList = new List<BtnCrewVM> ();
            var emptyList = new List<BtnCrewVM> ();

            // Picker mode: the Remove Crew entry, with null crew records, takes the first slot and
            // counts toward filledList, which shifts every owned crew along by one.
            if (unlockedOnly)
            {
                //add 'Remove Crew' item
                var param1 = new BtnCrewVM.Parameters { cfgCrew = null, usrCrew = null, canChoose = true, callback = callback, classTypeToCheck = typeToCheck, panelCrewsVm = this };
                var bundle1 = new VMBundle ();
                bundle1.Write (param1);
                var crewVm1 = new BtnCrewVM (bundle1);
                filledList.Add (crewVm1);
                itemVMList.Add (crewVm1);

                foreach (var cfgCrew in partList)
                {
					if (grade != 0 && cfgCrew.grade != grade)
						continue;

                    var usrCrew = Service.CrewService.GetUsrCrew (cfgCrew.dataId);

                    var param = new BtnCrewVM.Parameters { cfgCrew = cfgCrew, usrCrew = usrCrew, canChoose = unlockedOnly, callback = callback, classTypeToCheck = typeToCheck, panelCrewsVm = this };
                    var bundle = new VMBundle ();
                    bundle.Write (param);
                    var crewVm = new BtnCrewVM (bundle);

                    // Unowned crews go to emptyList but are not placed in itemVMList in this
                    // branch, so picker mode lists owned crews only.
                    if (usrCrew != null && usrCrew.star >= 1)
                    {
                        //normal items
                        filledList.Add (crewVm);
                        itemVMList.Add (crewVm);
                    }
                    else
                    {
                        emptyList.Add (crewVm);
                    }
                    itemCount += 1;
                }

                //data for view
                itemRowCount = UnityEngine.Mathf.CeilToInt (filledList.Count / 4f);

                // Pads the last row with nulls. Example: Remove Crew plus 5 owned crews gives 6
                // filled, 2 rows and 4 - 6 % 4 = 2 nulls, for 8 slots.
                int emptyCount = 0;
                if (filledList.Count % 4 > 0)
                {
                    emptyCount += 4 - filledList.Count % 4;
                }

                for (int e = 0; e < emptyCount; e++)
                {
                    itemVMList.Add (null);
                }
            }
            else
            {
                foreach (var cfgCrew in partList)
                {
                    if (kGrade != 0 && cfgCrew.grade != kGrade)
                        continue;
                    
                    var usrCrew = Service.CrewService.GetUsrCrew (cfgCrew.dataId);

                    // canChoose is false here because this branch runs only when unlockedOnly is
                    // false.
                    var param = new BtnCrewVM.Parameters { cfgCrew = cfgCrew, usrCrew = usrCrew, canChoose = unlockedOnly, callback = callback, classTypeToCheck = typeToCheck, panelCrewsVm = this };
                    var bundle = new VMBundle ();
                    bundle.Write (param);
                    var crewVm = new BtnCrewVM (bundle);

                    if (usrCrew != null && usrCrew.star >= 1)
                    {
                        //normal items
                        filledList.Add (crewVm);
                        itemVMList.Add (crewVm);
                    }
                    else
                    {
                        emptyList.Add (crewVm);
                    }
                    itemCount += 1;
                }

                //data for view
                itemRowCount = UnityEngine.Mathf.CeilToInt (filledList.Count / 4f) + UnityEngine.Mathf.CeilToInt (emptyList.Count / 4f) + 1;

                // Starts at 4 so that a whole blank row separates owned from unowned crews, on top
                // of the nulls that finish the last owned row; this is the + 1 in itemRowCount.
                int emptyCount = 4;
                if (filledList.Count % 4 > 0)
                {
                    emptyCount += 4 - filledList.Count % 4;
                }

                for (int e = 0; e < emptyCount; e++)
                {
                    itemVMList.Add (null);
                }

                //add empty items
                foreach (var crewVm in emptyList)
                {
                    itemVMList.Add (crewVm);
                }

                // Example: 5 owned and 6 unowned give 5 + 7 nulls = 12 slots, then 6 unowned and 2
                // nulls = 20 slots, which matches itemRowCount 2 + 2 + 1 = 5.
                emptyCount = 0;
                if (emptyList.Count % 4 > 0)
                {
                    emptyCount += 4 - emptyList.Count % 4;
                }

                for (int e = 0; e < emptyCount; e++)
                {
                    itemVMList.Add (null);
                }
            }

            // hasSettled lets the first flagged crew in display order win; rowCount is the running
            // index into itemVMList across all rows.
            bool hasSettled = false;
            int rowCount = 0;
            scrollToRow = 0;

            for (int i = 0; i < itemRowCount; i++)
            {
                BtnCrewVM[] vmRow = new BtnCrewVM[4];

                // The rowCount bound stops at the end of the flat list, and any slot it cannot
                // fill stays null; rowCount still advances on continue because it sits in the
                // loop's iterator.
                for (int j = 0; j < 4 && rowCount < itemVMList.Count; rowCount++, j++)
                {
                    vmRow [j] = itemVMList [rowCount];

                    if (vmRow [j] == null)
                    {
                        continue;
                    }

                    if (vmRow [j].justUnlocked && !hasSettled)
                    {
                        scrollToRow = i;
                        hasSettled = true;
                    }
                    else if (vmRow [j].toBeUnlocked && !hasSettled)
                    {
                        scrollToRow = i;
                        hasSettled = true;
                    }
                }

                itemVMRowList.Add (vmRow);
            }
        }

        /// <summary>
        /// Reloads with the stored class and grade so that an active filter survives; each
        /// BtnCrewVM is given this instance as panelCrewsVm.
        /// </summary>
        public void ItemChanged ()
        {
            LoadContent (currentType, grade);
            OnPropertyChanged (() => itemChanged);
        }

        /// <summary>
        /// With the defaults this opens the full browsing list of all classes with no callback.
        /// </summary>
        public static PanelCrewsVM Create (bool kUnlockedOnly = false, Action<string> callback = null, CharacterClass kCrewType = CharacterClass.All, bool kEquippingBattleShip = false)
        {
            var bundle = new VMBundle ();
            var parameters = new Parameters { unlockedOnly = kUnlockedOnly, callback = callback, crewType = kCrewType, equippingBattleShip = kEquippingBattleShip };
            bundle.Write (parameters);
            return CreateViewModel<PanelCrewsVM> (bundle);
        }

        /// <summary>
        /// Only copies settings and does not reload, so LoadContent must run for them to take
        /// effect; class tabs are disabled while equipping a battleship.
        /// </summary>
        public void UpdateContent (Parameters parameters)
        {
            this.unlockedOnly = parameters.unlockedOnly;
            this.callback = parameters.callback;
            this.currentType = parameters.crewType;
            this.equippingBattleShip = parameters.equippingBattleShip;
            enableClassTbn = !equippingBattleShip;
        }

        Action<string> callback;

        public class Parameters
        {
            public bool unlockedOnly;
            public Action<string> callback;
            public CharacterClass crewType;
            public bool equippingBattleShip;
        }

        /// <summary>
        /// Clears the crew tab flag on the open main top panel and sets displayModel on the
        /// battleship detail panel, where each exists, before the base teardown.
        /// </summary>
        public override void Dispose ()
        {
            var panelMainTopVm = VMManager.ResolveSingle<PanelMainTopVM> ((e) => !e.closed);
            if (panelMainTopVm != null)
                panelMainTopVm.CrewActive (false);

            var panelBsDetailVm = VMManager.ResolveSingle<PanelBsDetailVM> ();
            if (panelBsDetailVm != null)
                panelBsDetailVm.displayModel = true;

            base.Dispose ();
        }
    }
}

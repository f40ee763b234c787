/*
 * Drives a shipyard's troop-production popup: it lists the ship configs the yard can build, prices
 * a chosen quantity, and sends build, instant-build, destroy and cancel requests to ShipService.
 * UpdateContent must run first, because it stores the building and the account that
 * LoadChildrenVm, UpdateCount and UpdateData all read. After that, choosing a ship goes through
 * SelectCfgShip and the val setter into UpdateData, which recomputes max, costs, time and gem
 * price. Bindings on the account and the building re-run the count, shortfall and progress
 * handlers whenever those models change. Any sub-panel it opens is kept in popupVm, so that panel
 * can be closed when production stops or this view model is disposed.
 */
using View;
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.Farm;
using Model.Game;
using Model.Item;
using Service;
using Humanizer;

namespace ViewModel
{
    /// <summary>
    /// Declares PanelCreateTroopView as the view bound to this view model.
    /// </summary>
    [ViewModel(typeof(PanelCreateTroopView))]
    public class PanelCreateTroopVM : MainTopPopupVM
    {
        /// <summary>
        /// Data read from the VMBundle in the constructor and passed to UpdateContent: the shipyard
        /// to show, and whether quest-driven highlighting is on.
        /// </summary>
        public class Parameters
        {
            public UsrBuilding usrBuilding;
            /// <summary>
            /// When true, the button for the selected adventure quest's ship is highlighted, and
            /// the create button is highlighted after a selection.
            /// </summary>
            public bool highlight;
        }

        #region Properties Declaration

        private string _gem = "gem";
        public string gem
        {
            get { return _gem; }
            set { SetProperty(ref _gem, value, () => gem); }
        }

        private string _time = "time";
        public string time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, () => time); }
        }

        private string _title = "title";
        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _totalTroops = "totalTroops";
        public string totalTroops
        {
            get { return _totalTroops; }
            set { SetProperty(ref _totalTroops, value, () => totalTroops); }
        }

        private string _desc = "desc";
        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        private string _money = "money";
        public string money
        {
            get { return _money; }
            set { SetProperty(ref _money, value, () => money); }
        }

        private string _res1 = "res1";
        public string res1
        {
            get { return _res1; }
            set { SetProperty(ref _res1, value, () => res1); }
        }

        private string _res2 = "res2";
        public string res2
        {
            get { return _res2; }
            set { SetProperty(ref _res2, value, () => res2); }
        }

        private string _res3 = "res3";
        public string res3
        {
            get { return _res3; }
            set { SetProperty(ref _res3, value, () => res3); }
        }

        private UsrBuilding _usrBuilding;
        public UsrBuilding usrBuilding
        {
            get { return _usrBuilding; }
            set { SetProperty(ref _usrBuilding, value, () => usrBuilding); }
        }

        /// <summary>
        /// Repo id of the ship config picked in the list. An empty string means nothing is
        /// selected, and every check in this class compares against string.Empty.
        /// </summary>
        private string _cfgShipIdSelected = string.Empty;
        public string cfgShipIdSelected
        {
            get { return _cfgShipIdSelected; }
            // Any change of selection also recomputes canDestroy, so the destroy button follows
            // the built count of the newly selected ship.
            set
            {
                SetProperty(ref _cfgShipIdSelected, value, () => cfgShipIdSelected);
                UpdateCanDestroy();
            }
        }

        /// <summary>
        /// The list is only cleared and refilled in place by LoadChildrenVm, so the private
        /// setter's notification does not fire; itemCount changing is what signals a new list.
        /// </summary>
        private List<CreateTroopButtonVM.Parameters> _createTroopButtonVms = new List<CreateTroopButtonVM.Parameters>();
        public List<CreateTroopButtonVM.Parameters> createTroopButtonVms
        {
            get { return _createTroopButtonVms; }
            private set { SetProperty(ref _createTroopButtonVms, value, () => createTroopButtonVms); }
        }

        private bool _displayDetail = false;
        public bool displayDetail
        {
            get { return _displayDetail; }
            set { SetProperty(ref _displayDetail, value, () => displayDetail); }
        }

        /// <summary>
        /// Number of ships to produce. Setting it always runs UpdateData, so cost, time and gem
        /// price are recomputed for the new quantity.
        /// </summary>
        private int _val = 0;
        public int val
        {
            get { return _val; }
            // UpdateData is called even when SetProperty finds the value unchanged, so assigning
            // the same number still refreshes the prices.
            set
            {
                SetProperty(ref _val, value, () => val);
                UpdateData();
            }
        }

        /// <summary>
        /// Upper bound for val, set by UpdateData. For a buildable ship it is the smaller of the
        /// per-batch production cap and the capacity left in the yard; otherwise it is the idle
        /// stack of the user's ship.
        /// </summary>
        private int _max = 1;
        public int max
        {
            get { return _max; }
            set { SetProperty(ref _max, value, () => max); }
        }

        /// <summary>
        /// Integer costs for the current ship and val. They are compared with account balances in
        /// ReadyToBuild, IsBuildChekingOK and the UpdateMoney/UpdateResource handlers; the string
        /// properties hold their metric-formatted text.
        /// </summary>
        private int _iMoney;
        public int iMoney
        {
            get { return _iMoney; }
            set { SetProperty(ref _iMoney, value, () => iMoney); }
        }

        private int _iRes1;
        public int iRes1
        {
            get { return _iRes1; }
            set { SetProperty(ref _iRes1, value, () => iRes1); }
        }

        private int _iRes2;
        public int iRes2
        {
            get { return _iRes2; }
            set { SetProperty(ref _iRes2, value, () => iRes2); }
        }

        private int _iRes3;
        public int iRes3
        {
            get { return _iRes3; }
            set { SetProperty(ref _iRes3, value, () => iRes3); }
        }

        private int _iGem;
        public int iGem
        {
            get { return _iGem; }
            set { SetProperty(ref _iGem, value, () => iGem); }
        }

        /// <summary>
        /// Build duration for the whole batch in minutes, after the speed bonus. It feeds the time
        /// text and the gem price.
        /// </summary>
        private double _timeInMin = 0;
        public double timeInMin
        {
            get { return _timeInMin; }
            set { SetProperty(ref _timeInMin, value, () => timeInMin); }
        }

        /// <summary>
        /// True when the selected ship can be produced here. UpdateData writes the backing field
        /// directly for yard types and then raises the notification by hand.
        /// </summary>
        private bool _canBuild = false;
        public bool canBuild
        {
            get { return _canBuild; }
            set { SetProperty(ref _canBuild, value, () => canBuild); }
        }

        /// <summary>
        /// True while the building's production status is Upgrading or Demolishing. The progress
        /// bar and its text are shown only then.
        /// </summary>
        private bool _displayProgress = false;
        public bool displayProgress
        {
            get { return _displayProgress; }
            set { SetProperty(ref _displayProgress, value, () => displayProgress); }
        }

        private string _progressDesc = string.Empty;
        public string progressDesc
        {
            get { return _progressDesc; }
            set { SetProperty(ref _progressDesc, value, () => progressDesc); }
        }

        private string _progressTime = string.Empty;
        public string progressTime
        {
            get { return _progressTime; }
            set { SetProperty(ref _progressTime, value, () => progressTime); }
        }

        private float _progress = 0f;
        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        /// <summary>
        /// Each display flag is true when the account holds less than the matching cost. Those are
        /// the cases where a button to top up that resource is offered.
        /// </summary>
        private bool _displayMoneyBtn = false;
        public bool displayMoneyBtn
        {
            get { return _displayMoneyBtn; }
            set { SetProperty(ref _displayMoneyBtn, value, () => displayMoneyBtn); }
        }

        private bool _displayRes1Btn = false;
        public bool displayRes1Btn
        {
            get { return _displayRes1Btn; }
            set { SetProperty(ref _displayRes1Btn, value, () => displayRes1Btn); }
        }

        private bool _displayRes2Btn = false;
        public bool displayRes2Btn
        {
            get { return _displayRes2Btn; }
            set { SetProperty(ref _displayRes2Btn, value, () => displayRes2Btn); }
        }

        private bool _displayRes3Btn = false;
        public bool displayRes3Btn
        {
            get { return _displayRes3Btn; }
            set { SetProperty(ref _displayRes3Btn, value, () => displayRes3Btn); }
        }

        private int _itemCount = 0;
        public int itemCount
        {
            get { return _itemCount; }
            set { SetProperty(ref _itemCount, value, () => itemCount); }
        }

        /// <summary>
        /// Capacity of this yard type and the number of ships of its class already built, both
        /// filled by UpdateCount. ReadyToBuild and IsBuildChekingOK reject a batch when shipsBuilt
        /// + val exceeds cap.
        /// </summary>
        private int _cap;
        public int cap
        {
            get { return _cap; }
            set { SetProperty(ref _cap, value, () => cap); }
        }
            
        private int _shipsBuilt = 0;
        public int shipsBuilt
        {
            get { return _shipsBuilt; }
            set { SetProperty(ref _shipsBuilt, value, () => shipsBuilt); }
        }

        private bool _highlight = false;
        public bool highlight
        {
            get { return _highlight; }
            private set { SetProperty(ref _highlight, value, () => highlight); }
        }

        private int _highlightVal = 0;
        public int highlightVal
        {
            get { return _highlightVal; }
            set { SetProperty(ref _highlightVal, value, () => highlightVal); }
        }

        private bool _highlightCreateBtn = false;
        public bool highlightCreateBtn
        {
            get { return _highlightCreateBtn; }
            private set { SetProperty(ref _highlightCreateBtn, value, () => highlightCreateBtn); }
        }

        /// <summary>
        /// Set only by UpdateCanDestroy.
        /// </summary>
        private bool _canDestroy = false;
        public bool canDestroy
        {
            get { return _canDestroy; }
            private set { SetProperty(ref _canDestroy, value, () => canDestroy); }
        }

        /// <summary>
        /// Records whether the request in flight is an instant (gem) build. BuildCallback uses it
        /// to decide whether to close the panel or stay open and refresh.
        /// </summary>
        private bool buildInstant = false;

        #endregion

        /// <summary>
        /// The most recently opened sub-panel, so it can be closed when production is no longer in
        /// progress or on Dispose. Only one reference is kept, and each new popup replaces it.
        /// </summary>
        private BaseVM popupVm = null;
        /// <summary>
        /// Game account fetched in UpdateContent. It is the source of balances, caps from vals, the
        /// ship dictionary and the selected quest.
        /// </summary>
        private UsrGameAccount acc; 

        /// <summary>
        /// When a bundle is given, UpdateContent runs before LoadChildrenVm, because building the
        /// list reads usrBuilding.thingType and acc, which UpdateContent sets.
        /// </summary>
        public PanelCreateTroopVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                Parameters args = parameterBundle.Read<Parameters>();
                UpdateContent(args);
            }

            LoadChildrenVm();
        }

        /// <summary>
        /// Refreshes cap, shipsBuilt and the "built/cap" text for the yard type. For example, 12
        /// tanks built in a Cv yard with CvCap 50 gives "12/50". Battleship yards count through
        /// GetBsBuilt rather than by character class. For other thing types nothing is changed.
        /// </summary>
        private void UpdateCount()
        {
            switch (usrBuilding.thingType)
            {
                case ThingType.CvYard:
                    // The account value is cast to int, so any fractional part of the stored cap
                    // is dropped.
                    cap = (int)acc.vals.GetValueOrDefault(VarType.CvCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.Tank);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.DsYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.DsCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.Speeder);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.FgYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.FgCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.Ranger);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.CvLandYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.CvLandCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.LandTank);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.DsLandYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.DsLandCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.LandSpeeder);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.FgLandYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.FgLandCap);
                    shipsBuilt = GameAccountService.GetShipsBuilt(CharacterClass.LandRanger);
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
                case ThingType.BsYard:
                    cap = (int)acc.vals.GetValueOrDefault(VarType.BsCap);
                    shipsBuilt = GameAccountService.GetBsBuilt();
                    totalTroops = string.Format("{0}/{1}", shipsBuilt, cap);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the button parameter list for every ship config of the yard's class. Configs
        /// are sorted by dataId parsed as an integer, so "10" follows "9" rather than "1".
        /// Battleship yards take their list from ShipService instead.
        /// </summary>
        private void LoadChildrenVm()
        {
            createTroopButtonVms.Clear();

            List<CfgShip> cfgChars = null;
            switch(usrBuilding.thingType)
            {
                case ThingType.CvYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.Tank).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.DsYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.Speeder).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.FgYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.Ranger).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.CvLandYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.LandTank).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.DsLandYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.LandSpeeder).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.FgLandYard:
                    cfgChars = RepositoryDao<CfgShip>.GetAll().Values.Where(e => e.classType == CharacterClass.LandRanger).OrderBy(e => int.Parse(e.dataId)).ToList();
                    break;
                case ThingType.BsYard:
                    cfgChars = Service.ShipService.GetAllCfgBattleship();
                    break;
            }

            foreach (CfgShip cfgChar in cfgChars)
            {
                // This local shadows the highlight property, which is read below through
                // this.highlight.
                bool highlight = false;
                if (this.highlight)
                {
                    // A button is highlighted only when highlighting is on and the account's
                    // selected adventure quest targets this exact config repo id.
                    var q = acc.selectedAdvQuest;
                    if (q != null && q.cfgThingId == cfgChar.repoId)
                    {
                        highlight = true;
                    }
                }

                // usrShip is null when the account holds no record for this config. The button
                // parameters carry it as given.
                UsrShip usrShip = acc.shipDict.GetValueOrDefault(cfgChar.repoId);
                var vmParams = new CreateTroopButtonVM.Parameters 
                {
                    cfgShip = cfgChar,
                    createTroopVm = this,
                    usrShip = usrShip,
                    highlight = highlight
                };
                createTroopButtonVms.Add(vmParams);
            }

            // Publishes the number of buttons; the list itself is mutated in place, so this is the
            // property change the view sees.
            itemCount = createTroopButtonVms.Count;
        }

        /// <summary>
        /// canDestroy is true only when a ship is selected and ShipService reports more than zero
        /// built for it. With no selection it is forced to false.
        /// </summary>
        private void UpdateCanDestroy()
        {
            if (cfgShipIdSelected != string.Empty)
            {
                int bult = Service.ShipService.GetUsrShipBult(cfgShipIdSelected);
                this.canDestroy = bult > 0;
            }
            else
            {
                this.canDestroy = false;
            }
        }
        /// <summary>
        /// Starts the destroy flow for the selected ship. If its idle stack is zero or less, an
        /// info message is shown instead. Otherwise a stack-picker popup opens, and its chosen
        /// count goes to DestroyConfirmed.
        /// </summary>
        public void Destroy()
        {
            // Uses the dictionary indexer, so this relies on the selected id being present in
            // acc.shipDict.
            UsrShip usrShip = acc.shipDict[cfgShipIdSelected];
            if (usrShip.stack <= 0)
            {
                string n = usrShip.character.name;
                string m = string.Format("All of the {0} are in operation.", n);
                MessageVM.CreateMessage("Info", m, "OK");

                return;
            }

            // Passes the current idle stack and 1 to the picker, with DestroyConfirmed as the
            // callback that receives the amount chosen.
            popupVm = PanelSelectStackVM.Create("Idle ships to destroy", usrShip.character.name, usrShip.icon, usrShip.stack, 1, DestroyConfirmed);
        }
        /// <summary>
        /// Sends the destroy request for the chosen count at this building's position. The result
        /// arrives in DestroyCallback.
        /// </summary>
        private void DestroyConfirmed(int count)
        {
            Service.ShipService.Destroy(usrBuilding.positionId, cfgShipIdSelected, count, DestroyCallback);
        }
        /// <summary>
        /// On failure it shows ShipService.status as the error text. On success it refreshes only
        /// the built count and capacity text.
        /// </summary>
        private void DestroyCallback(bool ok)
        {
            if (!ok)
            {
                MessageVM.CreateMessage("Error", Service.ShipService.status, "OK");
            }
            else
            {
                UpdateCount();
            }
        }

        /// <summary>
        /// Instant build: the same validation as Build, plus a gem balance check against iGem. Each
        /// rejection plays the cancel sound.
        /// </summary>
        public void BuildInstant()
        {
            if (!IsBuildChekingOK())
            {
                AppVM.PlaySfx("sfx generic cancel");
                return;
            }

            if (acc.gemCount < iGem)
            {
                AppVM.PlaySfx("sfx generic cancel");

                MessageVM.CreateMessage("Info", "not enough gem", "OK");

                return;
            }

            AppVM.PlaySfx("sfx generic confirm");
            // Set before the request so that BuildCallback takes the stay-open path when this
            // build succeeds.
            buildInstant = true;
            // When the player preference "Auto Gem Confirm" is 1, the purchase goes ahead without
            // a dialog. Otherwise a confirmation popup opens, and the same preference key is
            // passed to it.
            if(UnityEngine.PlayerPrefs.GetInt("Auto Gem Confirm", 0) == 1)
            {
                BuildInstantConfirmed();
            }
            else
            {
                popupVm = PanelConfirmGemBldgVM.Create(BuildInstantConfirmed, 
                    string.Format(Language.Get("Do you want to use {0} Gems to buy this?"), iGem),
                    "Auto Gem Confirm");
            }
        }
        /// <summary>
        /// Sends the production request with the instant flag true, for the current selection and
        /// val.
        /// </summary>
        private void BuildInstantConfirmed()
        {
            Service.ShipService.Produce(usrBuilding.positionId, cfgShipIdSelected, val, true, BuildCallback);
        }

        /// <summary>
        /// Silent form of IsBuildChekingOK: the same three conditions, in the same order, but no
        /// messages. The two methods must be kept in step.
        /// </summary>
        public bool ReadyToBuild()
        {
            if (usrBuilding.prodStatus != BuildingStatus.Idle)
            {
                return false;
            }

            // Any one of the four balances being short rejects the build. For example, money 500
            // against iMoney 600 fails even if every resource is enough.
            if (acc.money < iMoney || acc.resource1 < iRes1 || acc.resource2 < iRes2 || acc.resource3 < iRes3)
            {
                return false;
            }

            // For example, cap 50, shipsBuilt 45 and val 6 gives 51 > 50, so the batch is refused;
            // val 5 would pass.
            if (shipsBuilt + val > cap)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks, in order: the building is idle, all four costs are covered, and the batch fits
        /// the yard capacity. The first check that fails shows its message and returns false.
        /// </summary>
        private bool IsBuildChekingOK()
        {
            if (usrBuilding.prodStatus != BuildingStatus.Idle)
            {
                MessageVM.CreateMessage("Info", "You have ship building in progress.", "OK");
                return false;
            }

            if (acc.money < iMoney || acc.resource1 < iRes1 || acc.resource2 < iRes2 || acc.resource3 < iRes3)
            {
                MessageVM.CreateMessage("Info", "You don't have enough resources.", "OK");
                return false;
            }

            if (shipsBuilt + val > cap)
            {
                string n = cap.ToString();
                string m = string.Format(Language.Get("This shipyard has a capacity of {0} ships only."), n);
                MessageVM.CreateMessage("Info", m, "OK");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Normal build: validates, clears buildInstant so that success closes the panel, then
        /// requests production with the instant flag false.
        /// </summary>
        public void Build()
        {
            if(!IsBuildChekingOK())
            {
                return;
            }

            buildInstant = false;
            Service.ShipService.Produce(usrBuilding.positionId, cfgShipIdSelected, val, false, BuildCallback);
        }
        /// <summary>
        /// After a successful normal build the panel closes. After a successful instant build it
        /// stays open and refreshes prices and counts for the next batch. On failure the service
        /// status is shown. AutoPlayVM is told the outcome in every case.
        /// </summary>
        private void BuildCallback(bool ok)
        {
            if (ok)
            {
                if (!buildInstant)
                {
					Close();
                }
                else 
                {
                    UpdateData();
                    UpdateCount();
                }
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.ShipService.status, "OK");
            }

            BaseVM.Instance<AutoPlayVM>(true).BuildShipCallback(ok);
        }

        /// <summary>
        /// Opens the consumable panel for money and keeps it in popupVm so it can be closed later.
        /// AddRes1 to AddRes3 do the same for the three resources.
        /// </summary>
        public void AddMoney()
        {
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new PanelUseConsumableVM.Parameters { thingType = ThingType.Money});

            popupVm = CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }
        public void AddRes1()
        {
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new PanelUseConsumableVM.Parameters { thingType = ThingType.Resource1 });

            popupVm = CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }
        public void AddRes2()
        {
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new PanelUseConsumableVM.Parameters { thingType = ThingType.Resource2 });

            popupVm = CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }
        public void AddRes3()
        {
            VMBundle vmBundle = new VMBundle();
            vmBundle.Write(new PanelUseConsumableVM.Parameters { thingType = ThingType.Resource3 });

            popupVm = CreateViewModel<PanelUseConsumableVM>(vmBundle);
        }

        /// <summary>
        /// Loads a shipyard into the panel: it stores the building, highlight flag and account,
        /// sets the localized title and counter description, builds the progress text, registers
        /// bindings, and runs every handler once so the panel opens with current values.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            usrBuilding = parameters.usrBuilding;
            highlight = parameters.highlight;
            acc = GameAccountService.GetUsrGameAccount();

            switch (usrBuilding.thingType)
            {
                case ThingType.CvYard:
                    // The title is the localized yard name followed by the level, for example
                    // "Shipyard of Tank(lv3)". The description is wrapped in a green colour tag.
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Tank"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Speeder"));
                    break;
                case ThingType.FgYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Ranger"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Tank"));
                    break;
                case ThingType.DsYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Speeder"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Ranger"));
                    break;
                case ThingType.CvLandYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Land Tank"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Land Speeder"));
                    break;
                case ThingType.FgLandYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Land Ranger"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Land Tank"));
                    break;
                case ThingType.DsLandYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Land Speeder"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Format("[00ff00]{0}[-]", Language.Get("Strong vs Land Ranger"));
                    break;
                case ThingType.BsYard:
                    title = string.Format("{0}({1}{2})", Language.Get("Shipyard of Battleship"), Language.Get("lv"), usrBuilding.level);
                    desc = string.Empty;
                    break;
            }

            // An empty prodCfgId means nothing is in production, so the progress text is cleared.
            // Otherwise progress is updated from the account first, and the text becomes verb +
            // ship name + " x " + chosen count.
            if (usrBuilding.prodCfgId != string.Empty)
            {
                usrBuilding.UpdateProgress(acc);

                CfgShip cfgShip = ShipService.GetCfgShip(usrBuilding.prodCfgId);
                progressDesc = ShipService.GetProgressVerb(usrBuilding) + Language.Get(cfgShip.name) + string.Format(" x {0}", usrBuilding.prodChosen);
            }
            else
            {
                progressDesc = string.Empty;
            }

            // Progress bar value and remaining-time text follow the building's production fields
            // directly.
            BindValue(usrBuilding, c => c.prodProgress, () => progress);
            BindValue(usrBuilding, c => c.timeToFinishProd, () => progressTime);

            Bind(acc, g => g.money, UpdateMoney);
            Bind(acc, g => g.resource1, UpdateResource1);
            Bind(acc, g => g.resource2, UpdateResource2);
            Bind(acc, g => g.resource3, UpdateResource3);
            // prodStatus drives two handlers: the progress display, and the built count. The
            // building's general status also refreshes the count.
            Bind(usrBuilding, ub => ub.prodStatus, UpdateProductionStatus);
            Bind(usrBuilding, ub => ub.prodStatus, UpdateCount);
            Bind(usrBuilding, ub => ub.status, UpdateCount);

            // When the account's ship dictionary changes, the current selection is reapplied, so
            // max, costs and the detail view pick up the new stack and level.
            Bind(acc, g => g.shipDict, () => SelectCfgShip(cfgShipIdSelected));

            // Run each handler once now so balances, progress and counts are shown as soon as the
            // panel opens.
            UpdateMoney();
            UpdateResource1();
            UpdateResource2();
            UpdateResource3();
            UpdateProductionStatus();
            UpdateCount();
        }

        /// <summary>
        /// Progress is shown only while production is Upgrading or Demolishing. When it is not, any
        /// open sub-panel, such as the speed-up panel, is closed.
        /// </summary>
        private void UpdateProductionStatus()
        {
            displayProgress = (usrBuilding.prodStatus == BuildingStatus.Upgrading || usrBuilding.prodStatus == BuildingStatus.Demolishing);
            if(!displayProgress)
            {
                if(popupVm != null)
                {
                    popupVm.Close();
                }
            }
        }
        private void UpdateMoney()
        {
            displayMoneyBtn = acc.money < iMoney;
        }
        private void UpdateResource1()
        {
            displayRes1Btn = acc.resource1 < iRes1;
        }
        private void UpdateResource2()
        {
            displayRes2Btn = acc.resource2 < iRes2;
        }
        private void UpdateResource3()
        {
            displayRes3Btn = acc.resource3 < iRes3;
        }

        /// <summary>
        /// Closes any sub-panel still open before the base class tears down the view model.
        /// </summary>
        public override void Dispose()
        {
            if(popupVm != null)
            {
				popupVm.Close();
            }

			base.Dispose();
        }

        /// <summary>
        /// Selecting a non-empty id runs UpdateData first, so max reflects the new ship, then sets
        /// val to that max, and the val setter runs UpdateData again to price the full batch. An
        /// empty id hides the detail view.
        /// </summary>
        public void SelectCfgShip(string cfgShipId)
        {
            cfgShipIdSelected = cfgShipId;
            // The create button highlight is reset on every selection and set again only for a
            // real selection while highlighting is on.
            highlightCreateBtn = false;
            if (cfgShipId != string.Empty)
            {
                UpdateData();

                if (highlight)
                {
                    highlightCreateBtn = true;
                }

                val = this.max;

                // If the detail view is already shown, a change notification is still raised, so
                // the view refreshes its contents for the newly selected ship.
                if (!displayDetail)
                {
                    displayDetail = true;
                }
                else
                {
                    OnPropertyChanged(() => displayDetail);
                }
            }
            else
            {
                displayDetail = false;
            }
        }

        /// <summary>
        /// Clamps only from above: a value above max becomes max, and the result goes through the
        /// val setter, which recomputes prices.
        /// </summary>
        public void SetVal(int desiredValue)
        {
            val = UnityEngine.Mathf.Min(this.max, desiredValue);
        }

        /// <summary>
        /// Clears the selection through SelectCfgShip with an empty id. That hides details and,
        /// through the cfgShipIdSelected setter, sets canDestroy to false.
        /// </summary>
        public void DeselectCfgHero()
        {
            SelectCfgShip(string.Empty);
        }

        /// <summary>
        /// Recomputes every price for the selected config and val. It does nothing when no config
        /// is found for the selected id. Base costs come from the config's level 0 data, scaled by
        /// the user ship's level and star; a ship the account does not own yet is priced at level
        /// 1, star 0.
        /// </summary>
        private void UpdateData()
        {
            CfgShip cfgShip = RepositoryDao<CfgShip>.Get(cfgShipIdSelected);
            if (cfgShip != null)
            {
                CfgThingLevel levelBasedData = cfgShip.Level(0);

                UsrShip usrShip = ShipService.GetUsrShip(cfgShipIdSelected);
                int star = usrShip != null ? usrShip.star : 0;
                double spdMultPerc = 0;
                double costMultPerc = 0;

                // The branch is chosen from the building's current level data, not from
                // usrBuilding.thingType as in the other methods.
                CfgThingLevel currentForgeLV = usrBuilding.currentLevel;
                switch (currentForgeLV.thingType)
                {
                    case ThingType.CvYard:
                        // Only configs with star 0 are buildable. The backing field is set
                        // directly, and the notification is raised by hand below.
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            // For example, CvProdCap 20, CvCap 100 and 90 tanks built gives
                            // min(20, max(0, 10)) = 10. If more are built than the cap allows, the
                            // inner Max keeps the result at 0. The float result is truncated to
                            // int.
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.CvProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.CvCap) - GameAccountService.GetShipsBuilt(CharacterClass.Tank)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        // The yard-specific speed bonus and the general troop speed bonus are
                        // added together. Cost bonuses add the yard bonus and, for grades 1 to 4
                        // only, a per-grade bonus; other grades get no grade bonus.
                        spdMultPerc = GameAccountService.GetAttribute(VarType.TroopCvProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.TroopProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.TroopCvProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopCv1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopCv2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopCv3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopCv4ProdCostMult);
                                break;
                        }
                        break;
                    case ThingType.DsYard:
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.DsProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.DsCap) - GameAccountService.GetShipsBuilt(CharacterClass.Speeder)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        spdMultPerc = GameAccountService.GetAttribute(VarType.TroopDsProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.TroopProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.TroopDsProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopDs1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopDs2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopDs3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopDs4ProdCostMult);
                                break;
                        }
                        break;
                    case ThingType.FgYard:
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.FgProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.FgCap) - GameAccountService.GetShipsBuilt(CharacterClass.Ranger)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        spdMultPerc = GameAccountService.GetAttribute(VarType.TroopFgProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.TroopProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.TroopFgProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopFg1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopFg2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopFg3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.TroopFg4ProdCostMult);
                                break;
                        }
                        break;
                    case ThingType.CvLandYard:
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.CvLandProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.CvLandCap) - GameAccountService.GetShipsBuilt(CharacterClass.LandTank)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        spdMultPerc = GameAccountService.GetAttribute(VarType.LandCvProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.LandProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.LandCvProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandCv1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandCv2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandCv3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandCv4ProdCostMult);
                                break;
                        }
                        break;
                    case ThingType.DsLandYard:
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.DsLandProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.DsLandCap) - GameAccountService.GetShipsBuilt(CharacterClass.LandSpeeder)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        spdMultPerc = GameAccountService.GetAttribute(VarType.LandDsProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.LandProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.LandDsProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandDs1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandDs2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandDs3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandDs4ProdCostMult);
                                break;
                        }
                        break;
                    case ThingType.FgLandYard:
                        _canBuild = cfgShip.star == 0;
                        if (canBuild)
                        {
                            max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.FgLandProdCap),
                                UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.FgLandCap) - GameAccountService.GetShipsBuilt(CharacterClass.LandRanger)));
                        }
                        else
                        {
                            max = usrShip != null ? usrShip.stack : 0;
                        }
                        OnPropertyChanged(() => canBuild);

                        spdMultPerc = GameAccountService.GetAttribute(VarType.LandFgProdSpdMult)
                            + GameAccountService.GetAttribute(VarType.LandProdSpdMult);
                        costMultPerc += GameAccountService.GetAttribute(VarType.LandFgProdCostMult);
                        switch (cfgShip.grade)
                        {
                            case 1:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandFg1ProdCostMult);
                                break;
                            case 2:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandFg2ProdCostMult);
                                break;
                            case 3:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandFg3ProdCostMult);
                                break;
                            case 4:
                                costMultPerc += GameAccountService.GetAttribute(VarType.LandFg4ProdCostMult);
                                break;
                        }
                        break;
                    // Battleship yards are always buildable, whatever the config's star. Speed
                    // starts from the battleship bonus, and the per-class case adds both speed and
                    // cost bonuses; a class other than the three listed adds nothing.
                    case ThingType.BsYard:
                        canBuild = true;
                        max = (int)UnityEngine.Mathf.Min((float)acc.vals.GetValueOrDefault(VarType.BsProdCap),
                            UnityEngine.Mathf.Max(0, (float)acc.vals.GetValueOrDefault(VarType.BsCap) - GameAccountService.GetBsBuilt()));
                        spdMultPerc = GameAccountService.GetAttribute(VarType.BsProdSpdMult);

                        switch(cfgShip.classType)
                        {
                            case CharacterClass.BsTank:
                                spdMultPerc += GameAccountService.GetAttribute(VarType.BsCvProdSpdMult);
                                costMultPerc += GameAccountService.GetAttribute(VarType.BsCvProdCostMult);
                                break;
                            case CharacterClass.BsSpeeder:
                                spdMultPerc += GameAccountService.GetAttribute(VarType.BsDsProdSpdMult);
                                costMultPerc += GameAccountService.GetAttribute(VarType.BsDsProdCostMult);
                                break;
                            case CharacterClass.BsRanger:
                                spdMultPerc += GameAccountService.GetAttribute(VarType.BsFgProdSpdMult);
                                costMultPerc += GameAccountService.GetAttribute(VarType.BsFgProdCostMult);
                                break;
                        }
                        break;
                    // Other thing types leave max and canBuild unchanged, and both multipliers
                    // stay 0.
                    default:
                        break;
                }

                // Each cost is base value × val × (1 + costMultPerc), truncated to int. For
                // example, a base of 100, val 5 and costMultPerc -0.1 gives 100 × 5 × 0.9 = 450.
                iMoney = (int)(CfgThing.ValueForBuildingShip(levelBasedData.money, usrShip != null ? usrShip.level : 1, star) * val * (1 + costMultPerc));
                iRes1 = (int)(CfgThing.ValueForBuildingShip(levelBasedData.resource1, usrShip != null ? usrShip.level : 1, star) * val * (1 + costMultPerc));
                iRes2 = (int)(CfgThing.ValueForBuildingShip(levelBasedData.resource2, usrShip != null ? usrShip.level : 1, star) * val * (1 + costMultPerc));
                iRes3 = (int)(CfgThing.ValueForBuildingShip(levelBasedData.resource3, usrShip != null ? usrShip.level : 1, star) * val * (1 + costMultPerc));
                money = iMoney.ToMetric();
                res1 = iRes1.ToMetric();
                res2 = iRes2.ToMetric();
                res3 = iRes3.ToMetric();

                // The batch time is divided by (1 + spdMultPerc) and then by 60 to give minutes.
                // For example, 600 per ship, val 3 and a 0.5 speed bonus gives 600 × 3 / 1.5 / 60
                // = 20 minutes.
                timeInMin = CfgThing.TimeReqForBuilding(levelBasedData.time, usrShip != null ? usrShip.level : 1, star) * val / (1 + spdMultPerc) / 60d;
                time = Helpers.FormatTime(timeInMin);

                // Shortfall buttons are re-evaluated here, because the costs they compare against
                // have just changed.
                UpdateMoney();
                UpdateResource1();
                UpdateResource2();
                UpdateResource3();

                // The gem price comes from the batch time. A price of zero or less is shown as a
                // green "Free" label instead of a number.
                iGem = CfgThing.SpeedUpGemCost(timeInMin);
                if (iGem > 0)
                    gem = iGem.ToString();
                else
                    gem = string.Format("{0}{1}[-]", "[00ff00]", Language.Get("Free"));

                // Raises a val notification even though val is not reassigned here, so the view
                // re-reads it after max and the prices have moved.
                OnPropertyChanged(() => val);
            }
        }

        /// <summary>
        /// Opens the production speed-up panel for this building and keeps it in popupVm, so a
        /// change out of production closes it.
        /// </summary>
        public void SpeedUpBuild()
        {
            popupVm = PanelShipProdProgressVM.CreateAccelerate(usrBuilding.positionId);
         }

        /// <summary>
        /// Asks for confirmation; only the "Yes" choice continues to CancelConfirmed.
        /// </summary>
        public void CancelBuild()
        {
            MessageVM.CreateMessage("Warning!", "Are you sure to cancel",
                "Yes", CancelConfirmed, true, "No", null, false, true);
        }

        /// <summary>
        /// Sets cancelProd on the building while the cancel request is in flight. CancelCallback
        /// clears the flag whatever the result.
        /// </summary>
        public void CancelConfirmed()
        {
            usrBuilding.cancelProd = true;
            Service.ShipService.CancelProduction(usrBuilding.positionId, CancelCallback, false);
        }

        /// <summary>
        /// Success closes the panel, and failure shows the service status. In both cases the
        /// building's cancelProd flag is reset afterwards.
        /// </summary>
        private void CancelCallback(bool ok)
        {
            if (ok)
            {
				Close();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.ShipService.status, "OK");
            }

            usrBuilding.cancelProd = false;
        }
    }
}

/*
 * Serves as a base view-model for a build or upgrade panel: it holds display properties (title,
 * costs, account resources, progress, status) that raise change notifications through SetProperty,
 * plus a list of requirement row view-models. AssignAndBind runs the requirement and result hooks,
 * derives inProgress from status, and binds the player's account money and resources to local
 * properties. It also reruns UpdateUnlock when research or building lists change. Helper methods
 * open consumable popups or a notice naming planets that trade a material, and Dispose closes the
 * popups and rows this class opened.
 */
using View;
using UnityEngine;
using Service;
using Model;
using Model.Game;
using System.Collections.Generic;
using Model.Atlas;


namespace ViewModel
{
    [ViewModelAttribute(typeof(PanelCreateView))]

    public class PanelCreateVM : MainTopPopupVM
    {
        private string _title = "title";
        public string title { get { return _title; } set { this.SetProperty<string>(ref _title, value, ()=>title); } }
        private string _level = "level";
        public string level { get { return _level; } set { this.SetProperty<string>(ref _level, value, ()=>level); } }
        /// <summary>
        /// Each of these three arrays starts as six null entries; nothing in this class fills them.
        /// </summary>
        private string[] _titleResult = new string[6];
        public string[] titleResult { get { return _titleResult; } set { this.SetProperty<string[]>(ref _titleResult, value,()=>_titleResult); } }
        private string[] _result = new string[6];
        public string[] result { get { return _result; } set { this.SetProperty<string[]>(ref _result, value,()=>result); } }
        private string[] _iconResult = new string[6];
        public string[] iconResult { get { return _iconResult; } set { this.SetProperty<string[]>(ref _iconResult, value,()=>iconResult); } }

        private string _instantBuild = "instantBuild";
        public string instantBuild { get { return _instantBuild; } set { this.SetProperty<string>(ref _instantBuild, value,()=>instantBuild); } }
        private string _gem = "gem";
        public string gem { get { return _gem; } set { this.SetProperty<string>(ref _gem, value,()=>gem); } }
        private string _build = "build";
        public string build { get { return _build; } set { this.SetProperty<string>(ref _build, value,()=>build); } }
        private string _time = "time";
        public string time { get { return _time; } set { this.SetProperty<string>(ref _time, value,()=>time); } }
        private string _icon = "icon";
        public string icon { get { return _icon; } set { this.SetProperty<string>(ref _icon, value,()=>icon); } }
        private long _money = 0;
        public long money { get { return _money; } set { this.SetProperty<long>(ref _money, value,()=>money); } }
        private long _resource1Int = 0;
        public long resource1Int { get { return _resource1Int; } set { this.SetProperty<long>(ref _resource1Int, value,()=>resource1Int); } }
        private long _resource2Int = 0;
        public long resource2Int { get { return _resource2Int; } set { this.SetProperty<long>(ref _resource2Int, value,()=>resource2Int); } }
        private bool _moneyEnough = false;
        public bool moneyEnough { get { return _moneyEnough; } set { this.SetProperty<bool>(ref _moneyEnough, value,()=>moneyEnough); } }
        private bool _resource1Enough = false;
        public bool resource1Enough { get { return _resource1Enough; } set { this.SetProperty<bool>(ref _resource1Enough, value,()=>resource1Enough); } }
        private bool _resource2Enough = false;
        public bool resource2Enough { get { return _resource2Enough; } set { this.SetProperty<bool>(ref _resource2Enough, value,()=>resource2Enough); } }
        private int _currentLevel = 0;
        public int currentLevel { get { return _currentLevel; } set { this.SetProperty<int>(ref _currentLevel, value,()=>currentLevel); } }
        private int _nextLevel = 0;
        public int nextLevel { get { return _nextLevel; } set { this.SetProperty<int>(ref _nextLevel, value,()=>nextLevel); } }
        private float _progress = 0f;
        public float progress { get { return _progress; } set { this.SetProperty<float>(ref _progress, value,()=>progress); } }
        private string _progressTime = "progressTime";
        public string progressTime { get { return _progressTime; } set { this.SetProperty<string>(ref _progressTime, value,()=>progressTime); } }
        private bool _unlocked = true;
        public bool unlocked { get { return _unlocked; } set { this.SetProperty<bool>(ref _unlocked, value,()=>unlocked); } }
        private bool _inProgress = false;
        public bool inProgress { get { return _inProgress; } set { this.SetProperty<bool>(ref _inProgress, value,()=>inProgress); } }
        private BuildingStatus _status = default(BuildingStatus);
        public BuildingStatus status { get { return _status; } set { this.SetProperty<BuildingStatus>(ref _status, value,()=>status); } }
        private bool _highlight = false;
        /// <summary>
        /// Only this class and its subclasses can change highlight, because the setter is
        /// protected.
        /// </summary>
        public bool highlight { get { return _highlight; } protected set { this.SetProperty<bool>(ref _highlight, value, ()=>highlight); } }
        /// <summary>
        /// AddReqHelper only appends to this list and nothing here clears it, so repeated
        /// AssignReqHelper runs keep adding rows unless a subclass clears the list first.
        /// </summary>
        private System.Collections.Generic.List<RequirementRowVM> _reqRowVms = new List<RequirementRowVM>();
        public System.Collections.Generic.List<RequirementRowVM> reqRowVms { get { return _reqRowVms; } set { this.SetProperty<System.Collections.Generic.List<RequirementRowVM>>(ref _reqRowVms, value, ()=>_reqRowVms); } }

        /// <summary>
        /// Kept so Dispose can close the gem confirmation popup if one is open.
        /// </summary>
        protected PanelConfirmGemBldgVM confirmGemVm;
        /// <summary>
        /// Each AddRes or AddMoney call overwrites this reference, so Dispose closes only the most
        /// recently opened consumable popup.
        /// </summary>
        protected BaseVM popupVm;

        public PanelCreateVM(VMBundle parameterBundle = null)
            : base(parameterBundle)
        {

        }

        protected bool requirementAssigned = false;
        /// <summary>
        /// The requirement and result hooks run before the bindings are set up. UpdateUnlock runs
        /// last, so the unlock state is correct at once instead of waiting for a research or
        /// building list to change.
        /// </summary>
        protected virtual void AssignAndBind()
        {
            AssignReqHelper();
            AssignResultHelper();
            // For example, Idle or Demolished gives false, and any other status gives true.
            inProgress = status != BuildingStatus.Idle && status != BuildingStatus.Demolished;

            var acc = GameAccountService.GetUsrGameAccount();
            // These three bindings tie the account's money, resource1 and resource2 to the panel's
            // own properties, which the requirement hook can read.
            this.BindValue<UsrGameAccount, long>(acc, g => g.money, () => money);
            this.BindValue<UsrGameAccount, long>(acc, g => g.resource1, () => resource1Int);
            this.BindValue<UsrGameAccount, long>(acc, g => g.resource2, () => resource2Int);
            // A change to either in-progress list on the account reruns the unlock check.
            this.Bind<UsrGameAccount, List<string>>(acc, g => g.researchInProgress, UpdateUnlock);
            this.Bind<UsrGameAccount, List<string>>(acc, g => g.buildingInProgress, UpdateUnlock);
            // The panel binds to its own money property, so a change in money rebuilds the
            // requirement rows and their tick marks follow the new balance.
            this.Bind<PanelCreateVM, long>(this, vm => vm.money, AssignReqHelper);

            UpdateUnlock();
        }

        /// <summary>
        /// Empty hook for subclasses; AssignAndBind and both account list bindings call it.
        /// </summary>
        protected virtual void UpdateUnlock()
        {

        }

        /// <summary>
        /// Empty hook for subclasses; it runs from AssignAndBind and again on every money change.
        /// </summary>
        protected virtual void AssignReqHelper()
        {

        }

        protected virtual void AssignResultHelper()
        {

        }

        public virtual void BuildInstant()
        {
        }
        public virtual void Build()
        {
        }
        public virtual void SpeedUp()
        {
        }

        protected void AddRes1()
        {
            // Opens the consumable panel filtered to Resource1; AddRes2, AddRes3 and AddMoney do
            // the same for their own thing types.
            popupVm = PanelUseConsumableVM.Create(ThingType.Resource1, null, null);
        }
        protected void AddRes2()
        {
            popupVm = PanelUseConsumableVM.Create(ThingType.Resource2, null, null);
        }
        protected void AddRes3()
        {
            popupVm = PanelUseConsumableVM.Create(ThingType.Resource3, null, null);
        }
        protected void AddMoney()
        {
            popupVm = PanelUseConsumableVM.Create(ThingType.Money, null, null);
        }
        /// <summary>
        /// Lists every planet that has the given material, joined with commas. For example, two
        /// planets named A and B give "A, B". An empty planet list leaves the name blank, but the
        /// notice still opens.
        /// </summary>
        protected void AddResource(string cfgThingId)
        {
            var planetList = Service.SubMapService.PlanetsHavingMaterial(cfgThingId);
            string strPlanetName = string.Empty;
            foreach (var item in planetList)
            {
                var cfgPlanet = RepositoryDao<CfgPlanet>.Get(item);
                // The first name goes in without a leading separator; each later one is prefixed
                // with ", ".
                if (strPlanetName == string.Empty)
                {
                    strPlanetName = Language.Get(cfgPlanet.name);
                }
                else
                {
                    strPlanetName += ", " + Language.Get(cfgPlanet.name);
                }
            }
            // The joined planet names are wrapped in a green colour tag after the localized
            // sentence.
            var str = string.Format("{0} [00ff00]{1}[-]", Language.Get("You can obtain the required item from trading in the following planets:"), strPlanetName);
            MessageVM.CreateMessage("Notice", str, "OK", null, false, string.Empty, null, false, true);
        }
        public virtual void Cancel()
        {

        }

        /// <summary>
        /// Adds one requirement row, but only for a positive requirement. For example, req 1500 and
        /// iHave 1200 give content "1,500" (the group separator follows the current culture) and
        /// tick false, because 1500 &gt; 1200.
        /// </summary>
        protected void AddReqHelper(Model.ThingType thingType, string title, string icon, long req, long iHave, EventDelegate.Callback kCommand)
        {
            // A zero or negative requirement adds no row.
            if (req <= 0)
            {
                return;
            }

            var vmBundle = new VMBundle();
            var parameters = new RequirementRowVM.Parameters()
            {
                thingType = thingType,
                requiredValue = req,
                icon = icon,
                title = Language.Get(title),
                content = string.Format("{0:N0}", req),
                tick = req <= iHave,
                command = kCommand,
            };
            // The parameters travel to the new row view-model inside the bundle.
            vmBundle.Write(parameters);
            reqRowVms.Add(CreateViewModel<RequirementRowVM>(vmBundle));
        }


        /// <summary>
        /// Closes the gem confirmation, the latest consumable popup and every requirement row
        /// before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            if (confirmGemVm != null)
            {
                confirmGemVm.Close();
            }

            if (popupVm != null)
            {
                popupVm.Close();
            }

            foreach (var item in reqRowVms)
            {
                item.Close();
            }

            base.Dispose();
        }
    }
}

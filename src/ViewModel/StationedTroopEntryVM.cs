/*
 * Shows one entry in a list of stationed troops: either a player fleet position or an NPC stage.
 * UpdateContent uses the fleet when one is given and falls back to the stage id. If neither is
 * given, the placeholders stay. Create passes only a fleet, so cfgStageId is null there. Recall
 * and Spy act on the fleet, while NpcDetail opens an encounter panel that Close also shuts.
 */
using Model;
using Model.Battle;
using Model.Multiplayer;
using Service;
using View;
using Model.SubMap;

namespace ViewModel
{
    [ViewModel(typeof(StationedTroopEntryView))]
    public class StationedTroopEntryVM : BaseVM
    {
        #region properties

        /// <summary>
        /// Either usrFleetPos or cfgStageId selects the kind of entry, and the fleet takes
        /// priority.
        /// </summary>
        public class Parameters
        {
            public UsrFleetPos usrFleetPos;
            public string cfgStageId;
        }

        private string _name = "name";
        private string _power = "power";
        private UsrFleetPos _usrFleetPos;
        private string _icon = "icon";
        private string _level = string.Empty;
        /// <summary>
        /// Only a fleet entry can set this true: it must belong to another account that is not in
        /// the player's alliance.
        /// </summary>
        private bool _isMine;
        private bool _isRealOpponent;
        private string _cfgStageId = string.Empty;
        private bool _isNpc;

        public string name { get { return _name; } set { SetProperty(ref _name, value, () => this.name); } }
        public string power { get { return _power; } set { SetProperty(ref _power, value, () => this.power); } }
        public string icon { get { return _icon; } set { SetProperty(ref _icon, value, () => this.icon); } }
        public string level { get { return _level; } set { SetProperty(ref _level, value, () => this.level); } }
        public UsrFleetPos usrFleetPos { get { return _usrFleetPos; } set { SetProperty(ref _usrFleetPos, value, () => this.usrFleetPos); } }
        public string cfgStageId { get { return _cfgStageId; } set { SetProperty(ref _cfgStageId, value, () => this.cfgStageId); } }
        public bool isMine { get { return _isMine; } set { SetProperty(ref _isMine, value, () => this.isMine); } }
        public bool isRealOpponent { get { return _isRealOpponent; } set { SetProperty(ref _isRealOpponent, value, () => this.isRealOpponent); } }
        public bool isNpc { get { return _isNpc; } set { SetProperty(ref _isNpc, value, () => this.isNpc); } }

        #endregion

        public static StationedTroopEntryVM Create(UsrFleetPos kUsrFleetPos)
        {
            var bundle = new VMBundle();
            Parameters parameters = new Parameters() { usrFleetPos = kUsrFleetPos };
            bundle.Write(parameters);
            return CreateViewModel<StationedTroopEntryVM>(bundle);
        }

        public StationedTroopEntryVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            usrFleetPos = parameters.usrFleetPos;
            cfgStageId = parameters.cfgStageId;
            
            if (usrFleetPos != null)
            {
                // The name is shown on two lines: the fleet name, then the localized fleet type
                // name.
                name = string.Format("{0}\n{1}", usrFleetPos.Name(), Language.Get(FleetService.GetFleetName(usrFleetPos.fleetType)));
                level = usrFleetPos.level.ToString();
                power = string.Format("{0:N0}", usrFleetPos.power);
                icon = usrFleetPos.icon;
                isMine = usrFleetPos.usrGameAccountId == GameAccountService.GetUsrGameAccountId();
                var acc = GameAccountService.GetUsrGameAccount();
                // Both in the same alliance gives false. A player with no alliance sees every
                // other account's fleet as a real opponent.
                isRealOpponent = !isMine && (acc.allianceId == string.Empty || usrFleetPos.allianceId != acc.allianceId);
                isNpc = false;
            }
            else if (cfgStageId != null && cfgStageId != string.Empty)
            {
                var cfgStage = RepositoryDao<CfgStage>.Get(cfgStageId);

                name = string.Format("{0}\n{1}", Language.Get(cfgStage.name), Language.Get(FleetService.GetFleetName(FleetType.Npc)));
                // For NPCs, the level field shows the stage difficulty.
                level = cfgStage.difficulty.ToString();
                power = string.Format("{0:N0}", cfgStage.power);
                icon = cfgStage.icon;
                isMine = false;
                isRealOpponent = false;
                isNpc = true;
            }
        }

        public void Recall()
        {
            // Needs a fleet entry. The fleet is identified by its fleetType name.
            SubMapService.Recall(usrFleetPos.fleetType.ToString(), RecallCallback);
        }

        void RecallCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", SubMapService.status, "OK", null);
                return;
            }

            // After a successful recall, the open capital detail panel, if there is one, is closed
            // so that it is not left showing the old troop.
            PanelCapitalDetailVM capitalDetailVm = VMManager.ResolveSingle<PanelCapitalDetailVM>((e) =>
            {
                return !e.closed;
            });
            
            if (capitalDetailVm != null)
            {               
                capitalDetailVm.Close();
            }
        }
        
        public void Spy()
        {
            SubmapVM submapVm = VMManager.ResolveSingle<SubmapVM>((e) =>
            {
                return !e.closed;
            });
            if (submapVm != null)
            {
                // The fleet's origin map point is converted to a grid point before spying.
                submapVm.Spy(Service.SubMapService.MapPointToGridPoint2(usrFleetPos.from), usrFleetPos.repoId);
            }
        }
        
        /// <summary>
        /// Holds the NPC encounter panel so that Close can shut it.
        /// </summary>
        BaseVM popupVm;
        
        public void NpcDetail()
        {
            if (isNpc)
            {
                // Only the stage id is passed. The other three arguments are empty strings.
                popupVm = PanelEnemyEncounteredSubmapVM.Create(cfgStageId, string.Empty, string.Empty, string.Empty);
            }
        }
        
        public override void Close()
        {
            if (popupVm != null)
            {    
                // The child is closed and cleared before this entry closes.
                popupVm.Close();
                popupVm = null;
            }

            base.Close();
        }
    }
}

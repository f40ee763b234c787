/*
 * Fills the detail popup for a capital entity on a sub-map. The popup shows a seven-cell hex
 * cluster of the entity's center and its six neighbours, the selected cell's name, alliance and
 * defenders, a protection line and the entity's production rewards. UpdateContent stores the
 * entity and map data, fills one cell slot per direction, selects the cell at the passed point and
 * then builds the reward arrays. OnTap maps a tapped offset to the same slot index and selects the
 * matching open cell view model. OnSelectedCell rebinds to that cell's fleet list so the defender
 * entries rebuild when the list changes.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Model.SubMap;
using Model.Game;
using Gamelogic.Grids2;
using View;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(PanelCapitalDetailView))]
    public class PanelCapitalDetailVM : MainTopPopupVM
    {
        /// <summary>
        /// Without a bundle nothing is filled in and the title keeps its placeholder.
        /// </summary>
        public PanelCapitalDetailVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                PanelCapitalDetailVM.Parameters parameters = parameterBundle.Read<PanelCapitalDetailVM.Parameters>();
                // The title joins the localized name, a space, the localized "lv" word and then
                // the level with no space, e.g. level 5 ends in the "lv" word followed by 5.
                UpdateContent(parameters);
                // The title reads usrEntity, which only a bundle gives.
                this.title = string.Format("{0} {1}{2}", Language.Get(usrEntity.name), Language.Get("lv"), usrEntity.level);
            }
        }

        #region observable
        /// <summary>
        /// Rebuilt in place by UsrFleetPosUpdated, with the built-in stage defenders first and the
        /// stationed fleet positions after them.
        /// </summary>
        private List<StationedTroopEntryVM.Parameters> _stationedTroopEntrys = new List<StationedTroopEntryVM.Parameters>();
        public List<StationedTroopEntryVM.Parameters> stationedTroopEntrys
        {
            get { return _stationedTroopEntrys; }
            set
            {
                SetProperty(ref _stationedTroopEntrys, value, () => stationedTroopEntrys);
            }
        }

        /// <summary>
        /// UpdateContent fills seven slots in the order center, NorthEast, NorthWest, West,
        /// SouthWest, SouthEast, East, which matches the selectedIndex values OnTap sets. A slot
        /// stays null when the entity has no cell at that point.
        /// </summary>
        private CityCellUIVM.Parameters[] _cityCellParams = new CityCellUIVM.Parameters[0];
        public CityCellUIVM.Parameters[] cityCellParams
        {
            get
            {
                return _cityCellParams;
            }
            set
            {
                SetProperty(ref _cityCellParams, value, () => cityCellParams);
            }
        }


        private string _title = "title";
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value, () => title);
            }
        }

        private string _coordinate = "coordinate";
        public string coordinate
        {
            get
            {
                return _coordinate;
            }
            set
            {
                SetProperty(ref _coordinate, value, () => coordinate);
            }
        }

        private string _cellName = "cellName";
        public string cellName
        {
            get { return _cellName; }
            set
            {
                SetProperty(ref _cellName, value, () => cellName);
            }
        }

        private string _cellAlliance = "cellAlliance";
        public string cellAlliance
        {
            get { return _cellAlliance; }
            set
            {
                SetProperty(ref _cellAlliance, value, () => cellAlliance);
            }
        }
        
        private string _underProtection = string.Empty ;
        public string underProtection
        {
            get { return _underProtection; }
            set
            {
                SetProperty(ref _underProtection, value, () => underProtection);
            }
        }

        /// <summary>
        /// titleResult, result and iconResult are parallel: the same index holds the name, coloured
        /// value and icon of one reward. AssignResultHelper replaces these six-slot arrays with
        /// arrays sized to the rewards it finds.
        /// </summary>
        private string[] _titleResult = new string[6];
        public string[] titleResult
        {
            get
            {
                return _titleResult;
            }
            set
            {
                SetProperty(ref _titleResult, value, () => titleResult);
            }
        }

        private string[] _result = new string[6];
        public string[] result
        {
            get
            {
                return _result;
            }
            set
            {
                SetProperty(ref _result, value, () => result);
            }
        }

        private string[] _iconResult = new string[6];
        public string[] iconResult
        {
            get
            {
                return _iconResult;
            }
            set
            {
                SetProperty(ref _iconResult, value, () => iconResult);
            }
        }

        private UsrEntity _usrEntity;
        public UsrEntity usrEntity
        {
            get { return _usrEntity; }
            set
            {
                SetProperty(ref _usrEntity, value, () => usrEntity);
            }
        }

        private CfgEntity _cfgEntity;
        public CfgEntity cfgEntity
        {
            get
            {
                return _cfgEntity;
            }
            set
            {
                SetProperty(ref _cfgEntity, value, () => cfgEntity);
            }
        }

        private CfgSubMap _cfgSubMap;
        public CfgSubMap cfgSubMap
        {
            get
            {
                return _cfgSubMap;
            }
            set
            {
                SetProperty(ref _cfgSubMap, value, () => cfgSubMap);
            }
        }

        private UsrSubMap _usrSubMap;
        public UsrSubMap usrSubMap
        {
            get
            {
                return _usrSubMap;
            }
            set
            {
                SetProperty(ref _usrSubMap, value, () => usrSubMap);
            }
        }

        /// <summary>
        /// The absolute grid point of the selected cell, not an offset from the entity.
        /// </summary>
        private GridPoint2 _selectedPoint;
        public GridPoint2 selectedPoint
        {
            get { return _selectedPoint; }
            set
            {
                SetProperty(ref _selectedPoint, value, () => selectedPoint);
            }
        }

        private UsrCell _selectedCell;
        public UsrCell selectedCell
        {
            get { return _selectedCell; }
            set
            {
                SetProperty(ref _selectedCell, value, () => selectedCell);
            }
        }

        private string _defenderTitle = string.Empty;
        public string defenderTitle
        {
            get { return _defenderTitle; }
            set
            {
                SetProperty(ref _defenderTitle, value, () => defenderTitle);
            }
        }

        UsrGameAccount acc;

        /// <summary>
        /// Index 0 to 6 of the selected slot in cityCellParams.
        /// </summary>
        private int _selectedIndex = 0;
        public int selectedIndex 
        {
            get { return _selectedIndex; }
            set
            {
                SetProperty(ref _selectedIndex, value, () => selectedIndex);
            }
        }
        #endregion

        #region action

        /// <summary>
        /// Packs the inputs into a bundle that the constructor reads back. kSelectedPoint is an
        /// absolute point, compared with the entity position plus each offset.
        /// </summary>
        public static PanelCapitalDetailVM Create( UsrEntity kUsrEntity,   CfgSubMap kCfgSubMap,
                                UsrSubMap kUsrSubMap, GridPoint2 kSelectedPoint)
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters()
            {
                usrEntity = kUsrEntity,
                cfgSubMap = kCfgSubMap,
                usrSubMap = kUsrSubMap,
                selectedPoint = kSelectedPoint
            };
            parameterBundle.Write<Parameters>(parameters);
            return CreateViewModel<PanelCapitalDetailVM>(parameterBundle);
        }

        public void UpdateContent(PanelCapitalDetailVM.Parameters parameters)
        {
            acc = Service.GameAccountService.GetUsrGameAccount();

            this.usrEntity = parameters.usrEntity;
            this.cfgEntity = RepositoryDao<CfgEntity>.Get(usrEntity.cfgEntityId);
            this.cfgSubMap = parameters.cfgSubMap;
            this.usrSubMap = parameters.usrSubMap;
            // selectedPoint is set before the cells are added because AddCellHelper compares each
            // cell's point against it to make the first selection.
            this.selectedPoint = parameters.selectedPoint;

            cityCellParams = new CityCellUIVM.Parameters[7];
            AddCellHelper(0, new GridPoint2(0, 0));
            AddCellHelper(1, PointyHexPoint.NorthEast);
            AddCellHelper(2, PointyHexPoint.NorthWest);
            AddCellHelper(3, PointyHexPoint.West);
            AddCellHelper(4, PointyHexPoint.SouthWest);
            AddCellHelper(5, PointyHexPoint.SouthEast);
            AddCellHelper(6, PointyHexPoint.East);

            // The rewards depend on cfgEntity, which was looked up above from the entity's config
            // id.
            AssignResultHelper();
        }

        /// <summary>
        /// Adds the offset to the entity position and looks the result up in usrEntity.cells under
        /// the string key from PointToStr. A point with no cell leaves slot i empty and cannot
        /// become the first selection.
        /// </summary>
        void AddCellHelper(int i, GridPoint2 offset)
        {
            var point = new GridPoint2(usrEntity.position.x, usrEntity.position.y) + offset;
            string pointStr = Service.SubMapService.PointToStr(point);
            if(usrEntity.cells.ContainsKey(pointStr))
            {
                UsrCell usrCell = usrEntity.cells[pointStr];
                CityCellUIVM.Parameters cellParam = new CityCellUIVM.Parameters()
                {
                    cfgSubMap = this.cfgSubMap,
                    usrEntity = this.usrEntity,
                    usrCell = usrCell,
                    usrSubMap = this.usrSubMap
                };

                cityCellParams[i] = cellParam;
                if (selectedPoint == point)
                {
                    OnSelectedCell(usrCell);
                }
            }
        }

        /// <summary>
        /// point is an offset from the entity's center, matched against the same seven offsets
        /// UpdateContent uses. Any other offset leaves selectedIndex unchanged. The offset plus the
        /// entity position gives the absolute point, and each open cell view model at that point is
        /// marked selected and shown.
        /// </summary>
        public void OnTap(GridPoint2 point, Vector3 pointPhy)
        {
            if (point == new GridPoint2(0, 0))
            {
                selectedIndex = 0;
            }
            else if (point == PointyHexPoint.NorthEast)
            {
                selectedIndex = 1;
            }
            else if (point == PointyHexPoint.NorthWest)
            {
                selectedIndex = 2;
            }
            else if (point == PointyHexPoint.West)
            {
                selectedIndex = 3;
            }
            else if (point == PointyHexPoint.SouthWest)
            {
                selectedIndex = 4;
            }
            else if (point == PointyHexPoint.SouthEast)
            {
                selectedIndex = 5;
            }
            else if (point == PointyHexPoint.East)
            {
                selectedIndex = 6;
            }

            this.selectedPoint = point.Add( Service.SubMapService.MapPointToGridPoint2(usrEntity.position));
            IEnumerable<CityCellUIVM> cityCellUIVMs = VMManager.ResolveMult<CityCellUIVM>(e => !e.closed);
            foreach (var cityCellUIVM in cityCellUIVMs)
            {
                if(cityCellUIVM.gridPoint == selectedPoint)
                {
                    cityCellUIVM.Select(true);
                    OnSelectedCell(cityCellUIVM.usrCell);
                }
            }
        }

        /// <summary>
        /// ClearBindings drops the previous cell's binding, so only the newly selected cell's fleet
        /// list triggers updates. cellName is set before defenderTitle, which embeds it, and the
        /// defender list is built right away rather than waiting for a change.
        /// </summary>
        private void OnSelectedCell(UsrCell kSelectedCell)
        {
            ClearBindings();
            this.selectedCell = kSelectedCell;

            // Example: a planet named "Name" and point (10,4) give "Name\t X:10\tY:4".
            this.coordinate = string.Format("{0}\t X:{1}\tY:{2}", Service.MapService.GetPlanetName(usrEntity.planetId), selectedPoint.X, selectedPoint.Y);
            this.cellName = Service.SubMapService.CellName(selectedPoint, usrEntity);
            this.cellAlliance = string.Format("{0}: {1}", Language.Get("Alliance"), Service.GameAccountService.PlayerName(selectedCell.alliance, selectedCell.allianceTag));
            this.defenderTitle = string.Format("{0} ({1})", Language.Get("Defenders"), this.cellName);

            this.Bind< UsrCell, List<string>>(selectedCell, c => c.usrFleetPosIds, UsrFleetPosUpdated);
            UsrFleetPosUpdated();
        }

        /// <summary>
        /// Checks in priority order: an active grace period, then a running battle, then control by
        /// an alliance, and last no controller. Only the first match is shown, so a protected
        /// capital does not report a battle or an owner. Remaining time is passed to
        /// Helpers.FormatTime in minutes.
        /// </summary>
        public void UpdateProtection()
        {

            if (usrEntity.gracefulUntil > Service.TimeService.EstimatedServerTime())
            {
                underProtection = string.Format(Language.Get("The capital is under protection, which will be ended in {0}."), 
                                                Helpers.FormatTime(Service.TimeService.TimeRemain(usrEntity.gracefulUntil).TotalMinutes));
            }
            else if(Service.TimeService.TimeRemain(usrEntity.battleEndedAt).TotalSeconds > 0)
            {
                underProtection = string.Format(Language.Get("The capital is under attack! The battle will be ended in {0}."), 
                                                Helpers.FormatTime(Service.TimeService.TimeRemain(usrEntity.battleEndedAt).TotalMinutes));
            }
            else if(usrEntity.alliance != string.Empty)
            {
                // The alliance is written as "[tag] name".
                underProtection = string.Format(Language.Get("The capital is under control of {0}."), string.Format("[{0}] {1}", usrEntity.allianceTag, usrEntity.alliance));
            }
            else
            {
                underProtection = Language.Get("No one is controlling this capital.");
            }
        }

        /// <summary>
        /// Example: a stageCount of 2 and three fleet ids, one of them absent from the repository,
        /// give four entries: two stage entries, then two fleet entries.
        /// </summary>
        void UsrFleetPosUpdated()
        {
            _stationedTroopEntrys.Clear();
            //add from stage count
            for (int i = 0; i < selectedCell.stageCount; i++)
            {
                _stationedTroopEntrys.Add(new StationedTroopEntryVM.Parameters() { cfgStageId = selectedCell.cfgStageId});
            }

            for (int i = 0; i < selectedCell.usrFleetPosIds.Count; i++)
            {
                UsrFleetPos usrFleetPos = RepositoryDao<UsrFleetPos>.Get(selectedCell.usrFleetPosIds[i]);
                if(usrFleetPos != null)
                {
                    _stationedTroopEntrys.Add(new StationedTroopEntryVM.Parameters() { usrFleetPos = usrFleetPos });
                }
            }

            // The same list object is changed rather than replaced, so the change is announced
            // directly with OnPropertyChanged instead of through the setter.
            OnPropertyChanged(() => stationedTroopEntrys);
        }

        /// <summary>
        /// Reads the reward set named by cfgEntity.plantValId. The three production-cap keys for
        /// resources, MoneyProdCap and ProductionCdr are skipped, and every other key adds one
        /// icon, name and coloured value. For example, vals holding MoneyProdCap and one other key
        /// give arrays of length 1. With no reward set found, all three arrays become empty.
        /// </summary>
        protected void AssignResultHelper()
        {
            CfgRewardVal cfgProdReward = RepositoryDao<CfgRewardVal>.Get(cfgEntity.plantValId);
            List<string> icons = new List<string>();
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            if (cfgProdReward != null)
            {
                foreach (var entry in cfgProdReward.vals)
                {
                    switch (entry.Key)
                    {
                        case VarType.MoneyProdCap:
                        case VarType.Res1ProdCap:
                        case VarType.Res2ProdCap:
                        case VarType.Res3ProdCap:
                        case VarType.ProductionCdr:
                            break;
                        default:
                            {
                                icons.Add(Service.FarmService.GetAttributeIcon(entry.Key));
                                names.Add(Service.FarmService.GetAttributeName(entry.Key));
                                values.Add(Service.FarmService.FormatAttributeColored(entry.Key, entry.Value));
                            }
                            break;
                    }
                }
            }

            this.iconResult = icons.ToArray();
            this.titleResult = names.ToArray();
            this.result = values.ToArray();
        }

        #endregion

        /// <summary>
        /// Holds what the caller supplies; cfgEntity is not passed in but looked up from usrEntity.
        /// </summary>
        public class Parameters
        {
            public UsrEntity usrEntity;
            public CfgSubMap cfgSubMap;
            public UsrSubMap usrSubMap;
            public GridPoint2 selectedPoint;
        }
    }
}

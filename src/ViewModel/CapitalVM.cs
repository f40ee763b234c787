/*
 * Presents one capital entity on the sub map: its icon, world position, battle flag, battle
 * progress and remaining time, plus parameters for up to seven cells. UpdateContent copies the
 * entity's config icon, converts its map position to a physical position and fills the cell array
 * with the centre and its six hex neighbours. It then binds UpdateTime to the entity's battle end
 * time and mirrors the entity's battleStarted into its own property. Create and the constructor
 * route the parameters through a VMBundle into UpdateContent.
 */
using System.Linq.Expressions;
using UnityEngine;
// ReSharper disable UseStringInterpolation
// ReSharper disable LocalVariableHidesMember

namespace ViewModel
{
    [ViewModel(typeof(View.CapitalView))]
    public class CapitalVM : BaseVM
    {
        private bool _battleStarted;
        public bool battleStarted
        {
            get { return _battleStarted; }
            set { SetProperty(ref _battleStarted, value, () => battleStarted); }
        }

        private float _progress;
        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        private string _timeRemain;
        public string timeRemain
        {
            get { return _timeRemain; }
            set { SetProperty(ref _timeRemain, value, () => timeRemain); }
        }

        private string _icon;
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private Model.SubMap.UsrEntity _usrEntity;
        public Model.SubMap.UsrEntity usrEntity
        {
            get { return _usrEntity; }
            set { SetProperty(ref _usrEntity, value, () => usrEntity); }
        }

        private Vector3 _currentPos;
        public Vector3 currentPos
        {
            get { return _currentPos; }
            set { SetProperty(ref _currentPos, value, () => currentPos); }
        }
        
        /// <summary>
        /// Holds seven slots: index 0 is the centre and 1 to 6 are the neighbours in the order NE,
        /// NW, W, SW, SE, E. A slot stays null when the entity has no cell at that point.
        /// </summary>
        private CapitalCellVM.Parameters[] _capitalCells;
        public CapitalCellVM.Parameters[] capitalCells
        {
            get { return _capitalCells; }
            set { SetProperty(ref _capitalCells, value, () => capitalCells); }
        }
        public class Parameters
        {
            public Model.SubMap.UsrEntity usrEntity;
        }

        public CapitalVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static CapitalVM Create(Model.SubMap.UsrEntity kUsrEntity)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters ps = new Parameters()
            {
                usrEntity = kUsrEntity
            };
            vmBundle.Write(ps);
            return CreateViewModel<CapitalVM>(vmBundle);
         }

        public void UpdateContent(Parameters parameters)
        {
            // Bindings from a previous call are dropped first, so a reused view model does not
            // follow the old entity.
            ClearBindings();
            this.usrEntity = parameters.usrEntity;
            // The config entry is looked up by the entity's config id; its icon is copied once
            // here and is not rebound.
            Model.SubMap.CfgEntity kCfg = Model.RepositoryDao<Model.SubMap.CfgEntity>.Get(usrEntity.cfgEntityId);
            icon = kCfg.icon;
            // The position is converted in two steps: map point to grid point, then grid point to
            // physical position.
            currentPos = Service.SubMapService.GridPointToPhyPos(Service.SubMapService.MapPointToGridPoint2(usrEntity.position));
            // A fresh array is created on each call, so slots from a previous entity do not carry
            // over.
            capitalCells = new CapitalCellVM.Parameters[7];
            AddCellHelper(0, new Gamelogic.Grids2.GridPoint2(0, 0));
            AddCellHelper(1, Gamelogic.Grids2.PointyHexPoint.NorthEast);
            AddCellHelper(2, Gamelogic.Grids2.PointyHexPoint.NorthWest);
            AddCellHelper(3, Gamelogic.Grids2.PointyHexPoint.West);
            AddCellHelper(4, Gamelogic.Grids2.PointyHexPoint.SouthWest);
            AddCellHelper(5, Gamelogic.Grids2.PointyHexPoint.SouthEast);
            AddCellHelper(6, Gamelogic.Grids2.PointyHexPoint.East);

            this.Bind(usrEntity, (u) => u.battleEndedAt, UpdateTime);

            this.BindValue(usrEntity, u => u.battleStarted, () => battleStarted);
        }

        private void AddCellHelper(int i, Gamelogic.Grids2.GridPoint2 offset)
        {
            // The cell's point is the entity's position plus the offset; with the entity at (10,5)
            // and offset (0,0), the key is built from (10,5) itself. The key string comes from
            // PointToStr and has to match the key form used in usrEntity.cells.
            Gamelogic.Grids2.GridPoint2 curPoint = new Gamelogic.Grids2.GridPoint2(usrEntity.position.x, usrEntity.position.y) + offset;
            string posStr = Service.SubMapService.PointToStr(curPoint);
            // Points with no cell are skipped, and their slot keeps the null it was created with.
            if (usrEntity.cells.ContainsKey(posStr))
            {
                Model.SubMap.UsrCell usrCell = usrEntity.cells[posStr];
                capitalCells[i] = new CapitalCellVM.Parameters()
                {
                    usrCell = usrCell,
                    usrEntity = usrEntity
                };

            }

        }

        public void UpdateTime()
        {
            if (usrEntity == null)
            {
                return;
            }
            // Positive minutes mean the battle is still running; zero or less sets a full progress
            // value of 1 and an empty time text.
            double minutes = Service.TimeService.TimeRemain(usrEntity.battleEndedAt).TotalMinutes;
            if (minutes > 0)
            {

                // Progress comes from the entity's own UpdateProgress rather than being derived
                // from the minutes here.
                progress = usrEntity.UpdateProgress();

                timeRemain = Helpers.FormatTime((Service.TimeService.TimeRemain(usrEntity.battleEndedAt).TotalMinutes));
            }
            else
            {
                progress = 1;
                timeRemain = string.Empty;
            }
        }
    }
}

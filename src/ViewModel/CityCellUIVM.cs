/*
 * Backs a UI tile for one sub map cell: its terrain background, icon, grid point, selection state
 * and the name of a capital area. UpdateContent stores the config, entity, cell and sub map,
 * derives the grid point and area type, and picks a background sprite name from the terrain. It
 * then restores selection from an open capital detail panel, fills in the capital name and finally
 * raises a change notification for updated. When Select selects this tile, it clears the flag on
 * every other open instance. The icon and capital name come from usrSubMap and keep their earlier
 * values when it is null.
 */
using System.Linq.Expressions;
using System.Collections.Generic;
using Model.SubMap;
using UnityEngine;
using System.Collections;
using Gamelogic.Grids2;
using Service;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(View.CityCellUIView))]
    public class CityCellUIVM : BaseVM
    {
        public class Parameters
        {
            public CfgSubMap cfgSubMap;
            public UsrSubMap usrSubMap;
            public UsrEntity usrEntity;
            public UsrCell usrCell;
        }
        private UsrEntity _usrEntity;
        public UsrEntity usrEntity
        {
            get { return _usrEntity; }
            set { SetProperty(ref _usrEntity, value, () => usrEntity); }
        }

        private UsrCell _usrCell;
        public UsrCell usrCell
        {
            get { return _usrCell; }
            set { SetProperty(ref _usrCell, value, () => usrCell); }
        }

        private CfgSubMap _cfgSubMap;
        public CfgSubMap cfgSubMap
        {
            get { return _cfgSubMap; }
            set { SetProperty(ref _cfgSubMap, value, () => cfgSubMap); }
        }

        private UsrSubMap _usrSubMap;
        public UsrSubMap usrSubMap
        {
            get { return _usrSubMap; }
            set { SetProperty(ref _usrSubMap, value, () => usrSubMap); }
        }

        private int _areaType;
        public int areaType
        {
            get { return _areaType; }
            set { SetProperty(ref _areaType, value, () => areaType); }
        }

        private string _bg;
        public string bg
        {
            get { return _bg; }
            set { SetProperty(ref _bg, value, () => bg); }
        }

        private string _icon;
        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private GridPoint2 _gridPoint;
        public GridPoint2 gridPoint
        {
            get { return _gridPoint; }
            set { SetProperty(ref _gridPoint, value, () => gridPoint); }
        }

        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value, () => selected); }
        }

        /// <summary>
        /// Starts empty, so a tile that never finds a capital area shows no name.
        /// </summary>
        private string _capitalName = string.Empty;
        public string capitalName
        {
            get { return _capitalName; }
            set { SetProperty(ref _capitalName, value, () => capitalName); }
        }

        /// <summary>
        /// Its value is never changed in this class; only its property-changed event, raised at the
        /// end of UpdateContent, is used.
        /// </summary>
        private bool _updated;
        public bool updated
        {
            get { return _updated; }
            set { SetProperty(ref _updated, value, () => updated); }
        }

        public CityCellUIVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        private void AssignCapitalName()
        {
            if (usrSubMap == null)
            {
                return;
            }
            // Takes the first area, in the dictionary's enumeration order, whose a value counts as
            // a capital and whose i text is non-empty. With no match, the previous name stays.
            foreach (var i in usrSubMap.areas)
            {
                if (Service.SubMapService.IsCapital(i.Value.a) && i.Value.i != string.Empty)
                {
                    capitalName = i.Value.i;
                    break;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public static CityCellUIVM Create(CfgSubMap cfgSubMap, UsrEntity usrEntity, UsrCell usrCell)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters ps = new Parameters()
            {
                cfgSubMap = cfgSubMap,
                usrEntity = usrEntity,
                usrCell = usrCell
            };
            vmBundle.Write(ps);
            return CreateViewModel<CityCellUIVM>(vmBundle);
        }

        /// <summary>
        /// Deselecting changes only this tile. Selecting also resolves every open CityCellUIVM and
        /// clears its flag, so selecting tile A and then tile B leaves only B selected.
        /// </summary>
        public void Select(bool status)
        {
            selected = status;
            if (selected)
            {
                IEnumerable<CityCellUIVM> iEnumerableH = VMManager.ResolveMult<CityCellUIVM>(e => !e.closed);
                foreach (CityCellUIVM i in iEnumerableH)
                {
                    if (i != this)
                    {
                        i.selected = false;
                    }
                }
            }
        }

        public void UpdateContent(Parameters parameters)
        {
            this.cfgSubMap = parameters.cfgSubMap;
            this.usrEntity = parameters.usrEntity;
            this.usrCell = parameters.usrCell;
            // usrSubMap is read from the parameters, but Create never fills it. When it is null,
            // the icon and capital name keep their previous values.
            this.usrSubMap = parameters.usrSubMap;
            gridPoint = new GridPoint2(this.usrCell.position.x, this.usrCell.position.y);
            areaType = cfgSubMap.GetAreaType(gridPoint);
            // Area keys take the form "x.y", so grid point (3,7) gives "3.7"; the icon is that
            // area's i value with "_ui" appended.
            string keyS = string.Format("{0}.{1}", gridPoint.X, gridPoint.Y);
            if (usrSubMap != null && usrSubMap.areas.ContainsKey(keyS))
            {
                icon = usrSubMap.areas[keyS].i + "_ui";

            }

            bg = string.Empty;
            int bgIndex = 0;

            // The checks run in this order and the first match wins; public ports, cities and any
            // other area type all end up with index 0.
            if (SubMapService.IsSea(areaType))
            {
                bgIndex = 1;
            }
            else if (SubMapService.IsMountain(areaType))
            {
                bgIndex = 2;
            }
            else if (SubMapService.IsForrest(areaType))
            {
                bgIndex = 3;
            }
            else if (SubMapService.IsGround2(areaType))
            {
                bgIndex = 4;
            }
            else if (SubMapService.IsPublicPort(areaType))
            {
                bgIndex = 0;
            }
            else if (SubMapService.IsCity(areaType))
            {
                bgIndex = 0;
            }
            // The index is repeated six times, so a mountain gives "land222222" and the sea gives
            // "land111111".
            bg = string.Format("land{0}{1}{2}{3}{4}{5}", bgIndex, bgIndex, bgIndex, bgIndex, bgIndex, bgIndex);

            // The tile is selected only when an open capital detail panel's selected point equals
            // this grid point. Otherwise it is cleared, including when no panel is open. Setting
            // the flag here does not touch other tiles.
            PanelCapitalDetailVM panelCapitalDetailVM = VMManager.ResolveSingle<PanelCapitalDetailVM>(e => !e.closed);
            if (panelCapitalDetailVM != null && panelCapitalDetailVM.selectedPoint == gridPoint)
            {
                selected = true;
            }
            else
            {
                selected = false;
            }
            AssignCapitalName();//注意顺序

            // Raised last, after every other property has been set, so a listener on updated sees
            // the fully refreshed state.
            this.OnPropertyChanged(() => updated);
        }
    }
}

/*
 * View model for the popup that describes a building type which can be placed at a position. The
 * constructor takes type, position and highlight from the bundle's Parameters, then fills title,
 * description and icon from that type's config. Action opens the create-building popup for the
 * same position, and Dispose closes that popup if it is still open.
 */
using System;
using UnityEngine;
using Model;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelBuildingDescView))]
    public class PanelBuildingDescVM : PopupVM
    {
        /// <summary>
        /// Values handed in through the VMBundle and copied into the properties by UpdateContent.
        /// </summary>
        public class Parameters
        {
            public ThingType buildingType;
            public Vector3 position;
            public string positionId;
            public bool highlight;
        }
        private ThingType _buildingType;
        private Vector3 _position;
        private string _positionId;
        private bool _highlight;
        /// <summary>
        /// Placeholder texts, replaced in the constructor by the config's values.
        /// </summary>
        private string _title = "title";
        private string _desc = "desc";
        private string _icon = "icon";
        private PanelCreateBldgVM popup;
        public PanelBuildingDescVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                Parameters param = parameterBundle.Read<Parameters>();
                this.UpdateContent(param);
            }
            // Runs after the bundle is read, so it uses the type from the parameters. With no
            // bundle, buildingType keeps its default enum value and that is what gets looked up.
            var cfg = Service.FarmService.GetCfgThing(buildingType);
            title = cfg.name;
            desc = cfg.desc;
            icon = cfg.icon;
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        public ThingType buildingType
        {
            get { return _buildingType; }
            set { SetProperty(ref _buildingType, value, () => buildingType); }
        }

        public Vector3 position
        {
            get { return _position; }
            set { SetProperty(ref _position, value, () => position); }
        }

        public string positionId
        {
            get { return _positionId; }
            set { SetProperty(ref _positionId, value, () => positionId); }
        }

        public bool highlight
        {
            get { return _highlight; }
            // Only UpdateContent and Action change it.
            private set { SetProperty(ref _highlight, value, () => highlight); }
        }

        public void Action()
        {
            VMBundle bundle = new VMBundle();
            PanelCreateBldgVM.Parameters param = new PanelCreateBldgVM.Parameters
            {
                thingType = buildingType,
                usrThing = null,
                positionId = _positionId,
                highlight = _highlight
            };
            bundle.Write(param);
            this.popup = BaseVM.CreateViewModel<PanelCreateBldgVM>(bundle);
            // Cleared after the popup is opened, so the highlight is handed on only once.
            this.highlight = false;
        }

        public void UpdateContent(Parameters parameters)
        {
            this.buildingType = parameters.buildingType;
            this.position = parameters.position;
            this.positionId = parameters.positionId;
            this.highlight = parameters.highlight;
        }

        public override void Dispose()
        {
            // The popup may already have closed itself, so Close is called only while it is still
            // open, and before the base class is disposed.
            if (this.popup != null && !this.popup.closed)
            {
                this.popup.Close();
            }
            base.Dispose();
        }

    }
}

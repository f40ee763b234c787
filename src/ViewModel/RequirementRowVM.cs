/*
 * Shows one requirement row: an icon, a title, content text and a tick that says whether the
 * requirement is met. For money and three resource types, the constructor binds the tick to the
 * matching account value so it refreshes when that value changes; other types keep the tick passed
 * in. Go either runs a supplied command or moves the view to where the requirement can be met. For
 * buildings that is a map area that holds or can hold the building, and for techs it is the node
 * in the open tech tree; panels that would cover the target are closed.
 */
using System;
using UnityEngine;
using View;
using Service;
using Model;
using Model.Item;
using Model.Game;
using System.Linq;

namespace ViewModel
{
    [ViewModel(typeof(RequirementRowView))]
    public class RequirementRowVM : BaseVM
    {
        public class Parameters
        {
            public ThingType thingType;
            public long requiredValue;
            public string icon;
            public string title;
            public string content;
            public bool tick;
            /// <summary>
            /// When set, Go runs only this and skips the built-in navigation.
            /// </summary>
            public EventDelegate.Callback command;
        }

        private ThingType _thingType;

        public ThingType thingType
        {
            get { return _thingType; }
            set { SetProperty(ref _thingType, value, () => thingType); }
        }

        private long _requiredValue;

        public long requiredValue
        {
            get { return _requiredValue; }
            set { SetProperty(ref _requiredValue, value, () => requiredValue); }
        }

        private string _title;

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        private string _content;

        public string content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, () => content); }
        }

        private string _icon;

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        private bool _tick;

        public bool tick
        {
            get { return _tick; }
            set { SetProperty(ref _tick, value, () => tick); }
        }

        private EventDelegate.Callback _command;

        public EventDelegate.Callback command
        {
            get { return _command; }
            set { SetProperty(ref _command, value, () => command); }
        }

        /// <summary>
        /// Assigned only when the constructor receives a bundle.
        /// </summary>
        private UsrGameAccount acc;

        /// <summary>
        /// The money texts are set first and then overwritten by UpdateContent, so they remain only
        /// when no bundle is given.
        /// </summary>
        public RequirementRowVM(VMBundle parameterBundle = null) : base()
        {
            title = Language.Get("titleMoney");
            content = Language.Get("money");
            icon = Language.Get("iconMoney");
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
                acc = GameAccountService.GetUsrGameAccount();
                // Binding runs after UpdateContent so thingType and requiredValue are already set;
                // types other than the four listed get no binding and keep the tick from the
                // parameters.
                switch (thingType)
                {
                    case ThingType.Money:
                        this.Bind(acc, g => g.money, UpdateMoney);
                        break;
                    case ThingType.Resource1:
                        this.Bind(acc, g => g.resource1, UpdateResource1);
                        break;
                    case ThingType.Resource2:
                        this.Bind(acc, g => g.resource2, UpdateResource2);
                        break;
                    case ThingType.Resource3:
                        this.Bind(acc, g => g.resource3, UpdateResource3);
                        break;
                }
            }
        }

        /// <summary>
        /// Each of the four update methods compares one account value with requiredValue; e.g.
        /// money 500 against 300 sets tick true, and equal values also count as met.
        /// </summary>
        private void UpdateMoney()
        {
            tick = acc.money >= requiredValue;
        }

        private void UpdateResource1()
        {
            tick = acc.resource1 >= requiredValue;
        }

        private void UpdateResource2()
        {
            tick = acc.resource2 >= requiredValue;
        }

        private void UpdateResource3()
        {
            tick = acc.resource3 >= requiredValue;
        }

        #region methods

        public void Go()
        {
            if (command != null)
            {
                command();
                return;
            }
            if (CfgThing.IsBlding(thingType))
            {
                var farmVm = VMManager.ResolveSingle<FarmVM>(e => !e.closed);

                // Prefers a built area of the required type whose level is below requiredValue,
                // highest level first; only the first match is used.
                var areaList = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding != null && e.usrBuilding.thingType == thingType && e.usrBuilding.level < requiredValue).OrderByDescending(e => e.level);
                var found = false;
                foreach (var area in areaList)
                {
                    acc.selectedAdvQuest = null;
                    farmVm.SpringTo(area); area.Highlight(); found = true;
                    break;
                }
                if (!found)
                {
                    // If no such area exists, falls back to the first empty area whose initial
                    // building allows this type.
                    var areaListNotUsed = VMManager.ResolveMult<AreaVM>(e => e.usrBuilding == null && e.initialBuilding != null && e.initialBuilding.thingTypes.Contains(thingType));
                    foreach (var area in areaListNotUsed)
                    {
                        acc.selectedAdvQuest = null;
                        farmVm.SpringTo(area); area.Highlight(); found = true;
                        break;
                    }
                }

                // These panels are closed whether or not an area was found.
                var panelUpgradeBldgVm = VMManager.ResolveSingle<PanelSelectBldgVM>(e => !e.closed);
                if (panelUpgradeBldgVm != null) panelUpgradeBldgVm.Close();

                var panelTechTreeVm = VMManager.ResolveSingle<PanelTechTreeVM>(e => !e.closed);
                if (panelTechTreeVm != null) panelTechTreeVm.Close();

                var panadCreateBldgVm = VMManager.ResolveSingle<PanelCreateBldgVM>(e => !e.closed);
                if (panadCreateBldgVm != null) panadCreateBldgVm.Close();

                var panelCreateTechVm = VMManager.ResolveSingle<PanelTechVM>(e => !e.closed);
                if (panelCreateTechVm != null) panelCreateTechVm.Close();
            }
            else if (CfgThing.IsTech(thingType))
            {
                var panelTechVm = VMManager.ResolveSingle<PanelTechTreeVM>(e => !e.closed);
                // Tech navigation needs an open tech tree; without one Go does nothing.
                if (panelTechVm == null) return;
                // Only the first node found for this type is scrolled to and highlighted.
                var techNodeList = VMManager.ResolveMult<TechNodeVM>(e => e.cfgThing != null && e.cfgThing.thingType == thingType);
                foreach (var techNode in techNodeList)
                {
                    acc.selectedAdvQuest = null;
                    panelTechVm.SpringTo(techNode); techNode.highlight = true; break;
                }

                var panelNodeDetailVm = VMManager.ResolveSingle<TechNodeDetailVM>(e => !e.closed);
                if (panelNodeDetailVm != null) panelNodeDetailVm.Close();

                var panelCreateTechVm = VMManager.ResolveSingle<PanelCreateTechVM>(e => !e.closed);
                if (panelCreateTechVm != null) panelCreateTechVm.Close();
            }
        }
        #endregion

        #region static
        /// <summary>
        /// An empty Parameters gives null title, content and icon, so a created row drops the money
        /// texts until UpdateContent supplies values.
        /// </summary>
        public static RequirementRowVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new Parameters();
            bundle.Write(parameters);
            return CreateViewModel<RequirementRowVM>(bundle);
        }

        /// <summary>
        /// A later call does not change the account binding chosen in the constructor, even if
        /// thingType changes.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            thingType = parameters.thingType;
            requiredValue = parameters.requiredValue;
            title = parameters.title;
            content = parameters.content;
            icon = parameters.icon;
            tick = parameters.tick;
            command = parameters.command;
        }
        #endregion
    }
}

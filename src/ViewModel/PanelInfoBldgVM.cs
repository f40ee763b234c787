/*
 * Backs the building summary popup: title, level progress, description, icon and the current
 * level's attributes, plus actions to open the detail tables or the demolish dialog. UpdateContent
 * fills everything from the UsrBuilding passed in and binds the building's status so that
 * canDemolish follows it. Demolish and More each create a child popup view model, which Dispose
 * closes along with this one.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Model.Farm;
using Model.Item;
using Stores;

namespace ViewModel
{
    /// <summary>
    /// 建筑概要相关VM
    /// </summary>
    [ViewModelAttribute(typeof(View.PanelInfoBldgView))]
    public class PanelInfoBldgVM : MainTopPopupVM
    {
        /// <summary>
        /// These placeholder texts stay in place until UpdateContent runs.
        /// </summary>
        private string _title = "title";

        private string _desc = "desc";

        private string _level = "level";

        private string _result = "result";

        private string _icon = "icon";

        private string[] _iconAttributes;

        private string[] _nameAttributes;

        private string[] _valueAttributes;

        private bool _canDemolish;

        private UsrBuilding _usrBuilding;

        /// <summary>
        /// The child popups are held so that Dispose can close them.
        /// </summary>
        private PanelInfoBldgDetailVM detailDlgVm;

        private PanelDemolishBldgVM demolishDlgVm;

        public PanelInfoBldgVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title
        {
            set { SetProperty(ref _title, value, () => title); }
            get { return _title; }
        }

        public string desc
        {
            set { SetProperty(ref _desc, value, () => desc); }
            get { return _desc; }
        }

        public string level
        {
            set { SetProperty(ref _level, value, () => level); }
            get { return _level; }
        }

        public string result
        {
            set { SetProperty(ref _result, value, () => result); }
            get { return _result; }
        }

        public string icon
        {
            set { SetProperty(ref _icon, value, () => icon); }
            get { return _icon; }
        }

        public string[] iconAttributes
        {
            set { SetProperty(ref _iconAttributes, value, () => iconAttributes); }
            get { return _iconAttributes; }
        }

        public string[] nameAttributes
        {
            set { SetProperty(ref _nameAttributes, value, () => nameAttributes); }
            get { return _nameAttributes; }
        }

        public string[] valueAttributes
        {
            set { SetProperty(ref _valueAttributes, value, () => valueAttributes); }
            get { return _valueAttributes; }
        }

        public bool canDemolish
        {
            set { SetProperty(ref _canDemolish, value, () => canDemolish); }
            get { return _canDemolish; }
        }

        public UsrBuilding usrBuilding
        {
            set { SetProperty(ref _usrBuilding, value, () => usrBuilding); }
            get { return _usrBuilding; }
        }

        private void DefaultCallback(bool pStatus)
        {
        }

        /// <summary>
        /// Only an idle building opens the demolish dialog. Demolishing, demolished and upgrading
        /// buildings get a notice instead, and any other status does nothing.
        /// </summary>
        public void Demolish()
        {
            switch (usrBuilding.status)
            {
                case BuildingStatus.Idle:
                    // 弹出拆除对话框
                    var vmBundle = new VMBundle();
                    var parameters = new PanelDemolishBldgVM.Parameters();

                    parameters.usrBuilding = usrBuilding;
                    vmBundle.Write(parameters);

                    demolishDlgVm = CreateViewModel<PanelDemolishBldgVM>(vmBundle);
                    break;
                case BuildingStatus.Demolishing:
                    MessageVM.CreateMessage("Notice", "The facility is demolishing now.", "OK", null, false, string.Empty);
                    break;
                case BuildingStatus.Demolished:
                    MessageVM.CreateMessage("Notice", "The facility has been demolished.", "OK", null, false, string.Empty);
                    break;
                case BuildingStatus.Upgrading:
                    MessageVM.CreateMessage("Notice", "The facility is upgrading in progress.", "OK", null, false, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Opens the detail tables for this building's type.
        /// </summary>
        public void More()
        {
            var vmBundle = new VMBundle();
            var parameters = new PanelInfoBldgDetailVM.Parameters();

            parameters.buildingType = usrBuilding.thingType;
            vmBundle.Write(parameters);

            detailDlgVm = CreateViewModel<PanelInfoBldgDetailVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            usrBuilding = parameters.usrBuilding;
            var cfgThing = usrBuilding.cfgThing;
            var cfgThingLevel = usrBuilding.currentLevel;

            title = Language.Get(cfgThing.name);
            var cfgThingLevels = from e in RepositoryDao<CfgThingLevel>.GetAll() where (e.Value.thingType == usrBuilding.thingType) select e;
            // Shows the current level over the number of level configs for the type, e.g. "3/10"
            // for level 3 of ten.
            level = string.Format("{0}/{1}", usrBuilding.level, cfgThingLevels.Count());
            // The description is wrapped in a colour markup tag for the label.
            desc = string.Format("[00eeff]{0}[-]", Language.Get(cfgThing.desc));
            icon = cfgThingLevel.icon;
            // The first pass counts the attributes that will be shown, so the three arrays can be
            // sized exactly; production caps and ProductionCdr are left out.
            var cnt = 0;
            foreach (var kvp in cfgThingLevel.vals)
            {
                switch (kvp.Key)
                {
                    case VarType.MoneyProdCap:
                    case VarType.Res1ProdCap:
                    case VarType.Res2ProdCap:
                    case VarType.Res3ProdCap:
                    case VarType.ProductionCdr:
                        continue;
                }
                cnt++;
            }
            iconAttributes = new string[cnt];
            nameAttributes = new string[cnt];
            valueAttributes = new string[cnt];

            var index = 0;
            // The second pass fills the arrays at matching indexes. Its exclusion list must stay
            // identical to the first pass, or the index runs past the arrays or leaves gaps.
            foreach (var kvp in cfgThingLevel.vals)
            {
                switch (kvp.Key)
                {
                    case VarType.MoneyProdCap:
                    case VarType.Res1ProdCap:
                    case VarType.Res2ProdCap:
                    case VarType.Res3ProdCap:
                    case VarType.ProductionCdr:
                        continue;
                }
                iconAttributes[index] = Service.FarmService.GetAttributeIcon(kvp.Key);
                nameAttributes[index] = Service.FarmService.GetAttributeName(kvp.Key);
                // Values are formatted without colour.
                valueAttributes[index] = Service.FarmService.FormatAttributeUnColored(kvp.Value);
                index++;
            }
            
            // Status changes keep canDemolish current; the immediate call sets it for the present
            // status.
            Bind<UsrBuilding, BuildingStatus>(usrBuilding, u => u.status, UpdateCanDemolish);
            UpdateCanDemolish();
        }

        private void UpdateCanDemolish()
        {
            canDemolish = usrBuilding.status == BuildingStatus.Idle;
        }

        /// <summary>
        /// Closes any child popup that was opened, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (detailDlgVm != null)
            {
                detailDlgVm.Close(); 
            }
            if (demolishDlgVm != null)
            {
                demolishDlgVm.Close();
            }
            base.Dispose();
        }

        public class Parameters
        {
            public UsrBuilding usrBuilding;
        }
    }
}

/*
 * Fills the building detail popup with one table per help table of the building type. Each table
 * has a Level column plus one column per listed attribute. It has rows only for levels where one
 * of those attributes changes from the level before. The table view models are created here and
 * closed in Dispose.
 */
using Model.Farm;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Model.Item;

namespace ViewModel
{
    /// <summary>
    /// 建筑详细VM
    /// </summary>
    [ViewModelAttribute(typeof(View.PanelInfoBldgDetailView))]
    public class PanelInfoBldgDetailVM : PopupVM
    {
        private string _title = "title";

        private ThingType _buildingType;
            
        private TableVM[] _tableVms;

        public PanelInfoBldgDetailVM(VMBundle parameterBundle = null)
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

        public ThingType buildingType
        {
            set { SetProperty(ref _buildingType, value, () => buildingType); }
            get { return _buildingType; }
        }

        public TableVM[] tableVms
        {
            set { SetProperty(ref _tableVms, value, () => tableVms); }
            get { return _tableVms; }
        }

        public void UpdateContent(Parameters parameters)
        {
            buildingType = parameters.buildingType;
            title = Service.FarmService.GetCfgThing(buildingType).name;

            var vmBundle = new VMBundle();
            var columns = 0;
            var titles = new string[1];
            var values = new string[1];

            // A deferred query of every level config of this type, ordered by level; it is
            // enumerated again for each table.
            var cfgThingLevels = (from e in RepositoryDao<CfgThingLevel>.GetAll() where e.Value.thingType == buildingType orderby e.Value.level select e);

            TableVM.Parameters bundle;
            var cfgThingHelp = Service.FarmService.GetBuildingHelp(buildingType);
            tableVms = new TableVM[cfgThingHelp.tables.Count];
            for (var j = 0; j < cfgThingHelp.tables.Count; j++)
            {
                var table = cfgThingHelp.tables[j];

                // One column per attribute, plus the leading Level column.
                columns = table.Count+1;
                titles = new string[columns];
                titles[0] = Language.Get("Level");
                for (var i = 1; i < columns; i++)
                {
                    // 名称
                    titles[i] = Service.FarmService.GetAttributeName(table[i - 1]);
                }
                
                // A level is kept when it is the first level, or when any table attribute differs
                // from the level just before it (not the last kept one); missing attributes read
                // as the default value. With values 10, 10, 20 on levels 1 to 3, rows appear for
                // levels 1 and 3.
                CfgThingLevel lastCfgThingLevel = null;
                CfgThingLevel cfgThingLevel = null;
                var filterLevels = new List<CfgThingLevel>();
                // 先计算要显示的关卡
                foreach (var kvp in cfgThingLevels)
                {
                    lastCfgThingLevel = cfgThingLevel;
                    cfgThingLevel = kvp.Value;

                    foreach (var varType in table)
                    {
                        if (lastCfgThingLevel == null ||
                            cfgThingLevel.vals.GetValueOrDefault(varType) !=
                            lastCfgThingLevel.vals.GetValueOrDefault(varType))
                        {
                            filterLevels.Add(cfgThingLevel);
                            break;
                        }
                    }
                }

                // 行数(如果不进行过滤，则应该等于关卡总个数)
                values = new string[columns * filterLevels.Count];
                // values is flattened row by row: row r starts at r * columns with the level
                // number, followed by the formatted attributes in table order.
                var index = 0;
                // 先生成数据
                foreach (var tmp in filterLevels)
                {
                    values[index] = string.Format("{0}", tmp.level);
                    for (var i = 0; i < table.Count; i++)
                    {
                        values[index + i+1] = Service.FarmService.FormatAttribute(false, false, table[i], tmp);
                    }
                    index += columns;
                }

                bundle = new TableVM.Parameters
                {
                    column = columns,
                    titles = titles,
                    values = values,
                };

                // The same bundle is reused across tables; each table's parameters are written
                // just before its view model is created.
                vmBundle.Write(bundle);
                tableVms[j] = CreateViewModel<TableVM>(vmBundle);
            }
        }

        /// <summary>
        /// Closes the child tables before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            foreach (var vm in tableVms)
            {
                vm.Close();
            }

            base.Dispose();
        }

        public class Parameters
        {
            public ThingType buildingType;
        }
    }
}

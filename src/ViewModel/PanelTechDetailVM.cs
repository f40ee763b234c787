/*
 * Shows a table of a tech node's attribute values at every level. UpdateContent takes the node's
 * thing and builds a header row from level 0's attributes, after a leading level column. It fills
 * one row per entry in thingLevelIds, in row-major order, and hands the result to a child TableVM,
 * which Dispose closes.
 */
namespace ViewModel {
	using View;
	using System;
	using Model.Game;
	using Model.Farm;
	using Model.Item;
	using Model.Atlas;
	using Model;
	using UnityEngine;

	//科技2级的详细界面
	[ViewModel(typeof(PanelTechDetailView))]
	public class PanelTechDetailVM : MainTopPopupVM {

		public class Parameters {
			public CfgTreeNode cfgTreeNode;
		}

		private TableVM _tableVm;
		public TableVM tableVm {
			get { return _tableVm; }
			set { SetProperty(ref _tableVm, value, () => tableVm); }
		}

		private string _title = "title";
		public string title {
			get { return _title; }
			set { SetProperty(ref _title, value, () => title); }
		}

		private CfgTreeNode _cfgTreeNode;
		public CfgTreeNode cfgTreeNode {
			get { return _cfgTreeNode; }
			set { SetProperty(ref _cfgTreeNode, value, () => cfgTreeNode); }
		}

		private CfgThing _cfgThing;
		public CfgThing cfgThing {
			get { return _cfgThing; }
			set { SetProperty(ref _cfgThing, value, () => cfgThing); }
		}

		public PanelTechDetailVM(VMBundle parameterBundle = null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public void UpdateContent(Parameters parameters) {

			cfgTreeNode = parameters.cfgTreeNode;
			cfgThing = cfgTreeNode.thing;
			title = cfgThing.name;

			TableVM.Parameters param;

			var level0 = cfgThing.Level(0);
			// There is one column per level-0 attribute, plus the level column. For example, 3
			// attributes and 5 levels give a column count of 4 and 20 cells, and level 2's second
			// attribute lands at 1*4+2 = 6. Every level must list the same attributes in the same
			// order as level 0, because the headers come from level 0 alone.
			var column = level0.vals.Count + 1;
			var titles = new String[column];
			var values = new String[column * cfgThing.thingLevelIds.Length];

			titles[0] = Language.Get("Level");
			int columnIndex = 1;
			foreach(var item in level0.vals) {
				titles[columnIndex] = Service.FarmService.GetAttributeName(item.Key);
				columnIndex += 1;
			}
				
			for (int i=0; i<cfgThing.thingLevelIds.Length; i++) {
				var cfgThingLevel = cfgThing.Level(i);
				// The first cell of each row is the level number, counted from 1.
				values[i * column] = string.Format("{0}", i + 1);

				columnIndex = 1;
				foreach(var item in cfgThingLevel.vals) {
					values[i * column + columnIndex] = Service.FarmService.FormatAttributeUnColored(item.Value);
					columnIndex += 1;
				}
			}

			var parameterBundle = new VMBundle();
			param = new TableVM.Parameters {
				column = column,
				titles = titles,
				values = values
			};
			parameterBundle.Write(param);
			tableVm = BaseVM.CreateViewModel<TableVM>(parameterBundle);
		}

		public override void Dispose() {
			if (tableVm != null) {
				tableVm.Close();
			}
			base.Dispose();
		}
	}
}

/*
 * Builds the tech tree panel for one BuffTreeType. It makes a TechNodeVM for each config node of
 * that type and passes the player's thing when one exists for the node. When highlighting is
 * requested, nodes matching the selected quest are marked and the view scrolls to them. A change
 * to researchInProgress re-raises updateLink so the view can redraw, and Dispose closes every node
 * view model.
 */
using System.Linq.Expressions;
using Model.Game;
using Model.Item;

namespace ViewModel {
	using View;
	using System.Collections.Generic;
	using Model.Farm;
	using UnityEngine;
	using Model.Atlas;
	using Model;
	using Model.Character;
	using Model.Battle;

	[ViewModel(typeof(PanelTechTreeView))]
	public class PanelTechTreeVM : MainTopPopupVM {
		public class Parameters {
			public BuffTreeType treeType;
			public bool highlight;
		}

		private string _title = "title";
		public string title {
			get { return _title; }
			set { SetProperty(ref _title, value, () => title); }
		}
		
		private BuffTreeType _treeType;
		public BuffTreeType treeType {
			get { return _treeType; }
			set { SetProperty(ref _treeType, value, () => treeType); }
		}

		private List<TechNodeVM> _techNodeVmList = new List<TechNodeVM>();
		public List<TechNodeVM> techNodeVmList {
			get { return _techNodeVmList; }
			set { SetProperty(ref _techNodeVmList, value, () => techNodeVmList); }
		}

		private bool _updateLink;
		public bool updateLink {
			get { return _updateLink; }
			set { SetProperty(ref _updateLink, value, () => updateLink); }
		}

		private Vector3 _springTo;
		public Vector3 springTo {
			get { return _springTo; }
			private set { SetProperty(ref _springTo, value, () => springTo); }
		}

		private bool _springNow;
		public bool springNow {
			get { return _springNow; }
			private set { SetProperty(ref _springNow, value, () => springNow); }
		}

		private bool _highlight;
		public bool highlight {
			get { return _highlight; }
			set { SetProperty(ref _highlight, value, () => highlight); }
		}

		public PanelTechTreeVM(VMBundle parameterBundle = null) {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		public void UpdateContent(Parameters parameters) {

			treeType = parameters.treeType;
			highlight = parameters.highlight;
			title = Service.TechService.GetTechTreeTitle(treeType);
			var acc = Service.GameAccountService.GetUsrGameAccount();

			CfgTreeNode[] nodes = Service.TechService.GetTreeNodes(treeType);
			var thingDict = Service.TechService.GetUsrThings();

			foreach(var node in nodes) {
				// Nodes of another tree type are skipped even if GetTreeNodes returns them.
				if (node.treeType != treeType) {
					continue;
				}

				bool iterHighlight = false;
				// Without the highlight flag no node is marked, whatever quest is selected.
				if(highlight) {
					UsrQuest quest = acc.selectedAdvQuest;
					iterHighlight = quest != null && quest.cfgThingId == node.cfgThingId;
				}

				TechNodeVM vm = null;
				// A node the player does not own gets a null user thing.
				if(thingDict.ContainsKey(node.cfgThingId)) {
					vm = TechNodeVM.Create(this, thingDict[node.cfgThingId], node,
						iterHighlight);
					techNodeVmList.Add(vm);
				} else {
					vm = TechNodeVM.Create(this, null, node, iterHighlight);
					techNodeVmList.Add(vm);
				}

				// Each highlighted node calls SpringTo, so if several match, the last one sets
				// springTo.
				if(iterHighlight) {
					SpringTo(vm);
				}
			}
				
			Bind<UsrGameAccount, List<string>>(acc, g => g.researchInProgress, 
				UpdateResearchInProgress);
		}

		/// <summary>
		/// The value of updateLink never changes; only the change notification is raised, for
		/// listeners to act on.
		/// </summary>
		private void UpdateResearchInProgress() {
			OnPropertyChanged(() => updateLink);
		}

		public override void Dispose() {
			foreach (var item in techNodeVmList) {
				item.Close();
			}
			// Clears the list after closing, so it holds no closed view models.
			techNodeVmList.Clear();
			base.Dispose();
		}

		//spring到某个需要拥有的节点（只平移y， 不平移X， 因为X想让他出现在UI左边）
		public void SpringTo(BaseVM obj) {
			//logic layer, driver view layout
			springTo = new Vector3(0f, obj.view.transform.localPosition.y,
				0f);
			// springTo is set first so that listeners of springNow read the new target. Only the y
			// of obj's view local position is used, and x and z stay 0. obj must already have a
			// view, since its transform is read.
			OnPropertyChanged(() => springNow);
		}
	}
}

/*
 * Battle settings panel built on the audio panel. It adds a drag-to-scroll inversion option: the
 * button calls the view model, and the toggle's starting state is read from the view model once in
 * Start.
 */
using UnityEngine;
using View;
using ViewModel;
using System.Linq.Expressions;

namespace View {
	[View("05_Prefabs/UI/Battle/panel battle setting")]
	public class PanelBattleSettingView : PanelAudioView {
		#region serialized fields
		[SerializeField] UIToggle utDragToScroll;
		[SerializeField] UIButton btnDragToScroll;

		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		#endregion
		#region non-public fields
		#endregion
		#region Properties
		public new PanelBattleSettingVM viewModel {
			get { return (PanelBattleSettingVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		protected override void Start () {
			base.Start();
			
			Bind(btnDragToScroll, viewModel.InvertedDragToScroll, "07_sfx/sfx generic click");
			// Passing false to NGUI's Set suppresses change notifications, so putting the toggle
			// into its initial state fires no toggle callbacks.
			utDragToScroll.Set(viewModel.invertedDragToScroll, false);
		}
		#endregion
		#region public properties
		#endregion
		#region public functions
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace

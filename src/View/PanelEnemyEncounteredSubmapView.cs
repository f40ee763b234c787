/*
 * Submap variant of the enemy-encountered panel with its own prefab. It only retypes viewModel as
 * PanelEnemyEncounteredSubmapVM and inherits all bindings and behavior from
 * PanelEnemyEncounteredView.
 */
using UnityEngine;
using System.Linq.Expressions;
using View;
using ViewModel;

namespace View {
	[View("05_Prefabs/UI/Battle/panel enemy encountered submap")]
	public class PanelEnemyEncounteredSubmapView : PanelEnemyEncounteredView {
		#region serialized fields
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		#endregion
		#region non-public fields
		#endregion
		#region Properties
		/// <summary>
		/// The explicit cast throws if base.viewModel holds a non-null object of another type.
		/// </summary>
		public new PanelEnemyEncounteredSubmapVM viewModel {
			get { return (PanelEnemyEncounteredSubmapVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		#endregion
		#region public properties
		#endregion
		#region public functions
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace

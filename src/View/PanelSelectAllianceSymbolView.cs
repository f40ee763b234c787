/*
 * Alliance symbol picker with a close button and ten icon buttons. In Start each button is bound
 * to its own view model command with the generic click sound. Icon buttons map one to one by
 * number, so btnIcon03 runs viewModel.Icon03. What a choice does, such as storing the symbol or
 * closing the panel, is left to those commands.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Alliance/panel select alliance symbol")]
	public class PanelSelectAllianceSymbolView : UIView
	{
		#region UI Binding
		[SerializeField] private UIButton btnClose;
		[SerializeField] private UIButton btnIcon01;
		[SerializeField] private UIButton btnIcon02;
		[SerializeField] private UIButton btnIcon03;
		[SerializeField] private UIButton btnIcon04;
		[SerializeField] private UIButton btnIcon05;
		[SerializeField] private UIButton btnIcon06;
		[SerializeField] private UIButton btnIcon07;
		[SerializeField] private UIButton btnIcon08;
		[SerializeField] private UIButton btnIcon09;
		[SerializeField] private UIButton btnIcon10;
		#endregion

		/// <summary>
		/// The cast means viewModel must be a PanelSelectAllianceSymbolVM before Start reads its
		/// commands.
		/// </summary>
		public PanelSelectAllianceSymbolVM viewModel
		{
			get
			{
				return (PanelSelectAllianceSymbolVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		protected override void Start ()
		{
			// Base setup runs first so viewModel is ready for the command bindings below.
			base.Start();
			Bind (btnClose, viewModel.Close, "07_sfx/sfx generic click");
			Bind (btnIcon01, viewModel.Icon01, "07_sfx/sfx generic click");
			Bind (btnIcon02, viewModel.Icon02, "07_sfx/sfx generic click");
			Bind (btnIcon03, viewModel.Icon03, "07_sfx/sfx generic click");
			Bind (btnIcon04, viewModel.Icon04, "07_sfx/sfx generic click");
			Bind (btnIcon05, viewModel.Icon05, "07_sfx/sfx generic click");
			Bind (btnIcon06, viewModel.Icon06, "07_sfx/sfx generic click");
			Bind (btnIcon07, viewModel.Icon07, "07_sfx/sfx generic click");
			Bind (btnIcon08, viewModel.Icon08, "07_sfx/sfx generic click");
			Bind (btnIcon09, viewModel.Icon09, "07_sfx/sfx generic click");
			Bind (btnIcon10, viewModel.Icon10, "07_sfx/sfx generic click");
		}
	}
}

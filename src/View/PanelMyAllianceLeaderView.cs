/*
 * Alliance panel for the leader, showing name, position, rank, member count, description and
 * symbol. Its buttons run the view model's disband, update and three test commands, each with the
 * generic click sound.
 */
using UnityEngine;
using System.Linq.Expressions;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Alliance/panel my alliance leader")]
	public class PanelMyAllianceLeaderView : UIView
	{
		#region UI Binding

		[SerializeField] private UILabel lblName;
		[SerializeField] private UILabel lblPosition;
		[SerializeField] private UILabel lblRank;
		[SerializeField] private UILabel lblMembers;
		[SerializeField] private UILabel lblDesc;
		[SerializeField] private UIButton btnDisband;
		[SerializeField] private UIButton btnUpdate;

		[SerializeField] private UISprite sptSymbol;

		[SerializeField] private UIButton testInvite;
		[SerializeField] private UIButton testMail;
		[SerializeField] private UIButton testLeaderboard;

		#endregion



		/// <summary>
		/// Casts the base view model, so a view model of any other type throws when this is read.
		/// </summary>
		public PanelMyAllianceLeaderVM viewModel
		{
			get
			{
				return (PanelMyAllianceLeaderVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}

		protected override void Start ()
		{
			// Runs the base setup before any binding, because every Bind below reads viewModel and
			// calls its members.
			base.Start();

			Bind (lblName, viewModel, vm => vm.name);
			Bind (lblPosition, viewModel, vm => vm.position);
			Bind (lblRank, viewModel, vm => vm.rank);
			Bind (lblMembers, viewModel, vm => vm.members);
			Bind (lblDesc, viewModel, vm => vm.desc);

			Bind (btnDisband, viewModel.Disband, "07_sfx/sfx generic click");
			Bind (btnUpdate, viewModel.Update, "07_sfx/sfx generic click");

			Bind (sptSymbol, viewModel, vm => vm.symbol);

			Bind (testInvite, viewModel.TestInvite, "07_sfx/sfx generic click");
			Bind (testMail, viewModel.TestMail, "07_sfx/sfx generic click");
			Bind (testLeaderboard, viewModel.TestLeaderboard, "07_sfx/sfx generic click");
		}
	}
}

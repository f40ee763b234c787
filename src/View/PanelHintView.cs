/*
 * Lists hint questions in a recycling grid and shows the chosen answer in a separate panel. Once
 * the row view in pooled slot 0 has been filled, a coroutine sends it OnClick, so the first
 * visible question is selected automatically. Each answer change recalculates a box collider and
 * springs the answer panel back to its start position.
 */
using UnityEngine;
using System.Collections;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace View
{
	[View("05_Prefabs/UI/Global/panel hint")]
	public class PanelHintView : UIView
	{
		[SerializeField] private UILabel lblQuestion = null;
		[SerializeField] private UILabel lblAnswer = null;
		[SerializeField] private UIButton btnClose = null;

		[SerializeField] private UIWrapContentMF grid = null;
		[SerializeField] private List<QuestionRowView> questionRowViewList = null;

		[SerializeField] private BoxColliderCal boxColliderCal = null;
		[SerializeField] private GameObject answerPanel = null;
		[SerializeField] private Vector3 answerPanelBegin = new Vector3 (0, -101, 0);

		private bool firstRowInitialized = false;

		public new ViewModel.PanelHintVM viewModel
		{
			get { return (ViewModel.PanelHintVM)base.viewModel;  }
			set { base.viewModel = value; }
		}

		
		protected override void Start()
		{
			base.Start();
			
			Bind(lblAnswer, viewModel, vm => vm.answer);
			Bind(viewModel, vm => vm.answer, AnswerUpdated);
			Bind(lblQuestion, viewModel, vm => vm.question);
			Bind(btnClose, viewModel.Close, "07_sfx/sfx generic click");
			
			grid.onInitializeItem = UpdateQuestionRow;
			grid.minIndex = 0;
			grid.maxIndex = viewModel.questionRows.Length - 1;

			StartCoroutine(TapFirstRow());
		}

		private IEnumerator TapFirstRow()
		{
			// Polls every fixed update until the grid fills slot 0. With an empty questionRows
			// array no row is filled, so the loop keeps waiting.
			while(!firstRowInitialized){
				yield return new WaitForFixedUpdate();
			}
			questionRowViewList[0].SendMessage("OnClick");
		}

		void UpdateQuestionRow(GameObject go, int wrapIndex, int realIndex)
		{
			if (realIndex >= grid.minIndex && realIndex <= grid.maxIndex)
			{
				// Only slot 0 matters here, because that is the row the coroutine clicks.
				if (wrapIndex == 0) {
					firstRowInitialized = true;
				}

				questionRowViewList[wrapIndex].viewModel.UpdateContent (viewModel.questionRows [realIndex]);

			}
		}

		void AnswerUpdated(){
			boxColliderCal.Recalculate ();
			// Springs the answer panel to answerPanelBegin, (0, -101, 0) by default, with strength
			// 500.
			SpringPanel.Begin (answerPanel, answerPanelBegin, 500);
		}
	}
}

/*
 * Renders one question row. It binds the title and number labels and a highlight object to the
 * view model's highlight value, and it has a button that invokes QuestionRow with a click sound.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Global/question row")]
    public class QuestionRowView : UIView
    {
        public new ViewModel.QuestionRowVM viewModel
        {
            get { return base.viewModel as ViewModel.QuestionRowVM; }
            set { base.viewModel = value; }
        }

        #region UI
        [SerializeField]
        private UILabel lblTitle;
        [SerializeField]
        private UILabel lblNo;
        [SerializeField]
        private UIButton questionRow;
        [SerializeField]
        private GameObject objHighlight;
        #endregion

        /// <summary>
        /// viewModel must be set before Start, because viewModel.QuestionRow is read directly here.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            this.Bind(lblTitle, viewModel, vm => vm.title, true);

            this.Bind(lblNo, viewModel, vm => vm.no, true);

            Bind(questionRow, viewModel.QuestionRow, "07_sfx/sfx generic click");

            this.Bind(objHighlight, viewModel, vm => vm.highlight);
        }
    }
}

/*
 * Shows a row of element entries and records which row it is. Data reaches the entries either when
 * the view model's elementEntries array changes or through UpdateContent, which also stores the
 * row index.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/element row")]
	public class ElementRowView : UIView
	{
        [SerializeField] List<ElementEntryView> elemnetRowViews;
        public int rowIndex;

		public new ElementRowVM viewModel
		{
			get { return (ElementRowVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();

            Bind(viewModel, vm => vm.elementEntries, UpdateEntries);
		}

        void UpdateEntries()
        {
            // Copies pairwise up to the shorter count: with four entry views and three elements,
            // the fourth view keeps its old content.
            for (int _i = 0; _i < elemnetRowViews.Count && _i < viewModel.elementEntries.Length; _i++)
            {
                elemnetRowViews[_i].viewModel.UpdateContent(viewModel.elementEntries[_i]);
            }
        }

        public void UpdateContent(ElementEntryVM.Parameters[] kElementEntryParam, int _rowIndex)
        {
            rowIndex = _rowIndex;

            // A null array still updates rowIndex but leaves every entry unchanged; otherwise the
            // array needs at least as many elements as there are entry views.
            if (kElementEntryParam != null)
            {
                for (int _i = 0; _i < elemnetRowViews.Count; _i++)
                {
                    elemnetRowViews[_i].viewModel.UpdateContent(kElementEntryParam[_i]);
                }
            }
        }
	}
}

/*
 * Lays out one row of crew cards. UpdateContent passes each card its entry from the given array by
 * index, and shows the separator instead of cards when the row has no crew.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/crew row")]
    public class CrewRowView : UIView
    {
        [SerializeField]
        private GameObject separater;

        /// <summary>
        /// Set from UpdateContent and public, so code holding the row can see which row index it
        /// shows.
        /// </summary>
        public int rowIndex;

        [SerializeField]
        private List<BtnCrewView> btnCrewViews;

        public CrewRowVM viewModel
        {
            get
            {
                return (CrewRowVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The array must have at least as many entries as btnCrewViews. Each card i gets entry i,
        /// and a null entry hides that card. For example, with three cards and the array [null, vm,
        /// null], only the middle card shows and the separator stays hidden. A null array or one
        /// with only null entries hides every card and shows the separator.
        /// </summary>
        public void UpdateContent(BtnCrewVM[] kbtnCrewVms, int _rowIndex)
        {
            bool flag = true;
            this.rowIndex = _rowIndex;
            if (kbtnCrewVms != null)
            {
                for (int i = 0; i < this.btnCrewViews.Count; i++)
                {
                    if (kbtnCrewVms[i] != null)
                    {
                        flag = false;
                    }
                    this.btnCrewViews[i].ChangeVM(kbtnCrewVms[i]);
                }
            }
            // This loop is needed when the array itself is null, because then no ChangeVM call has
            // hidden the cards.
            if (flag)
            {
                foreach (BtnCrewView btnCrewView in this.btnCrewViews)
                {
                    btnCrewView.gameObject.SetActive(false);
                }
                this.separater.SetActive(true);
                return;
            }
            this.separater.SetActive(false);
        }
    }
}

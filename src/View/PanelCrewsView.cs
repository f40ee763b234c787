/*
 * Shows crews as rows in a wrapping list with class filter buttons, each tied to a PanelCrewsVM
 * action. Row views are reused: the grid's callback fills them by realIndex. An itemChanged
 * notification refreshes each row in place at its current rowIndex, while forceReset rebinds the
 * rows in order from row 0 and resets the grid. After either notification, and at Start when
 * scrollToRow is positive, the panel springs to the row held in scrollToRow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel crews")]
    public class PanelCrewsView : UIView
    {
        [SerializeField]
        private UIButton btnClose;

        [SerializeField]
        private UIWrapContentMF wrapContent;

        [SerializeField]
        private List<CrewRowView> crewRowViewList;

        [SerializeField]
        private UIButton btn0All;

        [SerializeField]
        private UIButton btn1Support;

        [SerializeField]
        private UIButton btn2Tank;

        [SerializeField]
        private UIButton btn3Speeder;

        [SerializeField]
        private UIButton btn4Ranger;

        [SerializeField]
        private UIButton btn5Legendary;

        [SerializeField]
        private float scrollDelayWhenHighlight = 0.2f;

        /// <summary>
        /// Distance per row in local units. The scroll target's y is scrollToRow times this value.
        /// </summary>
        [SerializeField]
        private float scrollFactor = 202;

        public ViewModel.PanelCrewsVM viewModel
        {
            get { return (ViewModel.PanelCrewsVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();
            Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            
            wrapContent.onInitializeItem = UpdateBtnIcon;
            
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.itemRowCount - 1;
            
            Bind(viewModel, vm => vm.itemChanged, ItemChanged);

            Bind(viewModel, vm => vm.forceReset, ForceReset);
            
            Bind(btn0All, viewModel.All, "07_sfx/sfx generic click");
            Bind(btn1Support, viewModel.Any, "07_sfx/sfx generic click");
            Bind(btn2Tank, viewModel.Tank, "07_sfx/sfx generic click");
            Bind(btn3Speeder, viewModel.Speeder, "07_sfx/sfx generic click");
            Bind(btn4Ranger, viewModel.Ranger, "07_sfx/sfx generic click");
            Bind(btn5Legendary, viewModel.Legendary, "07_sfx/sfx generic click");

            UpdateBtn();
            AddFadeInToPanel();
            
            // At Start, scrolling is skipped when scrollToRow is 0 or negative, whereas the
            // notification handlers below always scroll.
            if (viewModel.scrollToRow > 0)
            {
                StartCoroutine(Scroll());
            }
        }

        IEnumerator Scroll()
        {
            yield return new WaitForSeconds(scrollDelayWhenHighlight);
            // Springs the wrap content's parent to y = scrollToRow * scrollFactor at strength 35;
            // for example, scrollToRow 3 with scrollFactor 202 gives y 606.
            SpringPanel.Begin(wrapContent.transform.parent.gameObject, new Vector3(0, viewModel.scrollToRow * scrollFactor, 0), 35);
        }

        void UpdateBtn()
        {
            // Deactivates btn0All's parent, hiding it together with anything else under that
            // parent; nothing here shows it again.
            if (!viewModel.enableClassTbn)
            {
                btn0All.transform.parent.gameObject.SetActive(false);
            }
        }


        void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
        {
            if (realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex)
            {
                // realIndex is passed along with the row data, and ItemChanged later reads each
                // row view's rowIndex to refresh it in place.
                crewRowViewList[wrapIndex].UpdateContent(
                    viewModel.itemVMRowList[realIndex],
                    realIndex);
            }
        }

        void ItemChanged()
        {
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.itemRowCount - 1;

            for (int i = 0; i < crewRowViewList.Count; i++)
            {
                // Keeps every row at the index it already shows. Rows whose index is now past the
                // end, such as 3 and 4 after the list shrinks to 3 items, are cleared with null
                // and -1.
                int index = crewRowViewList[i].rowIndex;
                if (index >= 0 && index < viewModel.itemVMRowList.Count)
                {
                    crewRowViewList[i].UpdateContent(viewModel.itemVMRowList[index], index);
                }
                else
                {
                    crewRowViewList[i].UpdateContent(null, -1);
                }
            }
            StartCoroutine(Scroll());
        }

        void ForceReset()
        {
            wrapContent.minIndex = 0;
            wrapContent.maxIndex = viewModel.itemRowCount - 1;

            for (int i = 0; i < crewRowViewList.Count; i++)
            {
                // Unlike ItemChanged, rows are reassigned by position: view i gets data row i, and
                // any views beyond the list are cleared.
                if (i < viewModel.itemVMRowList.Count)
                {
                    crewRowViewList[i].UpdateContent(
                       viewModel.itemVMRowList[i], 
                       i);
                }
                else
                {
                    crewRowViewList[i].UpdateContent(null, -1);
                }
            }

            // The grid reset comes last, after the bounds and row contents are updated.
            wrapContent.ForceResetContent();
            StartCoroutine(Scroll());
        }
    }
}

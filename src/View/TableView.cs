/*
 * Builds a table from the view model's titles and values. Text labels are laid out in one grid,
 * with viewModel.column per line, and background strips in a second grid: a header strip when
 * there are titles, then one strip per row of values. It runs once from Start and does not remove
 * children already in either grid.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute("05_Prefabs/UI/Global/table")]
    public class TableView : BaseView
    {
        public new TableVM viewModel
        {
            get { return (TableVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
        GameObject headerBg;

        [SerializeField]
        GameObject lineBg;

        [SerializeField]
        GameObject textLabel;

        [SerializeField]
        UIGrid labelGrid;

        [SerializeField]
        UIGrid bgGrid;

        /// <summary>
        /// NGUI color tags. Each label wraps its text as colour, text, then "[-]", which ends the
        /// colour.
        /// </summary>
        [SerializeField]
        string colorTitle = "[00eeff]";

        [SerializeField]
        string colorValue = "[ffffff]";

        protected override void Start()
        {
            base.Start();
            UpdateContent();
        }

        void UpdateContent()
        {
            labelGrid.maxPerLine = viewModel.column;
            // The grid is switched off while children are added, then repositioned and switched
            // back on in a single step.
            labelGrid.gameObject.SetActive(false);
            for (int i = 0; i < viewModel.titles.Length; i++)
            {
                GameObject t = Instantiate(textLabel);
                // Five-digit zero padding makes alphabetical name order match index order, for
                // example "00002" comes before "00010".
                t.name = i.ToString("D5");
                Helpers.SetParent(t.transform, labelGrid.transform, true, true, true, false);
                labelGrid.AddChild(t.transform);
                t.GetComponent<UILabel>().text = string.Format("{0}{1}[-]", colorTitle, viewModel.titles[i]);
            }
            for (int i = 0; i < viewModel.values.Length; i++)
            {
                GameObject t = Instantiate(textLabel);
                // Value names carry on after the titles, so with 3 titles the first value is
                // "00003" and comes after every title.
                t.name = (i + viewModel.titles.Length).ToString("D5");
                Helpers.SetParent(t.transform, labelGrid.transform, true, true, true, false);
                labelGrid.AddChild(t.transform);
                t.GetComponent<UILabel>().text = string.Format("{0}{1}[-]", colorValue, viewModel.values[i]);
            }
            labelGrid.repositionNow = true;
            labelGrid.gameObject.SetActive(true);

            bgGrid.gameObject.SetActive(false);
            if (viewModel.titles.Length > 0)
            {
                GameObject h = Instantiate(headerBg);
                // The header strip takes "00000", and the row strips below start at "00001", so
                // the header sorts first.
                h.name = 0.ToString("D5");
                Helpers.SetParent(h.transform, bgGrid.transform, true, true, true, false);
                bgGrid.AddChild(h.transform);
            }
            // The float division makes CeilToInt count a partly filled last row. For example, 7
            // values with column 3 give 7/3 ≈ 2.33, so 3 rows.
            int rows = Mathf.CeilToInt(viewModel.values.Length / (float)viewModel.column);
            for (int i = 0; i < rows; i++)
            {
                GameObject g = Instantiate(lineBg);
                g.name = (i + 1).ToString("D5");
                Helpers.SetParent(g.transform, bgGrid.transform, true, true, true, false);
                bgGrid.AddChild(g.transform);
            }
            // Background strips are repositioned in the same way as the labels above, before the
            // grid is shown again.
            bgGrid.repositionNow = true;
            bgGrid.gameObject.SetActive(true);
        }
    }
}

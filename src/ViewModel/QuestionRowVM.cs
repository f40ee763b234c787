/*
 * Backs one numbered question row in a hint list. Create, or a VMBundle carrying Parameters,
 * supplies a CfgHint, an order and a highlight flag. UpdateContent copies them into the
 * properties, deriving the title from the hint's question text in the current language and the
 * shown number from the order. QuestionRow selects this row: it passes the hint and order to an
 * open PanelHintVM, then leaves this row as the only highlighted open QuestionRowVM.
 */
using System.Collections.Generic;
using Model.Game;
using View;

namespace ViewModel
{
    [ViewModel(typeof(QuestionRowView))]
    public class QuestionRowVM : BaseVM
    {
        private string _title = "title";
        private string _no = "no";
        private bool _highlight = false;
        private CfgHint _cfgHint;

        private int _order;

        public QuestionRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title
        {
            get => _title;
            set => SetProperty(ref _title, value, () => title);
        }

        public string no
        {
            get => _no;
            set => SetProperty(ref _no, value, () => no);
        }
        public CfgHint cfgHint
        {
            get => _cfgHint;
            set => SetProperty(ref _cfgHint, value, () => cfgHint);
        }

        public bool highlight
        {
            get => _highlight;
            set => SetProperty(ref _highlight, value, () => highlight);
        }

        public int order
        {
            get => _order;
            set => SetProperty(ref _order, value, () => order);
        }

        public void QuestionRow()
        {
            // Only a panel that is not closed is used; with none open, the hint step is skipped
            // but highlighting still changes.
            var panelHint = VMManager.ResolveSingle<PanelHintVM>(e => e.closed == false);
            if(panelHint != null)
                panelHint.ShowHint(cfgHint, order);
            highlight = true;
            // This row is excluded by reference so it keeps its highlight; with rows 1–3 open and
            // row 2 selected, rows 1 and 3 become false.
            var questionRows = VMManager.ResolveMult<QuestionRowVM>(e => e.closed == false && !ReferenceEquals(e, this));
            foreach (var rows in questionRows)
                rows.highlight = false;
        }

        public static QuestionRowVM Create()
        {
            var vmBundle = new VMBundle();
            var parameter = new Parameters();
            vmBundle.Write(parameter);
            var vm = CreateViewModel<QuestionRowVM>(vmBundle);
            return vm;
        }


        public void UpdateContent(Parameters parameters)
        {
            cfgHint = parameters.cfgHint;
            var language = Language.CurrentLanguage().ToString();
            // A null hint, or a question with no entry for the language key, gives an empty title
            // rather than null.
            title = cfgHint?.question.GetValueOrDefault(language, string.Empty) ?? string.Empty;
            order = parameters.order;
            // The number is the order as text, so order 3 shows "3".
            no = parameters.order.ToString();
            highlight = parameters.highlight;
        }

        public class Parameters
        {
            public CfgHint cfgHint;
            public int order;
            public bool highlight;
        }
    }
}

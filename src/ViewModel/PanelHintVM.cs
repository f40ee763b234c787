/*
 * Builds the view model for a hint panel that lists every hint config entry as a numbered row and
 * shows one selected hint's localized question and answer. The constructor loads and sorts the
 * entries into row parameters. ShowHint then highlights one row and fills the question and answer
 * properties, which raise change notifications through SetProperty.
 */
using System.Linq;
using Model;
using Model.Game;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelHintView))]
    public class PanelHintVM : MainTopPopupVM
    {
        public class Parameters
        {
        }

        /// <summary>
        /// Filled once in the constructor; each row's order equals its array index plus one.
        /// </summary>
        private QuestionRowVM.Parameters[] _questionRows;
        private string _question;
        private string _answer;

        public PanelHintVM(VMBundle parameterBundle = null)
        {
            _question = string.Empty;
            _answer = string.Empty;

            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            // Sorts numerically, so an id of "10" follows "9"; int.Parse throws FormatException on
            // a non-numeric dataId.
            var cfgHintEntries = RepositoryDao<CfgHint>.GetAll().Values.OrderBy(e => int.Parse(e.dataId));
            // Count() runs the ordered query to size the array, and the loop runs it again to fill
            // it in the same order.
            _questionRows = new QuestionRowVM.Parameters[cfgHintEntries.Count()];
            int i = 0;
            foreach(var cfgHint in cfgHintEntries)
            {
                _questionRows[i] = new QuestionRowVM.Parameters
                {
                    cfgHint = cfgHint,
                    highlight = false,
                    order = i + 1
                };

                ++i;
            }

            // The field was assigned directly rather than through the setter, so the change is
            // announced here.
            OnPropertyChanged(() => questionRows);
        }

        public QuestionRowVM.Parameters[] questionRows
        {
            get { return _questionRows; }
            set { this.SetProperty(ref _questionRows, value, () => questionRows); }
        }

        public string question
        {
            get { return _question; }
            set { this.SetProperty(ref _question, value, () => question); }
        }

        public string answer
        {
            get { return _answer; }
            set { this.SetProperty(ref _answer, value, () => answer); }
        }

        /// <summary>
        /// Treats order as one-based, matching the constructor, so order 3 highlights index 2. An
        /// order outside 1..Length leaves every row unhighlighted.
        /// </summary>
        public void ShowHint(CfgHint hint, int order)
        {
            for(int i = 0; i < questionRows.Length; ++i)
            {
                if (i == order - 1)
                {
                    questionRows[i].highlight = true;
                }
                else
                {
                    questionRows[i].highlight = false;
                }
            }
            // The texts come from the hint argument, not from the highlighted row.
            question = hint.QuestionLocalized();
            answer = hint.AnswerLocalized();
        }

        /// <summary>
        /// Packs an empty Parameters into a bundle; the constructor reads it back and passes it to
        /// UpdateContent, whose body is empty.
        /// </summary>
        public static PanelHintVM Create()
        {
            var bundle = new VMBundle();

            var parameters = new Parameters
            {
            };
            bundle.Write(parameters);

            var viewModel = CreateViewModel<PanelHintVM>(bundle);

            return viewModel;
        }

        public void UpdateContent(Parameters parameters)
        {
        }
    }
}

/*
 * Lays out a fixed set of LogoEntryView slots from the row view model's logoEntries array, showing
 * one slot per parameter set and hiding the rest. UpdateEntries runs when the array changes and
 * once more shortly after Start.
 */
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
    using ViewModel;

    [View("05_Prefabs/UI/Alliance/logo row")]
    public class LogoRowView : UIView {

        #region Variables
        [SerializeField] private LogoEntryView[] logoEntries;
        #endregion

        #region Properties
        public LogoRowVM viewModel
        {
            get { return (LogoRowVM)base.viewModel; }
            set { base.viewModel = value; }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
            this.Bind<LogoRowVM, LogoEntryVM.Parameters[] >(viewModel, vm => vm.logoEntries, UpdateEntries);
            // Invoke finds the method by name, so renaming UpdateEntries breaks this call without
            // a compile error. It runs once, after 0.05 seconds.
            this.Invoke("UpdateEntries", .05f);
        }

        private void UpdateEntries()
        {
            if (viewModel.logoEntries == null)
            {
                for (int i = 0; i < this.logoEntries.Length; ++i)
                {
                    this.logoEntries[i].gameObject.SetActive(false);
                }
                return;
            }
            // For example, with five slots and three entries, slots 0–2 are shown and filled and
            // slots 3–4 are hidden. Entries beyond the slot count are never shown.
            for (int i = 0; i < this.logoEntries.Length; ++i)
            {
                if (this.viewModel.logoEntries.Length > i)
                {
                    this.logoEntries[i].gameObject.SetActive(true);
                    this.logoEntries[i].viewModel.UpdateContent(this.viewModel.logoEntries[i]);
                }
                else
                {
                    this.logoEntries[i].gameObject.SetActive(false);
                }
            }
        }
    }
}

/*
 * Exposes one row of logo-entry parameters as a bindable array for the view. UpdateContent assigns
 * the caller's array reference without copying it, and this class creates no LogoEntryVM itself.
 */
namespace ViewModel
{
    using View;

    [ViewModel(typeof(LogoRowView))]
    public class LogoRowVM : BaseVM
    {
        public class Parameters
        {
            public LogoEntryVM.Parameters[] logoEntries;
        }
        private LogoEntryVM.Parameters[] _logoEntries;

        public LogoRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                this.UpdateContent(parameterBundle.Read<LogoRowVM.Parameters>());
            }
        }

        public LogoEntryVM.Parameters[] logoEntries
        {
            get
            {
                return this._logoEntries;
            }
            set
            {
                base.SetProperty<LogoEntryVM.Parameters[]>(ref this._logoEntries, value, () => this.logoEntries);
            }
        }
        
        /// <summary>
        /// The empty Parameters leaves logoEntries null until UpdateContent gets an array.
        /// </summary>
        public static LogoRowVM Create()
        {
            var bundle = new VMBundle();
            var parameters = new LogoRowVM.Parameters();
            bundle.Write<LogoRowVM.Parameters>(parameters);
            return CreateViewModel<LogoRowVM>(bundle);
        }

        public void UpdateContent(LogoRowVM.Parameters parameters)
        {
            logoEntries = parameters.logoEntries;
        }
    }
}

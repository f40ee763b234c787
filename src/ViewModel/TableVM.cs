/*
 * Holds a column count with parallel title and value string arrays for a table view. These are
 * filled only from the Parameters in a constructor bundle or by a later UpdateContent call.
 */
using UnityEngine;
using ViewModel;

namespace ViewModel
{
    [ViewModel(typeof(View.TableView))]
    public class TableVM : BaseVM
    {
        public int column
        {
            get { return _column; }
            set
            {
                SetProperty(ref _column, value, () => column);
            }
        }
        public string[] titles
        {
            get { return _titles; }
            set
            {
                SetProperty(ref _titles, value, () => titles);
            }
        }
        public string[] values
        {
            get { return _values; }
            set
            {
                SetProperty(ref _values, value, () => values);
            }
        }
        
        public TableVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        
        /// <summary>
        /// This is the bundle payload. Arrays are reference types, so the view model keeps the
        /// caller's arrays rather than copies.
        /// </summary>
        public class Parameters
        {
            public int column;
            public string[] titles;
            public string[] values;
        }

        /// <summary>
        /// Replaces all three properties at once, and null arrays are passed through unchanged.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            column = parameters.column;
            titles = parameters.titles;
            values = parameters.values;
        }
        
        int _column;
        string[] _titles;
        string[] _values;
    }
}

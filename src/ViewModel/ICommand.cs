/*
 * Command contract with a settable CanExecute flag, an object-argument Execute and a change event.
 */
using System;

namespace ViewModel
{
    public interface ICommand
    {
        bool CanExecute { get; set; }
        void Execute(Object parameters);
        event EventHandler CanExecuteChanged;


    }
}

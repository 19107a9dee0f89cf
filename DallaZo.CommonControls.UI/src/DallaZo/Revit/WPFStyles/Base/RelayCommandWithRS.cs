using System;
using System.Windows.Input;

namespace DallaZo.Revit.WPFStyles.Base
{
    /// <summary>
    /// RelayCommand whose bound controls re-ask CanExecute on WPF's RequerySuggested (after each
    /// input in the window), so the view model need not call OnCanExecuteChanged. Only a binding
    /// subscribing to CanExecuteChanged touches WPF; CanExecute and Execute run without it.
    /// </summary>
    public class RelayCommandWithRS : RelayCommand, ICommand
    {
        public RelayCommandWithRS(Action<object> execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}

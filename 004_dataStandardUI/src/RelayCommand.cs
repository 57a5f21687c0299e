/*
 * Adapts delegates to WPF's ICommand. Execute runs the given action, and CanExecute asks the
 * optional predicate, treating a missing predicate as always enabled.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace dataStandard.UI
{
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object>    _execute;

        public RelayCommand( Action<object> execute ) : this( execute, null ) { }

        public RelayCommand( Action<object> execute, Predicate<object> canExecute )
        {
            // Only execute is required, and canExecute may be null.
            if ( execute == null )
            {
                throw new ArgumentNullException( nameof( execute ) );
            }

            _execute    = execute;
            _canExecute = canExecute;
        }

#region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute( object parameter ) { return _canExecute == null || _canExecute( parameter ); }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested, so WPF decides when to
            // ask CanExecute again, and this class never raises the event itself.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Does not check CanExecute first, and passes the parameter straight to the action.
        /// </summary>
        public void Execute( object parameter ) { _execute( parameter ); }

#endregion
    }
}

using System;
using System.Windows.Input;

namespace Common.Wpf
{
    /// <summary>
    /// Adapts a delegate, plus an optional predicate, to ICommand. With no predicate the command is
    /// always executable. Change notifications are tied to CommandManager.RequerySuggested, so WPF
    /// re-checks CanExecute whenever it re-queries its commands, not when the command itself
    /// signals.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // The execute delegate is required, while canExecute may be null.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to the global RequerySuggested event instead of being stored
            // on this command.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Does not check CanExecute first, so direct callers must do that themselves.
            _execute(parameter);
        }
        #endregion
    }
}

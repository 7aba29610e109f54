/*
 * Wraps delegates as a WPF command: Execute hands its parameter to the stored action, and
 * CanExecute asks the stored predicate. Each shorter constructor wraps parameterless delegates in
 * lambdas that ignore the parameter, then chains to the two-delegate constructor.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    /// <summary>
    /// A command that runs a delegate, enabled as another delegate tells.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        /// <summary>
        /// Null when no predicate is given; CanExecute then answers true.
        /// </summary>
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, (Func<object, bool>)null)
        {
        }

        public RelayCommand(Action execute) : this(o => execute(), (Func<object, bool>)null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
        }

        public RelayCommand(Action<object> execute, Func<bool> canExecute) : this(execute, o => canExecute())
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when WPF asks the commands to check again whether they can run.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers join CommandManager.RequerySuggested, so WPF rechecks the command whenever
            // it suggests a requery; the command never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate leaves the command enabled for any parameter, null included.
            return this._canExecute == null || this._canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}

/*
 * Wraps two delegates as a WPF ICommand. CanExecute and Execute pass the parameter straight to
 * them, and CanExecuteChanged subscriptions are handed to CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace PelviRen.Startup.Command
{
    public class DelegateCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            // The handlers are held by CommandManager, so WPF decides when to re-query; the
            // command never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}

/*
 * Wraps a delegate as an ICommand for bindings. Execute hands its parameter, such as a text box's
 * contents, unchanged to the delegate, and CanExecute ignores its parameter and returns true.
 */
using System;
using System.Windows.Input;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        // Every command can always run, so there is no change to announce.
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}

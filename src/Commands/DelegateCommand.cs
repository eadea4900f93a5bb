/*
DelegateCommand.cs

DelegateCommand is a public class that runs a delegate supplied by the UI's code
when it is invoked as a Command property.
*/

using System;
using System.Windows.Input;

namespace VDAAssistant.UI.Commands
{
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// The event ignores subscribers and is never raised, so the UI queries CanExecute only
        /// when it chooses to.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public Action<object> ExecuteAction { get; set; }
        public Func<object, bool> CanExecuteFunc { get; set; }
        public bool CanExecute(object parameter)
        {
            // With no predicate set, the command is always enabled.
            if (CanExecuteFunc == null)
                return true;

            return CanExecuteFunc(parameter);
        }

        public void Execute(object parameter)
        {
            // With no action set, invoking the command does nothing.
            if (ExecuteAction == null)
                return;

            ExecuteAction(parameter);
        }
    }
}

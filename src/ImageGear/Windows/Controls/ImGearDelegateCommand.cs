using System;
using System.Windows.Input;

namespace ImageGear.Windows.Controls
{
    /// <summary>
    /// ICommand implementation using a simple delegate.
    /// </summary>
    public class ImGearDelegateCommand: ICommand
    {
        /// <summary>
        /// Construct a new ImGearDelegateCommand.
        /// </summary>
        /// <param name="executeAction">Action to invoke when the command is executed.</param>
        /// <param name="canExecute">Function to check whether the command can execute.</param>
        public ImGearDelegateCommand(Action<object> executeAction, ImGearFunc<object, bool> canExecute, IImGearCommandManager commandManager)
        {
            // commandManager may be null. In that case CanExecuteChanged subscriptions are
            // dropped, as the event accessors show.
            _executeAction = executeAction;
            _canExecute = canExecute;
            _commandManager = commandManager;
        }

        /// <summary>
        /// Construct a new ImGearDelegateCommand.
        /// </summary>
        /// <param name="executeAction">Action to invoke when the command is executed.</param>
        /// <param name="canExecute">Function to check whether the command can execute.</param>
        public ImGearDelegateCommand(Action<object> executeAction, ImGearFunc<object, bool> canExecute)
        {
            // Same as the three-argument constructor with no command manager, so CanExecuteChanged
            // is never raised.
            _executeAction = executeAction;
            _canExecute = canExecute;
            _commandManager = null;

        }

        #region ICommand Members

        /// <summary>
        /// Event that is raised when changes that might effect whether the command can execute occur.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Without a command manager the handler is discarded, so bound controls are never
                // told to query CanExecute again.
                if (_commandManager != null)
                {
                    _commandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (_commandManager != null)
                {
                    _commandManager.RequerySuggested -= value;
                }
            }
        }

        /// <summary>
        /// Function that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">The data used by the command.
        /// If the command does not require data to be passed, this object can be set to null.
        /// </param>
        /// <returns>true if this command can be executed, otherwise false.</returns>
        public bool CanExecute(object parameter)
        {
            // A null predicate means the command can always execute.
            if (_canExecute == null)
            {
                return true;
            }

            return _canExecute(parameter);
        }

        /// <summary>
        /// Method to invoke when the command is executed.
        /// </summary>
        /// <param name="parameter">The data used by the command.
        /// If the command does not require data to be passed, this object can be set to null.
        /// </param>
        public void Execute(object parameter)
        {
            // The action is not checked for null. A command built with a null action throws here
            // when executed.
            _executeAction(parameter);
        }

        #endregion

        private readonly IImGearCommandManager _commandManager;
        private ImGearFunc<object, bool> _canExecute;
        private Action<object> _executeAction;
    }
}

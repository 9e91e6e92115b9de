namespace DTMTTx300NSELTEZO.Ui.ViewModel.Commands
{
    using System;
    using System.Windows.Input;
    using System.Windows.Threading;
    using uFdiDtm.DeviceUI.Model;
    using uDTM.Common;

    /// <summary>
    /// The revert command
    /// </summary>
    internal class RevertCommand : ICommand, IDisposable
    {
        /// <summary>
        /// The edit context manager
        /// </summary>
        private EditContextManager editContextManager;

        /// <summary>
        /// The dispatcher
        /// </summary>
        private Dispatcher dispatcher;

        /// <summary>
        /// The active edit context
        /// </summary>
        private EditContext _activeEditContext;

        private readonly ILogger _Log = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="RevertCommand" /> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="editContextManager">The edit context manager.</param>
        public RevertCommand(Dispatcher dispatcher, EditContextManager editContextManager, ILogger _Log)
        {
            this.editContextManager = editContextManager;
            // The manager is dereferenced without a null check, so a null argument fails here.
            this.editContextManager.ActiveEditContextChanged += this.ActiveEditContextChanged;
            this.dispatcher = dispatcher;
            this._Log = _Log;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Active edit context changed.
        /// </summary>
        /// <param name="oldContext">The old context.</param>
        /// <param name="newContext">The new context.</param>
        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            // The logger is used without a null check, so a null logger makes every handler and
            // Execute throw.
            this._Log.Info("RevertCommand (+) ActiveEditContextChanged");
            if (oldContext != null)
            {
                oldContext.Changed -= this.EditContextChanged;
            }

            if (newContext != null)
            {
                newContext.Changed += this.EditContextChanged;
            }

            // The active context is stored before the command state is refreshed, so CanExecute
            // reads the new context.
            this._activeEditContext = newContext;
            this.RaiseCanExecuteChanged();
            this._Log.Info("RevertCommand (-) ActiveEditContextChanged");
        }

        /// <summary>
        /// Edit context changed.
        /// </summary>
        private void EditContextChanged()
        {
            this.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises the can execute changed event on the dispatcher thread.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            // The event is checked twice. The outer check skips the blocking dispatcher call when
            // nobody listens, and the inner one covers handlers removed before the invoked action
            // runs.
            if (this.CanExecuteChanged != null)
            {
                this.dispatcher.Invoke(new Action(() =>
                {
                    if (this.CanExecuteChanged != null)
                    {
                        this.CanExecuteChanged(this, new EventArgs());
                    }
                }));
            }
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // Revert is enabled only when an active context exists and it has pending changes to
            // discard.
            return this._activeEditContext != null && this._activeEditContext.HasChanges;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            this._Log.Info("RevertCommand (+) Execute");
            if (this._activeEditContext == null)
            {
                this._Log.Error("RevertCommand::Execute:not able to load editContext manager.EditContextManager is null");
                return;
            }

            EditContext editContext = this._activeEditContext;
            // The progress view is shown before the revert starts and is hidden in both the
            // callback's finally block and the catch below.
            editContext.DeviceUiHostViewModel.IsShowProgressView = true;
            try
            {
                // BeginRevert returns before the revert finishes. The callback ends and updates
                // the context whose revert it started, even if the active context changed or the
                // command was disposed in between.
                editContext.BeginRevert(
                    asyncResult =>
                        {
                            try
                            {
                                editContext.EndRevert(asyncResult);
                            }
                            catch (Exception ex)
                            {
                                _Log.Exception($"RevertCommand::Execute:EditContext's EndRevert is failed {ex.Message}", ex);
                            }
                            finally
                            {
                                editContext.DeviceUiHostViewModel.IsShowProgressView = false;
                            }
                        },
                    null);
            }
            catch (Exception ex)
            {
                // This catch covers only a failure to start the revert; errors during the revert
                // are logged inside the callback.
                this._Log.Error(string.Format("RevertCommand::Execute:EditContext's BeginRevert is failed \n {0}", ex.ToString()));
                editContext.DeviceUiHostViewModel.IsShowProgressView = false;
            }

            this._Log.Info("RevertCommand (-) Execute");
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="isDisposable">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (this.editContextManager != null)
                {
                    this.editContextManager.ActiveEditContextChanged -= this.ActiveEditContextChanged;
                    this.editContextManager = null;
                }

                // The change handler is removed so the last active context no longer references
                // this command after disposal.
                if (this._activeEditContext != null)
                {
                    this._activeEditContext.Changed -= this.EditContextChanged;
                    this._activeEditContext = null;
                }
            }
        }
    }
}

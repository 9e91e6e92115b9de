namespace DTMTTx300NSELTEZO.Ui.ViewModel
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DTMTTx300NSELTEZO.Ui.View;
    using DTMTTx300NSELTEZO.Ui.ViewModel.Commands;
    using uDTM.Common;
    using uDTMBase.Common;
    using uFdiDtm.DeviceUI.Model;

    /// <summary>
    /// DTM UI view model: the status bar and the Apply and Revert commands that the host shows
    /// </summary>
    public class DtmUiViewModel : IDisposable
    {
        /// <summary>
        /// The status bar view model
        /// </summary>
        private FdtStatusBarViewModel _StatusBar;

        /// <summary>
        /// The apply command
        /// </summary>
        private ApplyCommand _ApplyCommand;

        /// <summary>
        /// The revert command
        /// </summary>
        private RevertCommand _RevertCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmUiViewModel" /> class.
        /// </summary>
        /// <param name="log">The logger.</param>
        /// <param name="dtmInfo">The DTM information.</param>
        /// <param name="dispatcher">The dispatcher of the UI thread.</param>
        /// <param name="editContextManager">The edit context manager of the host.</param>
        public DtmUiViewModel(ILogger log, DtmInfo dtmInfo, Dispatcher dispatcher, EditContextManager editContextManager)
        {
            // The status bar uses the string table that the About view picks for the same
            // LanguageID.
            ResourceManager resources = AboutView.GetResourceManager(CultureInfo.GetCultureInfo(Convert.ToInt32(dtmInfo.LanguageID)));
            this._StatusBar = new FdtStatusBarViewModel(dtmInfo, resources, dispatcher, editContextManager);
            this._ApplyCommand = new ApplyCommand(dispatcher, editContextManager, log);
            this._RevertCommand = new RevertCommand(dispatcher, editContextManager, log);
        }

        /// <summary>
        /// Gets the status bar view model.
        /// </summary>
        public FdtStatusBarViewModel StatusBar
        {
            get
            {
                return this._StatusBar;
            }
        }

        /// <summary>
        /// Gets the command that commits the changes of the active edit context.
        /// </summary>
        public ICommand ApplyCommand
        {
            get
            {
                return this._ApplyCommand;
            }
        }

        /// <summary>
        /// Gets the command that reverts the changes of the active edit context.
        /// </summary>
        public ICommand RevertCommand
        {
            get
            {
                return this._RevertCommand;
            }
        }

        /// <summary>
        /// Disposes the status bar view model and the commands.
        /// </summary>
        public void Dispose()
        {
            if (this._StatusBar != null)
            {
                this._StatusBar.Dispose();
                this._StatusBar = null;
            }

            if (this._ApplyCommand != null)
            {
                this._ApplyCommand.Dispose();
                this._ApplyCommand = null;
            }

            if (this._RevertCommand != null)
            {
                this._RevertCommand.Dispose();
                this._RevertCommand = null;
            }
        }
    }
}

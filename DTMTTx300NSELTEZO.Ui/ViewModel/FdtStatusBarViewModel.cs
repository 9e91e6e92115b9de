namespace DTMTTx300NSELTEZO.Ui.ViewModel
{
    using System;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Resources;
    using System.Windows.Threading;
    using System.Windows;
    using uDTMBase.Common;
    using uFdiDtm.DeviceUI.ViewModel;
    using uFdiDtm.DeviceUI.Model;
    using uDTM.DataTypes;

    /// <summary>
    /// FDT status bar view model
    /// </summary>
    public class FdtStatusBarViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// The dtm info
        /// </summary>
        private DtmInfo _DtmInfo;

        /// <summary>
        /// The dispatcher
        /// </summary>
        private Dispatcher _Dispatcher;

        /// <summary>
        /// Instance of communication in progress
        /// </summary>
        private Visibility _CommunicationInProgress = Visibility.Collapsed;

        /// <summary>
        /// The edit context manager
        /// </summary>
        private EditContextManager _EditContextManager;

        /// <summary>
        /// The active edit context
        /// </summary>
        private EditContext _ActiveEditContext;

        /// <summary>
        /// The resources
        /// </summary>
        private ResourceManager _Resources;

        /// <summary>
        /// The communication status
        /// </summary>
        private string _CommunicationStatus;

        /// <summary>
        /// The image that represents the communication status
        /// </summary>
        private System.Windows.Media.ImageSource _CommStatusIcon;

        /// <summary>
        /// The image that represents the changes after the commit/revert to device (*)
        /// </summary>
        private ImageSource _InstanceDataSetState;

        /// <summary>
        /// The datasource state
        /// </summary>
        private ImageSource _DatasourceState;

        /// <summary>
        /// The datasource state associated status
        /// </summary>
        private string _DataSourceStatus;

        /// <summary>
        /// The DTM dataset state
        /// </summary>
        private string _DtmDatasetTooltip;

        /// <summary>
        /// The user
        /// </summary>
        private string _User;

        /// <summary>
        /// The device health image
        /// </summary>
        private ImageSource _DeviceHealth;

        /// <summary>
        /// The device health tooltip
        /// </summary>
        private string _DeviceHealthTooltip;

        /// <summary>
        /// The image that represents the changes to the status pane (change and commit pending)
        /// </summary>
        private System.Windows.Media.ImageSource _ChangesInDevice;

        /// <summary>
        /// The image that represents the direct mode
        /// </summary>
        private ImageSource _DirectMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtStatusBarViewModel" /> class.
        /// </summary>
        /// <param name="dtmInfo">The DTM information.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="editContextManager">The edit context manager.</param>
        public FdtStatusBarViewModel(DtmInfo dtmInfo, ResourceManager resource, Dispatcher dispatcher, EditContextManager editContextManager)
        {
            // All collaborators are stored before UpdateStatusBarInfo runs, because it reads the
            // DTM info, the dispatcher and the resources, and subscribes to the edit context
            // manager.
            this._DtmInfo = dtmInfo;
            this._Dispatcher = dispatcher;
            this._EditContextManager = editContextManager;
            this._Resources = resource;
            // The status bar is filled once here, so the bound properties already hold icons and
            // texts when the view first reads them.
            this.UpdateStatusBarInfo();
        }

        /// <summary>
        /// Gets or sets the communication status.
        /// </summary>
        public string CommunicationStatus
        {
            get
            {
                return this._CommunicationStatus;
            }

            set
            {
                this._CommunicationStatus = value;
                this.OnPropertyChanged("CommunicationStatus");
            }
        }

        /// <summary>
        /// Gets or sets the communication status icon.
        /// </summary>
        /// <value>
        /// The communication status icon.
        /// </value>
        public ImageSource CommStatusIcon
        {
            get
            {
                return this._CommStatusIcon;
            }

            set
            {
                this._CommStatusIcon = value;
                this.OnPropertyChanged("CommStatusIcon");
            }
        }

        /// <summary>
        /// The image that represents the changes after the commit/revert to device (*)
        /// </summary>
        public ImageSource InstanceDataSetState
        {
            get
            {
                return this._InstanceDataSetState;
            }

            set
            {
                this._InstanceDataSetState = value;
                this.OnPropertyChanged("InstanceDataSetState");
            }
        }

        /// <summary>
        /// Gets or sets the state of the data source.
        /// </summary>
        /// <value>
        /// The state of the data source.
        /// </value>
        public ImageSource DatasourceState
        {
            get
            {
                return this._DatasourceState;
            }

            set
            {
                this._DatasourceState = value;
                this.OnPropertyChanged("DatasourceState");
            }
        }

        /// <summary>
        /// Gets or sets the data source status.
        /// </summary>
        /// <value>
        /// The data source status.
        /// </value>
        public string DataSourceStatus
        {
            get
            {
                return this._DataSourceStatus;
            }

            set
            {
                this._DataSourceStatus = value;
                this.OnPropertyChanged("DataSourceStatus");
            }
        }

        /// <summary>
        /// Gets or sets the state of the DTM dataset.
        /// </summary>
        /// <value>
        /// The state of the DTM dataset.
        /// </value>
        public string DtmDataSetTooltip
        {
            get
            {
                return this._DtmDatasetTooltip;
            }

            set
            {
                this._DtmDatasetTooltip = value;
                this.OnPropertyChanged("DtmDataSetTooltip");
            }
        }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public string User
        {
            get
            {
                return this._User;
            }

            set
            {
                // The raw level is translated first; any value not matched in GetUserLevel is
                // shown as the administrator text.
                string userLevel = this.GetUserLevel(value);
                // The stored text is the localized role label followed by the localized level in
                // braces, so the getter never returns the raw level passed in.
                this._User = this._Resources.GetString("Res_UserRole") + " : {" + userLevel + "}";
                this.OnPropertyChanged("User");
            }
        }

        /// <summary>
        /// Gets or sets the device health.
        /// </summary>
        /// <value>
        /// The device health.
        /// </value>
        public ImageSource DeviceHealth
        {
            get
            {
                return this._DeviceHealth;
            }

            set
            {
                this._DeviceHealth = value;
                this.OnPropertyChanged("DeviceHealth");
            }
        }

        /// <summary>
        /// Gets or sets the device health tooltip.
        /// </summary>
        /// <value>
        /// The device health tooltip.
        /// </value>
        public string DeviceHealthTooltip
        {
            get
            {
                return this._DeviceHealthTooltip;
            }

            set
            {
                this._DeviceHealthTooltip = value;
                this.OnPropertyChanged("DeviceHealthTooltip");
            }
        }

        /// <summary>
        /// Gets or sets the communication in progress.
        /// </summary>
        /// <value>
        /// The communication in progress.
        /// </value>
        public Visibility CommunicationInProgress
        {
            get
            {
                return this._CommunicationInProgress;
            }

            set
            {
                // The visibility only changes while the raw status field holds the constant
                // Connected. Once UpdateCommunicationStatus replaces it with the localized text,
                // this check passes only if that text is exactly Connected.
                if (this._CommunicationStatus == "Connected")
                {
                    this._CommunicationInProgress = value;
                    this.OnPropertyChanged("CommunicationInProgress");
                }
            }
        }

        /// <summary>
        /// The image that represents the changes to the status pane (*)
        /// </summary>
        public System.Windows.Media.ImageSource ChangesInDevice
        {
            get
            {
                return this._ChangesInDevice;
            }

            set
            {
                this._ChangesInDevice = value;
                this.OnPropertyChanged("ChangesInDevice");
            }
        }

        /// <summary>
        /// The image that represents the direct mode
        /// </summary>
        public ImageSource DirectMode
        {
            get
            {
                return this._DirectMode;
            }

            set
            {
                this._DirectMode = value;
                this.OnPropertyChanged("DirectMode");
            }
        }

        /// <summary>
        /// Updates the status bar information.
        /// </summary>
        public void UpdateStatusBarInfo()
        {
            // The user line is skipped when any link in the chain is null, leaving the previous
            // text in place; the state switch below still reads _DtmInfo without a null check.
            if (this._DtmInfo != null && this._DtmInfo.UserInfo != null && this._DtmInfo.UserInfo.FDTUserInformation != null)
            {
                this.User = this._DtmInfo.UserInfo.FDTUserInformation.UserLevel.ToString();
            }

            // Connecting and disconnecting states change only the communication status and keep
            // the data source of the previous state, so the bar does not flip between dataset and
            // device during the transition.
            switch (this._DtmInfo.StateMachine)
            {
                case DTMState.DEFAULT:
                case DTMState.CONFIGURED:
                case DTMState.PARAMETRIZED:
                case DTMState.INIT_REQUESTED:
                case DTMState.INIT_WAITED:
                case DTMState.ONLINE_PREPARATION:
                case DTMState.QUERY_ONLINE_PREPARATION:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                    this.UpdateDataSourceState("Dataset");
                    break;
                case DTMState.REQ_CONNECT:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Connecting);
                    break;
                case DTMState.CONNECTED:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Connected);
                    this.UpdateDataSourceState("Device");
                    break;
                case DTMState.REQ_DISCONNECT:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Disconnecting);
                    break;
                // Any state not listed, including ones added later, is shown as standby with the
                // dataset as source.
                default:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                    this.UpdateDataSourceState("Dataset");
                    break;
            }

            this.UpdateDtmDatasetState(this._DtmInfo.DtmDataState);
            // Minus one is not a known health code, so the health starts as the not-supported icon
            // and text until a real status arrives.
            this.UpdateDeviceStatus(-1);

            // Every call adds another handler to ActiveEditContextChanged, so calling this method
            // again makes the context handlers run more than once.
            if (this._EditContextManager != null)
            {
                this._EditContextManager.ActiveEditContextChanged += this.ActiveEditContextChanged;
            }
        }

        /// <summary>
        /// Active edit context changed.
        /// </summary>
        /// <param name="oldContext">The old context.</param>
        /// <param name="newContext">The new context.</param>
        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            // The handler is moved from the old context to the new one so that only the active
            // context updates the changes icon.
            if (oldContext != null)
            {
                oldContext.Changed -= this.OnEditContextChanged;
            }

            if (newContext != null)
            {
                newContext.Changed += this.OnEditContextChanged;
            }

            // The field is set after subscribing, so a Changed event raised before this line
            // returns early in OnEditContextChanged because the field is still null or still the
            // old context.
            this._ActiveEditContext = newContext;
        }

        /// <summary>
        /// Gets updated whenever EditContext changes.
        /// </summary>
        private void OnEditContextChanged()
        {
            if (this._ActiveEditContext == null)
            {
                return;
            }

            // Image and property updates must run on the UI thread; calls from other threads are
            // queued with BeginInvoke and do not wait.
            if (this._Dispatcher.CheckAccess())
            {
                // The icon is present only while the active context has unsaved changes and is
                // cleared to null otherwise.
                this.ChangesInDevice = this._ActiveEditContext.HasChanges ? new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/value is changed by user.ico")) : null;
            }
            else
            {
                this._Dispatcher.BeginInvoke(new Action(() => { this.OnEditContextChanged(); }));
            }
        }

        /// <summary>
        /// Update the status bar with communication information
        /// </summary>
        /// <param name="status">Status</param>
        public void UpdateCommunicationStatus(string status)
        {
            // A null or empty status, or a call queued before Dispose, is ignored and leaves the
            // current text and icon unchanged.
            if (string.IsNullOrEmpty(status) || this._Dispatcher == null)
            {
                return;
            }

            if (this._Dispatcher.CheckAccess())
            {
                // Any status other than Connected hides the progress indicator. This assignment
                // runs before CommunicationStatus is overwritten, while the Connected guard can
                // still pass.
                if (status != CommunicationStatusConst.Connected)
                {
                    this.CommunicationInProgress = Visibility.Collapsed;
                }

                // NotConnected is shown as Disconnected, so the NotConnected branch below never
                // matches its own constant.
                this.CommunicationStatus = status == CommunicationStatusConst.NotConnected ? CommunicationStatusConst.Disconnected : status;
                // The icon is chosen from the raw status, not the mapped one. For example,
                // NotConnected picks Disconnected.ico.
                this.CommStatusIcon = this.GetCommStatusIcon(status);
                // These checks run one after another against the current text, so a localized
                // string that happens to equal a later constant would be mapped a second time.
                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Connected))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Connected");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Disconnected))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Disconnected");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Aborted))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Aborted");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Disturbed))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Disturbed");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.InvalidDevice))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_InvalidDevice");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.NotConnected))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_NotConnected");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Standby))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Standby");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Connecting))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Connecting");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Disconnecting))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Disconnecting");
                }

                if (this.CommunicationStatus.Equals(CommunicationStatusConst.Checking))
                {
                    this.CommunicationStatus = status = this._Resources.GetString("Res_Checking");
                }
            }
            else
            {
                // The status is captured by the lambda, so the queued call runs with the same
                // value on the UI thread.
                this._Dispatcher.BeginInvoke(new Action(() => { this.UpdateCommunicationStatus(status); }));
            }
        }

        /// <summary>
        /// Updates the state of the DTM dataset.
        /// </summary>
        /// <param name="state">The state.</param>
        public void UpdateDtmDatasetState(string state)
        {
            // A call queued before Dispose finds no dispatcher and is ignored.
            if (this._Dispatcher == null)
            {
                return;
            }

            if (this._Dispatcher.CheckAccess())
            {
                // The warning icon is shown for every state except all data loaded, including null
                // and unknown states.
                this.InstanceDataSetState = state != DtmDataState.AllDataLoaded ? new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/DataSetUnequalDevice.ico")) : null;
                this.DtmDataSetTooltip = this.GetDtmDatasetString(state);
            }
            else
            {
                this._Dispatcher.BeginInvoke(new Action(() => { this.UpdateDtmDatasetState(state); }));
            }
        }

        /// <summary>
        /// Update Datasource state
        /// </summary>
        /// <param name="datasourceState">Datasource state.</param>
        public void UpdateDataSourceState(string datasourceState)
        {
            // Null or empty, or a call queued before Dispose, is ignored. A value not matched
            // below is shown as raw text with the previous icon kept.
            if (string.IsNullOrEmpty(datasourceState) || this._Dispatcher == null)
            {
                return;
            }

            if (this._Dispatcher.CheckAccess())
            {
                this.DataSourceStatus = datasourceState;

                if (datasourceState.Equals("Dataset"))
                {
                    this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/database.ico"));
                    this.DataSourceStatus = this._Resources.GetString("Res_DataSet");
                }
                else if (datasourceState.Equals("Datasetlocked"))
                {
                    this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Locked.ico"));
                    // A locked data source is labeled as a locked device while connected and as a
                    // locked dataset otherwise.
                    this.DataSourceStatus = this._DtmInfo.StateMachine == DTMState.CONNECTED ? this._Resources.GetString("Res_Devicesetlocked") : this._Resources.GetString("Res_Datasetlocked");
                }
                else if (datasourceState.Equals("Device"))
                {
                    this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device.ico"));
                    this.DataSourceStatus = this._Resources.GetString("Res_Device");
                }
                else if (datasourceState.Equals("Datasetunlocked"))
                {
                    this.DatasourceState = this._DtmInfo.StateMachine == DTMState.CONNECTED ? new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device.ico")) : new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/database.ico"));
                    // These texts are not localized, unlike the other branches.
                    this.DataSourceStatus = this._DtmInfo.StateMachine == DTMState.CONNECTED ? "Device" : "Dataset";
                }
            }
            else
            {
                this._Dispatcher.BeginInvoke(new Action(() => { this.UpdateDataSourceState(datasourceState); }));
            }
        }

        /// <summary>
        /// Updates the device status.
        /// </summary>
        /// <param name="status">The status.</param>
        public void UpdateDeviceStatus(int status)
        {
            // A call queued before Dispose finds no dispatcher and is ignored.
            if (this._Dispatcher == null)
            {
                return;
            }

            if (this._Dispatcher.CheckAccess())
            {
                // Codes 0 to 5 map to a health icon and a localized text. Any other value, such as
                // the minus one used at startup, shows the not-supported text with the passive
                // diagnosis icon.
                switch (status)
                {
                    case 0:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device diagnosis passiv.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_Intermediate");
                        break;
                    case 1:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device failure.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_Failure");
                        break;
                    case 2:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device under test.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_FunctionCheck");
                        break;
                    case 3:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device off specification.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_OutofSpecification");
                        break;
                    case 4:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device maintenance required.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_MaintenanceRequired");
                        break;
                    case 5:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device ok.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_Good");
                        break;
                    default:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/device diagnosis passiv.ico"));
                        this.DeviceHealthTooltip = this._Resources.GetString("Res_NotSupported");
                        break;
                }
            }
            else
            {
                this._Dispatcher.BeginInvoke(new Action(() => { this.UpdateDeviceStatus(status); }));
            }
        }

        /// <summary>
        /// Get Communication Status Icon
        /// </summary>
        /// <param name="status">status</param>
        /// <returns>status Image</returns>
        private ImageSource GetCommStatusIcon(string status)
        {
            // Matching uses the raw, unlocalized status strings. Disturbed, Disconnected and any
            // unknown value fall through to the standby icon.
            switch (status)
            {
                case "Connected":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Connected.ico"));
                case "NotConnected":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Disconnected.ico"));
                case "InvalidDevice":
                case "Aborted":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/DisconnectedDisturbed.ico"));
                case "Checking":
                case "Connecting":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Connecting.ico"));
                case "Disconnecting":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Disconnecting.ico"));
                case "Standby":
                default:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;component/Resources/Standby.ico"));
            }
        }

        /// <summary>
        /// Get DTMDATASET String.
        /// </summary>
        /// <param name="state">DTM state.</param>
        /// <returns>Returns string to be displayed in statusbar.</returns>
        private string GetDtmDatasetString(string state)
        {
            // An unknown or null state shows the same text as the default state.
            switch (state)
            {
                case "default":
                    return this._Resources.GetString("Res_InitialData");
                case "validModified":
                    return this._Resources.GetString("Res_ValidModified");
                case "invalidModified":
                    return this._Resources.GetString("Res_InvalidModified");
                case "allDataLoaded":
                    return this._Resources.GetString("Res_AllDataLoaded");
                case "zombie":
                    return this._Resources.GetString("Res_Zombie");
                default:
                    return this._Resources.GetString("Res_InitialData");
            }
        }

        /// <summary>
        /// Gets the user level.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>User level string</returns>
        private string GetUserLevel(string value)
        {
            switch (value)
            {
                case "planningEngineer":
                    return this._Resources.GetString("Res_PlanningEngineer");
                case "operator":
                    return this._Resources.GetString("Res_Operator");
                case "observer":
                    return this._Resources.GetString("Res_Observer");
                case "maintenance":
                    return this._Resources.GetString("Res_Maintenance");
                case "Administrator":
                    return this._Resources.GetString("Res_Administrator");
                default:
                    return this._Resources.GetString("Res_Administrator");
            }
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
            // Unsubscribing from the manager and the active edit context stops them from keeping
            // this view model alive. With the active context cleared, a Changed event or a queued
            // call that still reaches OnEditContextChanged returns before using the dispatcher.
            if (isDisposable)
            {
                if (this._EditContextManager != null)
                {
                    this._EditContextManager.ActiveEditContextChanged -= this.ActiveEditContextChanged;
                    this._EditContextManager = null;
                }

                if (this._ActiveEditContext != null)
                {
                    this._ActiveEditContext.Changed -= this.OnEditContextChanged;
                    this._ActiveEditContext = null;
                }

                // Image properties are cleared through their setters, so bound views are notified
                // and drop the images.
                this.CommStatusIcon = null;
                this.ChangesInDevice = null;
                this.DirectMode = null;
                this.DeviceHealth = null;
                this.InstanceDataSetState = null;
                this.DatasourceState = null;
                this._DtmInfo = null;
                this._Dispatcher = null;
            }
        }
    }
}

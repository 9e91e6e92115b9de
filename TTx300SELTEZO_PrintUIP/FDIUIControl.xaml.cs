using Fdi.Dtm.Ui;
using System.Windows.Controls;
using System.Windows;
using System;
using uFdiUIP.Core.Log;
using uFdiUIP.Core;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Util;
using uFdiUIP.Service;
using IDPIPackage = uFdiUIP.Core.IDPIPackage;
using ReadSpecifier = uFdiUIP.DataTypes.ReadSpecifier;
using Fdi.DeviceAccess;
using Fdi.Frame;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.Enumerations;
using Fdi;
using System.IO;
using System.Reflection;
using System.Windows.Input;

namespace TTx300SELTEZO_PrintUIP
{
    /// <summary>
    /// Interaction logic for FDIUIControl.xaml
    /// </summary>
    [UIPActivationClassAttribute()]
    public partial class FDIUIControl : UserControl, IDisposable, IDtmUiFunction
    {
        #region Members
        /// <summary>
        /// Stores logger
        /// </summary>
        ILogger _Log;

        /// <summary>
        /// Stores context
        /// </summary>
        Context _Context;

        /// <summary>
        /// Stores standard actions interface.
        /// </summary>
        IStandardActions _StandardActions;

        /// <summary>
        ///  Stores close me callback.
        /// </summary>
        CloseMeRequestHandler _CloseMeRequestCallback;

        /// <summary>
        /// Stores device model
        /// </summary>
        IDeviceModel _DeviceModel;

        /// <summary>
        /// Stores application specific actions.
        /// </summary>
        IApplicationSpecificActions _ApplicationSpecificActions;

        #endregion Members

        #region Properties

        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        public FDIUIControlViewModel ViewModel
        {
            // Returns null whenever DataContext holds anything other than an
            // FDIUIControlViewModel.
            get { return this.DataContext as FDIUIControlViewModel; }
            set { this.DataContext = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// FDIUIControl constructor, called from factory
        /// </summary>
        public FDIUIControl()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion Constructor

        #region Public methods & Interface Implementations

        /// <summary>
        /// Gets the custom actions
        /// </summary>
        public IApplicationSpecificActions CustomActions
        {
            get { return _ApplicationSpecificActions; }
        }

        /// <summary>
        /// Gets the standard actions
        /// </summary>
        public IStandardActions StandardActions
        {
            get { return _StandardActions; }
        }

        public String SystemGuiLabel { get; set; }

        public TraceEventTypes TraceLevel
        {
            get;
            set;
        }


        /// <summary>
        /// Start asynchronous process which closes and release DTM.
        /// </summary>
        /// <param name="progress">Pointer to an Progress function.</param>
        /// <param name="callback">Reference to an optional Callback function to be called when the Close method has completed. If null, no Callback function is executed.</param>
        /// <param name="asyncState">User-provided object that distinguishes this particular asynchronous write request from other requests.</param>
        /// <returns>The Begin method returns an IAsyncResult that represents the Start method's asynchronous status.</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var asyncOperation = new DpiAsyncOperation(callback, asyncState);
            Action notifyAsyncOperationComplete = () =>
            {
                // This path is taken when Close runs before Init has created a device model, or
                // after Dispose. It signals completion without touching communication.
                if(_DeviceModel == null)
                {
                    asyncOperation.Complete();
                    return;
                }

                //Disables the communication and issues the default commands
                _DeviceModel.DisableCommunication();

                asyncOperation.Complete();
            };

            // The delegate's BeginInvoke runs the lambda on a thread-pool thread and returns at
            // once. The caller waits on asyncOperation, which the lambda completes, not on the
            // delegate's own result.
            notifyAsyncOperationComplete.BeginInvoke(null, null);


            return asyncOperation;
        }

        /// <summary>
        /// Handles end command of close asynchronous method
        /// </summary>
        /// <param name="asyncResult">Status of then the Begin method's asynchronous status.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            // A result from another source is ignored and nothing is disposed.
            var dpiAsyncOperation = asyncResult as DpiAsyncOperation;
            if (null == dpiAsyncOperation)
            {
                return;
            }

            // Blocks until the close work has called Complete. Dispose must not run before that,
            // or the device model could be released while communication is still being disabled.
            dpiAsyncOperation.AsyncWaitHandle.WaitOne();
            this.Dispose();
        }

        /// <summary>
        /// Initialize method, it is called during start of DTM Ui.
        /// </summary>
        /// <param name="deviceAccess">Pointer to DeviceAccess object.</param>
        /// <param name="frame">Pointer to Frame object.</param>
        /// <param name="closeMeRequestCallback">Delegate function to call when UIP requests to be closed.</param>
        /// <param name="context">The user interface usage context.</param>
        /// <param name="currentCountry">Holds information about the user's country setting.</param>
        /// <param name="currentCulture">Contains information about the user's culture setting.</param>
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, System.Globalization.RegionInfo currentCountry, System.Globalization.CultureInfo currentCulture)
        {
            _CloseMeRequestCallback = closeMeRequestCallback;
            _Context = context;

            //Initializes the logger for TTx300SELTEZO_PrintUIP
            InitializeLogger();

            FdiDeviceModel fdiDeviceModel = new FdiDeviceModel(deviceAccess, _Log, frame);
            object status = null;

            try
            {
                DpiList<ReadSpecifier> uidHexValues = new DpiList<ReadSpecifier>();
                ReadSpecifier readSpec = new ReadSpecifier("/ParameterSet/tag/UID");
                uidHexValues.Add(readSpec);
                status = fdiDeviceModel.CheckDeviceAccess(uidHexValues);
            }
            catch (Exception ex)
            {
                _Log?.Write(LogLevel.Error, $"FDIUIControl::Init: device access check failed: {ex.Message}");
            }

            // Status stays null when CheckDeviceAccess throws, because the exception is only
            // logged. A null result or an empty string both count as an unreachable device, and the
            // UI then closes instead of building the view.
            if (status == null || string.IsNullOrEmpty(status.ToString()))
            {
                // The device model gives the blocked message in the user's language; the close
                // below disposes it.
                _DeviceModel = DeviceFactory.CreateDeviceModel((uint)currentCulture.LCID, "TTx300SELTEZO_PrintUIP", GetPackageAssemblyInfo(), null, new FdiFrameUiServices(frame, _Log), fdiDeviceModel);
                if ((_DeviceModel != null) && (_DeviceModel.ResourceProvider != null))
                {
                    string message = _DeviceModel.ResourceProvider.GetString("res_UIPblocked");

                    frame.FrameUi.ShowMessageBox(message);
                }

                // The close runs on a thread-pool thread. EndClose blocks until that work
                // completes and then disposes this control, so communication is disabled before
                // any resources are released.
                IAsyncResult result = BeginClose(progressInfo => { }, null, null);

                EndClose(result);

                // The host is asked to close this UIP; the rest of the application goes on.
                _CloseMeRequestCallback();
            }
            else
            {
                FdiFrameUiServices frameService = new FdiFrameUiServices(frame, _Log);

                AssemblyPackageInformation assemblyInfo = GetPackageAssemblyInfo();
                // The LCID is passed as uint to select the resource language, so currentCulture
                // must not be null here.
                _DeviceModel = DeviceFactory.CreateDeviceModel((uint)currentCulture.LCID, "TTx300SELTEZO_PrintUIP", assemblyInfo, null, frameService, fdiDeviceModel);

                // Invoke is synchronous, so Initialize has finished on the control's dispatcher
                // thread before the view model below is built from the device model.
                Dispatcher.Invoke(new Action(() =>
                {
                    _DeviceModel.Initialize();
                }));

                IDPIPackage dpiPackage = new DPIPackage(assemblyInfo, _Log);
                TypeLoader typeLoader = new TypeLoader(dpiPackage, _Log);

                this.SystemGuiLabel = "TTx300SELTEZO_PrintUIP";

                ViewModel = new FDIUIControlViewModel(_Context, frame, assemblyInfo, _Log, typeLoader, deviceAccess, fdiDeviceModel, _DeviceModel);
                
                // Without a resource provider the buttons and group box keep no text.
                if ((_DeviceModel != null) && (_DeviceModel.ResourceProvider != null))
                {
                    this.btnPrintDeviceConfig.Content = _DeviceModel.ResourceProvider.GetString("res_printDeviceconfig");
                    this.btnLoadDeviceConfig.Content = _DeviceModel.ResourceProvider.GetString("res_loadDeviceconfig");
                    this.grpboxLogs.Header = _DeviceModel.ResourceProvider.GetString("res_logs");
                    this.btnSave.Content = _DeviceModel.ResourceProvider.GetString("res_save");
                    this.btnSave.ToolTip = _DeviceModel.ResourceProvider.GetString("res_savelogs");
                    this.btnClear.Content = _DeviceModel.ResourceProvider.GetString("res_clearlogs");
                    this.btnClear.ToolTip = _DeviceModel.ResourceProvider.GetString("res_clearlogs");
                    this.btnPrintDeviceConfig.ToolTip = _DeviceModel.ResourceProvider.GetString("res_printReport");
                    this.btnLoadDeviceConfig.ToolTip = _DeviceModel.ResourceProvider.GetString("res_LoadFromDevice");
                }
            }
        }

        /// <summary>
        /// Initializes the logger for TTx300SELTEZO_PrintUIP
        /// </summary>
        private void InitializeLogger()
        {
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

            if (string.IsNullOrEmpty(path))
            {
                // With no directory the logger is never created, and _Log stays null for every
                // object built in Init.
                return;
            }

            if (path.Contains(@"file:\"))
            {
                path = path.Replace(@"file:\", "");
            }

            //strLogConfigFilePath contains logConfig.xml path
            string strLogConfigFilePath = Path.Combine(path, "logConfig.xml");

            _Log = new Logger("TTx300SELTEZO_PrintUIP", appDataFolder, strLogConfigFilePath);
        }

        private AssemblyPackageInformation GetPackageAssemblyInfo()
        {
            // The package folder comes from Location, while the log configuration above is found
            // through CodeBase.
            return new AssemblyPackageInformation("TTx300SELTEZO_PrintUIP",
                                                  "1.0.2.0",
                                                  "3820F0CB06D2D3D1",
                                                  Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }
        #endregion Public methods & Interface Implementations

        #region IDisposable members

        /// <summary>
        /// Method to release all resources used.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The actual Dispose() method that performs the specific implementation.
        /// </summary>
        /// <param name="isDispose">Flag asking specifically to dispose the object.</param>
        private void Dispose(bool isDispose)
        {
            // Only the true branch releases anything. There is no finalizer, so the false branch
            // is never reached.
            if (isDispose)
            {
                if (null != _DeviceModel)
                {
                    // The device model is released before the view model that also holds it.
                    _DeviceModel.Dispose();
                    _DeviceModel = null;
                }

                if (null != ViewModel)
                {
                    ViewModel.Dispose();
                    // Setting ViewModel to null clears DataContext, which detaches the view's
                    // bindings.
                    ViewModel = null;
                }

                _ApplicationSpecificActions = null;
                _StandardActions = null;
                _Log = null;
            }
        }
        #endregion IDisposable members

        private void lstDeviceParameter_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //Delta = It is multiple of 120, if scrolled up is positive number

            if (e.Delta < 0)
            {
                // Each wheel event scrolls exactly one line in its direction, whatever the size of
                // Delta. A Delta of zero scrolls up.
                lstDeviceParameterScrollViewer.LineDown();
            }
            else
            {
                lstDeviceParameterScrollViewer.LineUp();
            }
        }
    }
}

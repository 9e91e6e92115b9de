using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fdi.DeviceAccess;
using Fdi.Dtm.Ui;
using Fdi.Frame;
using uFdiUIP.Core;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using Fdi;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.Enumerations;
using uFdiUIP.Service;

namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// FDI interface for UIP
    /// </summary>
    [UIPActivationClass]
    public partial class FDIUIControl : UserControl, IDtmUiFunction
    {
        #region Private Variables
        private Context _Context;
        private ILogger _Log;
        private IStandardActions _StandardActions;
        private IDeviceModel _DeviceModel;
        private CloseMeRequestHandler _CloseMeRequestCallback;
        private IApplicationSpecificActions _ApplicationSpecificActions;

        #endregion

        #region Properties

        public FDIUIControlViewModel ViewModel
        {
            // This returns null until Init assigns a view model, and the checkbox handler depends
            // on that assignment.
            get { return DataContext as FDIUIControlViewModel; }
            set { DataContext = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor 
        /// </summary>
        public FDIUIControl()
        {
            InitializeComponent();
        }
        #endregion

        #region IDtmUiFunction implementation
        /// <summary>
        ///  ICP device custom activities.
        /// </summary>
        public IApplicationSpecificActions CustomActions
        {
            get { return _ApplicationSpecificActions; }
        }
        /// <summary>
        /// Standard device activities.
        /// </summary>
        public IStandardActions StandardActions
        {
            get { return _StandardActions; }
        }
        /// <summary>
        /// Method to close the UIP safely
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            // The returned operation completes only after DisableCommunication has returned, or
            // right away when no device model was created.
            var asyncOperation = new DpiAsyncOperation(callback, asyncState);
            var disableCommunication = new Action(() =>
            {
                if (_DeviceModel != null)
                {
                    _DeviceModel.DisableCommunication();
                }

                asyncOperation.Complete();
            });

            // DisableCommunication runs on a thread-pool thread, so BeginClose returns without
            // waiting for the device.
            disableCommunication.BeginInvoke(null, null);

            return asyncOperation;
        }

        /// <summary>
        /// Waits until the close operation has finished and disposes the UIP
        /// </summary>
        /// <param name="asyncResult">Result returned by BeginClose</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            var asyncOperation = asyncResult as DpiAsyncOperation;
            if (asyncOperation != null)
            {
                // Dispose follows the wait, so the device model is never disposed while
                // DisableCommunication is still running. A result that is not a DpiAsyncOperation
                // is ignored and nothing is disposed.
                asyncOperation.AsyncWaitHandle.WaitOne();
                Dispose();
            }
        }
       
        /// <summary>
        /// Label for SystemUI
        /// </summary>
        public string SystemGuiLabel { get; set; }
        /// <summary>
        /// Trace level
        /// </summary>
        public TraceEventTypes TraceLevel { get; set; }

        /// <summary>
        /// Dispose of UIP
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// This method is called when UIP is loaded
        /// </summary>
        /// <param name="deviceAccess">IDeviceAccess pointer of Standard Frame Library</param>
        /// <param name="frame">FDI Frame</param>
        /// <param name="closeMeRequestCallback">CloseMeRequestHandler</param>
        /// <param name="context">Context</param>
        /// <param name="currentCountry"> RegionInfo</param>
        /// <param name="currentCulture">CultureInfo </param>
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, RegionInfo currentCountry, CultureInfo currentCulture)
        {
            _CloseMeRequestCallback = closeMeRequestCallback;
            _Context = context;
            InitializeLogger();
            var fdiDeviceModel = new FdiDeviceModel(deviceAccess, _Log, frame);
            object uid = null;
            // Reading the tag UID through CheckDeviceAccess tests whether this instance can reach
            // the device before any device model or view model is built.
            try
            {
                var identificationRead = new DpiList<ReadSpecifier>();
                var read = new ReadSpecifier("/ParameterSet/tag/UID");
                identificationRead.Add(read);
                uid = fdiDeviceModel.CheckDeviceAccess(identificationRead);
            }
            catch (Exception ex)
            {
                _Log?.Write(LogLevel.Error, $"FDIUIControl::Init: device access check failed: {ex.Message}");
            }
            // A null or empty UID is taken to mean another open instance holds the device, so this
            // instance refuses to start. Any exception from the read is logged, leaves uid null and
            // is treated the same way.
            if (uid == null || string.IsNullOrEmpty(uid.ToString()))
            {
                frame.FrameUi.ShowMessageBox("Usage of this UIP have been blocked by another opened UIP, Close the other UIP to get access");
                // The close runs synchronously here: EndClose blocks until communication is
                // disabled and then disposes this control. The progress callback ignores all
                // reports.
                var operation = BeginClose(progressInfo =>
                {
                }, null, null);
                EndClose(operation);

                // The host is asked to close this UIP; the rest of the application goes on.
                _CloseMeRequestCallback();

            }
            else
            {
                var frameUiService = new FdiFrameUiServices(frame, _Log);
                var packageInformation = GetPackageAssemblyInfo();
                _DeviceModel = DeviceFactory.CreateDeviceModel((uint)currentCulture.LCID, "TTx300SELTEZO_ImportExportUIP", packageInformation, null, frameUiService, fdiDeviceModel);
                // Initialize runs synchronously on this control's dispatcher thread, so it has
                // finished before the view model is built.
                Dispatcher.Invoke(new Action(() => { _DeviceModel.Initialize(); }));
                var dpiPackage = new DPIPackage(packageInformation, _Log);
                var typeLoader = new TypeLoader(dpiPackage, _Log);
                ViewModel = new FDIUIControlViewModel(_Context, frame, packageInformation, _Log, typeLoader, deviceAccess,fdiDeviceModel, _DeviceModel);
                // Without a resource provider, none of the captions or tooltips are set and the
                // controls keep their XAML defaults.
                if (_DeviceModel != null && _DeviceModel.ResourceProvider != null)
                {
                    tabExportDeviceConfigurations.Header = _DeviceModel.ResourceProvider.GetString("res_exportDeviceconfig");
                    tabConfigurationView.Header = _DeviceModel.ResourceProvider.GetString("res_importDeviceconfig");
                    btnLoadDevice.Content = _DeviceModel.ResourceProvider.GetString("res_readfromDevice");
                    lblExportConfigFilePath.Content = _DeviceModel.ResourceProvider.GetString("res_exportConfigFilePath");
                    btnExport.Content = _DeviceModel.ResourceProvider.GetString("res_export");
                    grpboxLogs.Header = _DeviceModel.ResourceProvider.GetString("res_logs");
                    btnSave.Content = _DeviceModel.ResourceProvider.GetString("res_save");
                    btnClear.Content = _DeviceModel.ResourceProvider.GetString("res_clear");
                    lblSaveConfigFilePath.Content = _DeviceModel.ResourceProvider.GetString("res_savedConfigFilePath");
                    btnDumpConfig.Content = _DeviceModel.ResourceProvider.GetString("res_sendtoDevice");
                    txtblockReloadSaved.Text = _DeviceModel.ResourceProvider.GetString("res_reloadsavedconfig");
                    ImportgrpboxLogs.Header = _DeviceModel.ResourceProvider.GetString("res_logs");
                    ImportbtnSave.Content = _DeviceModel.ResourceProvider.GetString("res_save");
                    ImportbtnClear.Content = _DeviceModel.ResourceProvider.GetString("res_clear");
                    tabCompare.Header = _DeviceModel.ResourceProvider.GetString("res_compareparameter");
                    btnLoadDevice.ToolTip = _DeviceModel.ResourceProvider.GetString("res_ReadFromDeviceToolTip");
                    btnExport.ToolTip = _DeviceModel.ResourceProvider.GetString("res_ExportToolTip");
                    btnSave.ToolTip = _DeviceModel.ResourceProvider.GetString("res_savelogs");
                    btnClear.ToolTip = _DeviceModel.ResourceProvider.GetString("res_clearlogs");
                    btnBrowse.ToolTip = _DeviceModel.ResourceProvider.GetString("res_browse");
                    btnDumpConfig.ToolTip = _DeviceModel.ResourceProvider.GetString("res_SendToDevice");
                    btnSendDataBrowse.ToolTip = _DeviceModel.ResourceProvider.GetString("res_browse");
                    ImportbtnSave.ToolTip = _DeviceModel.ResourceProvider.GetString("res_savelogs");
                    ImportbtnClear.ToolTip = _DeviceModel.ResourceProvider.GetString("res_clearlogs");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes Logger object for UIP component
        /// </summary>
        private void InitializeLogger()
        {
            string folderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

            if (string.IsNullOrEmpty(assemblyLocation))
            {
                // When there is no location, no logger is created and _Log stays null for every
                // later use in Init.
                return;
            }

            // CodeBase is a file URI, and GetDirectoryName turns it into a "file:\" path. The
            // prefix is stripped so that Path.Combine gives a usable file path.
            if (assemblyLocation.Contains("file:\\"))
            {
                assemblyLocation = assemblyLocation.Replace("file:\\", "");
            }

            string configFilePath = Path.Combine(assemblyLocation, "logConfig.xml");
            _Log = new Logger("TTx300SELTEZO_ImportExportUIP", folderPath, configFilePath);
        }

        /// <summary>
        /// Build PackageInformation object
        /// </summary>
        /// <returns>AssemblyPackageInformation</returns>
        private AssemblyPackageInformation GetPackageAssemblyInfo()
        {
            // Unlike the logger, the package directory comes from Location, which is already a
            // plain file path.
            return new AssemblyPackageInformation("TTx300SELTEZO_ImportExportUIP", "1.0.2.0",
                "1D0FABC0428E8C75", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }
        /// <summary>
        /// Method to handle the check box events for selecting import and export parameters
        /// </summary>
        /// <param name="sender">CheckBox</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CheckBoxItemParameter_Checked(object sender, RoutedEventArgs e)
        {
            // Every group is recalculated, not only the one holding the clicked checkbox. An empty
            // group counts as all selected, so its CheckAll becomes true.
            foreach (var group in ViewModel.ParameterGroups)
            {
                if (group.ImportExportParameters.All(all=>all.Selected == true))
                {
                    group.CheckAll = true;
                }
                else
                {
                    if (group.ImportExportParameters.All(all => all.Selected == false))
                    {
                        group.CheckAll = false;
                    }
                    else
                    {
                        // Null is the indeterminate state for a group in which only some
                        // parameters are selected.
                        group.CheckAll = null;
                    }
                    
                }
            }
        }

        /// <summary>
        /// To Disable copying of value in Datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyBoardKeyDown(object sender, KeyEventArgs e)
        {
            // This runs on PreviewKeyDown, so Ctrl+C and any Ctrl key press are consumed before
            // the grid sees them. The letter C alone can still be typed in the grid.
            if ((e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) != 0) || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Method to dispose objects
        /// </summary>
        /// <param name="isDispose">Bolean</param>
        private void Dispose(bool isDispose)
        {
            if (isDispose)
            {
                if (_DeviceModel != null)
                {
                    _DeviceModel.Dispose();
                    // Clearing the reference makes a second Dispose call skip the device model.
                    _DeviceModel = null;
                }

                _ApplicationSpecificActions = null;
                _StandardActions = null;
                _Log = null;
            }
        }
        #endregion
}
}

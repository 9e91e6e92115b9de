/*
 * Shows an About page for a device package. The constructor picks a string table from the DTM's
 * language, reads the package instance description through the UI connector and deserializes it,
 * loads a theme, and then fills the XAML controls with DTM and device details. The view is its own
 * DataContext, so its properties (close text, device icon, identification header and names) feed
 * the XAML bindings. Icons and logos are looked up as files under the package folder in the DTM's
 * application data path. Close requests are forwarded to Close subscribers, and Dispose drops
 * those subscribers along with the other held references.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using uDTM.Common;
using uDTM.Core2;
using uDTMBase.Common;
using uFdiDtm.Common.Utility;
using uFdiDtm.DeviceUI;
using uFdiDtm.DeviceUI.ViewModel;
using DTMTTx300NSELTEZO.Ui.ViewModel;
using System.ComponentModel;
using System.Linq;
using uFdiDtm.Common;
using uFdiDtm.Status;


namespace DTMTTx300NSELTEZO.Ui.View
{
    public partial class AboutView : UserControl, IDeviceUIView, IDisposable, INotifyPropertyChanged
    {
        #region Private Members

        private DeviceIdentificationHeaderViewModel _IdentificationHeader = null;
        protected IUDtmUIConnector2 _UDTMUIConnector;
        private string _ManufacturerLogo;
        private string _DeviceLogo;
        private string _DeviceInfoIcon;
        private UiDmsHandler _UiDmsHandler;
        private readonly string _CloseText;
        private ResourceManager _Resources;
        private string _IdentificationDeviceName;
        private string _IdentificationDescription;
        private ILogger _Log = null;
        private DtmInfo _DtmInfo;
        private CloseEventDelegate _OnClose;

        #endregion

        #region Public Properties

        /// <summary>
        /// Replaced with a new object in OnLoadDeviceDetail. Like DeviceInfoIcon, its setter raises
        /// no PropertyChanged, unlike the two identification strings below.
        /// </summary>
        public DeviceIdentificationHeaderViewModel IdentificationHeader
        {
            get { return _IdentificationHeader; }
            set { _IdentificationHeader = value; }
        }

        public string DeviceInfoIcon
        {
            get { return _DeviceInfoIcon; }
            set { _DeviceInfoIcon = value; }
        }
        /// <summary>
        /// Read once in the constructor from the culture-specific string table and has no setter,
        /// so it keeps the language chosen at construction.
        /// </summary>
        public string CloseText
        {
            get { return _CloseText; }
        }
        public string IdentificationDeviceName
        {
            get { return _IdentificationDeviceName; }
            set
            {
                _IdentificationDeviceName = value;
                // OnLoadDeviceDetail assigns this after InitializeComponent has created the
                // bindings, and the notification lets those bindings pick up the value.
                OnPropertyChanged("IdentificationDeviceName");
            }
        }
        public string IdentificationDescription
        {
            get { return _IdentificationDescription; }
            set
            {
                _IdentificationDescription = value;
                OnPropertyChanged("IdentificationDescription");
            }
        }
        #endregion
        #region EventHandlers

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handlers are stored in _OnClose. OnCancel invokes them, and Dispose clears them all at
        /// once.
        /// </summary>
        public event CloseEventDelegate Close
        {
            add { _OnClose += value; }
            remove { _OnClose -= value; }
        }

        #endregion

        private string _InvokeId = string.Empty;
        #region Constructors

        public AboutView(ILogger log, DtmInfo dtmInfo, IUDtmUIConnector2 dtmUIConnector)
        {
            // The language ID is converted to an LCID, so 1031 gives de-DE and therefore the
            // Resources-DE table. CultureInfo.GetCultureInfo throws for an unknown LCID, and this
            // line is outside any try block, so that exception leaves the constructor.
            _Resources = GetResourceManager(System.Globalization.CultureInfo.GetCultureInfo(Convert.ToInt32(dtmInfo.LanguageID)));
            _CloseText = _Resources.GetString("Res_Close");
            _DtmInfo = dtmInfo;
            _Log = log;
            //To Get DTM Package PackageInfoInstance
            string packageInstanceXml = dtmUIConnector.GetPackageInstanceInfo();
            // The early return sits inside the logger check, so it is taken only when a logger was
            // supplied. When taken, construction stops before the theme, DataContext and
            // InitializeComponent, so no XAML controls are created.
            if (string.IsNullOrEmpty(packageInstanceXml) && _Log != null)
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, PackageInstanceInfo is null or invalid");
                return;
            }
            //To deserialize packagInstanceXml into  packageInfo
            PackageInfo packageInfo = uFdiDtm.Common.Utility.DataContractSerializer<PackageInfo>.Deserialize(packageInstanceXml);
            // Follows the same pattern as above: with a logger present, a description that cannot
            // be deserialized ends construction here, before any controls exist.
            if (packageInfo == null && _Log != null)
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, unbale to deserialize PackageInstanceInfo");
                return;
            }
            try
            {
                #region Theme Handling
                string[] files;
                string selectedTheme = string.Empty;
                ResourceDictionary overrides = new ResourceDictionary();

                //Applying Theme
                string current_Theme_Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // With a Theme folder beside this assembly that holds at least one file, the first
                // file whose extension is exactly ".xaml" is merged on top of the current
                // resources. The extension match is case-sensitive. If the folder has files but
                // none match, nothing is added. An empty or missing folder clears Resources and
                // loads the built-in standard theme.
                if (Directory.Exists(Path.Combine(current_Theme_Path, "Theme")))
                {
                    files = Directory.GetFiles(Path.Combine(current_Theme_Path, @"Theme" + @"\"));
                    if (files.Count() != 0)
                    {
                        // FirstOrDefault yields null when nothing matches, which the next check
                        // turns into no theme change. Directory.GetFiles does not guarantee order,
                        // so which of several .xaml files wins is not fixed.
                        selectedTheme = files.Where(package => Path.GetExtension(package).Equals(".xaml")).FirstOrDefault();

                        if (!string.IsNullOrEmpty(selectedTheme))
                        {
                            // The full file path is used as an absolute URI, so the dictionary is
                            // loaded from disk rather than from the assembly.
                            overrides.Source = new Uri(selectedTheme, UriKind.Absolute);
                            Resources.MergedDictionaries.Add(overrides);
                        }
                    }
                    else
                    {
                        // Resources is cleared first so the standard theme replaces any resources
                        // already on the control instead of being added to them.
                        Resources.Clear();
                        Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;Component/Theme/StandardTheme.xaml") });

                    }
                }
                else
                {
                    Resources.Clear();
                    //If Theme Folder not present Use Default Theme
                    Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/DTMTTx300NSELTEZO.Ui;Component/Theme/StandardTheme.xaml") });
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A theme that fails to load is only logged, so the view is still initialized
                // below with the resources it already has.
                _Log.Exception($"AboutView::Error in loading Theme File: {ex.Message} ", ex);
            }

            try
            {
                // This is set before InitializeComponent, so bindings created there resolve
                // against this instance. DeviceInfoIcon is also assigned before the controls
                // exist.
                DataContext = this;

                string pkgDir = Path.Combine(_DtmInfo.AppDataPath, "Package");
                // Load Device Information.
                if (File.Exists(Path.Combine(pkgDir, packageInfo.CatalogItem.PackageId + "\\\\" + "Resources" + "\\\\" + "Device" + ".png")))
                {
                    DeviceInfoIcon = Path.Combine(pkgDir, packageInfo.CatalogItem.PackageId + "\\\\" + "Resources" + "\\\\" + "Device" + ".png");
                }
                else if (File.Exists(Path.Combine(pkgDir, packageInfo.CatalogItem.PackageId + "\\\\" + "Resources" + "\\\\" + "Device" + ".jpg")))
                {
                    DeviceInfoIcon = Path.Combine(pkgDir, packageInfo.CatalogItem.PackageId + "\\\\" + "Resources" + "\\\\" + "Device" + ".jpg");
                }
                //To Initialize controls in xaml page
                InitializeComponent();
                // Must follow InitializeComponent because it writes to the named controls created
                // there.
                OnLoadDeviceDetail(dtmInfo, packageInfo);

            }
            catch (Exception ex)
            {
                // This catch covers the icon lookup, InitializeComponent and OnLoadDeviceDetail.
                _Log.Exception($"AboutView::Error in loading the view: {ex.Message} ", ex);
            }
        }

        /// <summary>
        /// Compares the culture name exactly against eight cultures and returns a new
        /// ResourceManager for the matching embedded string table in this assembly. Any other name,
        /// including a regional variant such as de-AT or the neutral de, falls back to the English
        /// table. A fresh manager is built on every call.
        /// </summary>
        internal static ResourceManager GetResourceManager(CultureInfo culture)
        {

            if (culture.Name == "en-US")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
            }

            if (culture.Name == "ru-RU")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-RU", typeof(AboutView).Assembly);
            }
            if (culture.Name == "zh-CN")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-ZH", typeof(AboutView).Assembly);
            }

            if (culture.Name == "fr-FR")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-FR", typeof(AboutView).Assembly);
            }
            if (culture.Name == "de-DE")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-DE", typeof(AboutView).Assembly);
            }
            if (culture.Name == "es-ES")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-ES", typeof(AboutView).Assembly);
            }
            if (culture.Name == "it-IT")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-IT", typeof(AboutView).Assembly);
            }
            if (culture.Name == "ja-JP")
            {
                return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-JA", typeof(AboutView).Assembly);
            }

            return new ResourceManager("DTMTTx300NSELTEZO.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method to Load DTM and Device details in About page to get the respective DTM and Device information
        /// </summary>
        /// <param name="dtmInfo"></param>
        /// <param name="packageInfo"></param>
        private void OnLoadDeviceDetail(DtmInfo dtmInfo, PackageInfo packageInfo)
        {
            // Labels come from the string table chosen in the constructor.
            // ResourceManager.GetString returns null for a key it cannot find, which leaves that
            // label empty.
            grp_DTMInformation.Header = _Resources.GetString("Res_DTM_Information");
            grp_DeviceInformation.Header = _Resources.GetString("Res_Device_Information");
            txt_Vendor.Text = _Resources.GetString("Res_Vendor");
            txt_DtmVersion.Text = _Resources.GetString("Res_DTM_Version");
            txt_Date.Text = _Resources.GetString("Res_Date");
            txt_FDTVersion.Text = _Resources.GetString("Res_FDT_Version");
            txt_DeviceName.Text = _Resources.GetString("Res_Device_Name");
            tb_Version.Text = _Resources.GetString("Res_Version");
            txt_DtmVendor.Text = _Resources.GetString("Res_Vendor");
            IdentificationDeviceName = _Resources.GetString("Res_Device_Name");
            IdentificationDescription = _Resources.GetString("Res_Description");
            // Device name, device version, DTM version and FDT version are fixed strings here,
            // while vendor and date come from dtmInfo. The date is written as a four-digit year,
            // month and day joined by hyphens.
            tb_DeviceName.Text = "TTx300-N-NINVA HART";
            tb_Vendor.Text = dtmInfo.VendorName;
            tb_DeviceVersion.Text = "3";
            tb_DtmVendorName.Text = dtmInfo.VendorName;
            tb_DtmDate.Text = dtmInfo.Date.ToString("yyyy-MM-dd");
            tb_DtmVersion.Text = "07.03.01";
            tb_FdtVersion.Text = "1.2";
            //To Check null condition for Dtm information and assigning respectively
            if (dtmInfo != null)
            {
                // Holds the DTM name and descriptor. Its icons and license type are filled in
                // below only when the matching files or instance info exist.
                IdentificationHeader = new DeviceIdentificationHeaderViewModel
                {
                    DeviceName = dtmInfo.Name,
                    Description = dtmInfo.Descriptor
                };

                // This directory string ends in a separator, and the file paths below are built by
                // interpolation onto it. It reads the _DtmInfo field, which the constructor set to
                // the same object passed here as dtmInfo.
                string pkgDir = Path.Combine(_DtmInfo.AppDataPath, @"Package\");
                // The device icon is accepted only as Device.ico, while the manufacturer logo
                // tries Manufacturer.png before Manufacturer.jpg. A missing file leaves that
                // header property unset.
                if (File.Exists($"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Device.ico"))
                {
                    IdentificationHeader.DeviceIcon = $"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Device.ico";
                }
                if (File.Exists($"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Manufacturer.png"))
                {
                    IdentificationHeader.ManufactureIcon = $"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Manufacturer.png";
                }
                else if (File.Exists($"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Manufacturer.jpg"))
                {
                    IdentificationHeader.ManufactureIcon = $"{pkgDir}{packageInfo.CatalogItem.PackageId}\\Resources\\Manufacturer.jpg";
                }
                if (packageInfo != null && packageInfo.InstanceInfo != null)
                {
                    //To set required license type depend based on LicenseType from packageInfo
                    IdentificationHeader.LicenseType = packageInfo.InstanceInfo.LicenseType;
                }

                // The null-conditional chain makes missing package or instance info compare as not
                // Trial, so the trial notice is shown only for an actual Trial license.
                if (packageInfo?.InstanceInfo?.LicenseType == LicenseType.Trial)
                {
                    //To Enable Trial Version Text Block in UI 
                    TrailLicenseStack.Visibility = Visibility.Visible;
                }
            }
            _Log.Info("AboutView (-) OnLoadDeviceDetail");
        }
        #endregion

        #region IDeviceUIView

        /// <summary>
        /// All loading happens in the constructor. Initialize and PrepareToRelease therefore report
        /// success unconditionally, and the other host callbacks do nothing.
        /// </summary>
        public bool Initialize()
        {
            return true;
        }

        public void OnOnlineStateChanged(bool state)
        {
            //Do nothing for now
        }

        public void Refresh()
        { }

        public bool PrepareToRelease()
        {
            return true;
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Runs the cleanup in Dispose(bool) with true, then calls GC.SuppressFinalize.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the device image, disposes the DMS handler when one exists, and drops the held
        /// references. Clearing _OnClose means OnCancel does nothing afterwards. A second call
        /// finds these fields already null and only reassigns nulls.
        /// </summary>
        protected void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (Img_Device != null)
                {
                    if (Img_Device.Source != null)
                    {
                        Img_Device.Source = null;
                    }

                    Img_Device = null;
                }
                if (_UiDmsHandler != null)
                {
                    _UiDmsHandler.Dispose();
                    _UiDmsHandler = null;
                }
                _IdentificationHeader = null;
                _UDTMUIConnector = null;
                _DtmInfo = null;
                _OnClose = null;
                _Log = null;
            }
        }
        #endregion

        /// <summary>
        /// Raises Close to every subscriber with no arguments. With no subscribers, or after
        /// Dispose, it does nothing.
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            if (_OnClose != null)
            {
                _OnClose();
            }
        }

        /// <summary>
        /// Builds the manual's path from the common application data folder, a fixed folder chain
        /// and a fixed package folder. It does not use the AppDataPath or package id used elsewhere
        /// in this view. If the PDF is absent, the click does nothing.
        /// </summary>
        private void HelpButtonClick(object sender, RoutedEventArgs e)
        {
            string pkgDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                         "DRAVEVIO Industrial IT\\Engineer IT\\DTM\\DRAVEVIO DTM700\\DTM TTx300-N-NINVA HART\\Package\\");

            string pkgDirPackageId = Path.Combine(pkgDir, "41c48ad9-14dd-4d79-90ca-e1c564f94b87");
            string pkgDirUI = Path.Combine(pkgDirPackageId, "fdipackage");
            string pkgDirUIResources = Path.Combine(pkgDirUI, "attachments");
            string pkgDirUIHelp = Path.Combine(pkgDirUIResources, "OI_TSP341-N_EN_A01.pdf");
            if (File.Exists(pkgDirUIHelp))
            {
                Process.Start(pkgDirUIHelp);
            }
        }
    }
}

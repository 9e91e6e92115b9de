// Stand-in for the programs that load this DTM: the FDT frame application with the DTM framework,
// which shows the DTM UI, and an FDI host, which opens the UIPs. It does their part and no more:
// it builds what they hand in, creates the project's classes and shows them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DTMTTx300NSELTEZO.Ui.View;
using DTMTTx300NSELTEZO.Ui.ViewModel;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.Dtm.Ui;
using Fdi.Frame;
using uDTM.Common;
using uDTM.Core2;
using uDTM.DataTypes;
using uDTMBase.Common;
using uFdiDtm.Common;
using uFdiDtm.DeviceUI.Model;
using uFdiDtm.DeviceUI.ViewModel;
using uFdiDtm.Status;

namespace Host
{
    public partial class MainWindow : Window
    {
        private const string TagPath = "/ParameterSet/tag/Tag";
        private readonly ILogger _Log = new TraceLogger();
        private readonly DtmInfo _DtmInfo;
        private readonly DeviceUiHostViewModel _DeviceUiHost = new DeviceUiHostViewModel();
        private readonly DtmUiViewModel _ViewModel;

        /// <summary>
        /// The one device that the DTM UI edits and the UIPs read; one user at a time holds it.
        /// </summary>
        private readonly Device _Device = new Device { Values = { { "/ParameterSet/tag/UID", "0x3A41F7" }, { TagPath, "TT-1" } } };

        /// <param name="languageId">The numeric culture id that the DTM UI uses.</param>
        public MainWindow(string languageId)
        {
            this._DtmInfo = new DtmInfo
            {
                LanguageID = languageId,
                AppDataPath = AppDomain.CurrentDomain.BaseDirectory,
                VendorName = "Host",
                Date = DateTime.Today,
                Name = "TT-1",
                Descriptor = "Measuring point",
                StateMachine = DTMState.CONNECTED,
                DtmDataState = DtmDataState.AllDataLoaded,
                UserInfo = new UserInfo { FDTUserInformation = new FDTUserInformation { UserLevel = FDTUserLevel.maintenance } }
            };
            this.InitializeComponent();
            this._ViewModel = new DtmUiViewModel(this._Log, this._DtmInfo, Dispatcher.CurrentDispatcher, this._DeviceUiHost);
            this.txtTag.Text = (string)this._Device.Values[TagPath];
            this._DeviceUiHost.ActiveEditContext = new EditContext(this._DeviceUiHost, this._Device.Values);
            this.DataContext = this._ViewModel;
            this.progress.DataContext = this._DeviceUiHost;
            this.Closed += (sender, e) => this._ViewModel.Dispose();
        }

        private void OnTagChanged(object sender, TextChangedEventArgs e)
        {
            this._DeviceUiHost.ActiveEditContext?.SetValue(TagPath, this.txtTag.Text);
        }

        private void OnAbout(object sender, RoutedEventArgs e)
        {
            var about = new AboutView(this._Log, this._DtmInfo, new Connector());
            var window = new Window { Title = "About", Content = about, SizeToContent = SizeToContent.WidthAndHeight, Owner = this };
            about.Close += window.Close;
            window.Closed += (s, args) => about.Dispose();
            window.Show();
        }

        private void OnImportExport(object sender, RoutedEventArgs e)
        {
            this.OpenUip("TTx300SELTEZO_ImportExportUIP");
        }

        private void OnPrint(object sender, RoutedEventArgs e)
        {
            this.OpenUip("TTx300SELTEZO_PrintUIP");
        }

        /// <summary>
        /// Opens a UIP as an FDI host does: creates the class marked [UIPActivationClass] in its
        /// assembly, shows it and calls Init with a new access to the device; closing the window
        /// closes the UIP.
        /// </summary>
        private void OpenUip(string assemblyName)
        {
            Type type = Assembly.Load(assemblyName).GetTypes().First(t => t.IsDefined(typeof(UIPActivationClassAttribute), false));
            var uip = (IDtmUiFunction)Activator.CreateInstance(type);
            var window = new Window { Title = assemblyName, Content = uip, Width = 800, Height = 600 };
            window.Closed += (s, args) => uip.EndClose(uip.BeginClose(progressInfo => { }, null, null));
            window.Show();
            uip.Init(this._Device.Open(), new HostFrame(), window.Close, new Context(), RegionInfo.CurrentRegion, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// The FDI host as the UIPs see it.
        /// </summary>
        private class HostFrame : IFrame, IFrameUi
        {
            public IFrameUi FrameUi
            {
                get { return this; }
            }

            public void ShowMessageBox(string message)
            {
                MessageBox.Show(message);
            }
        }

        /// <summary>
        /// The DTM framework's connector: a trial instance of one package.
        /// </summary>
        private class Connector : IUDtmUIConnector2
        {
            public string GetPackageInstanceInfo()
            {
                var packageInfo = new PackageInfo
                {
                    CatalogItem = new CatalogItem { PackageId = "3f6c2a9e-5b1d-4c8e-9a7f-2d4b6e8c1a03" },
                    InstanceInfo = new InstanceInfo { LicenseType = LicenseType.Trial }
                };
                var writer = new StringWriter();
                using (var xml = System.Xml.XmlWriter.Create(writer))
                {
                    new DataContractSerializer(typeof(PackageInfo)).WriteObject(xml, packageInfo);
                }

                return writer.ToString();
            }
        }
    }
}

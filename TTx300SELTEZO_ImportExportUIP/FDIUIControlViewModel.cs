using System.Collections.ObjectModel;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.Frame;
using uFdiUIP.Core;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Service;

namespace TTx300SELTEZO_ImportExportUIP
{
    /// <summary>
    /// View model of the import/export UIP
    /// </summary>
    public class FDIUIControlViewModel : Base
    {
        private readonly ObservableCollection<ParameterGroup> _ParameterGroups = new ObservableCollection<ParameterGroup>();

        /// <summary>
        /// Constructor, called from FDIUIControl.Init once the device model is initialized
        /// </summary>
        public FDIUIControlViewModel(Context context, IFrame frame, AssemblyPackageInformation packageInformation, ILogger log, TypeLoader typeLoader, IDeviceAccess deviceAccess, FdiDeviceModel fdiDeviceModel, IDeviceModel deviceModel)
        {
        }

        /// <summary>
        /// The groups of parameters that can be selected for import and export
        /// </summary>
        public ObservableCollection<ParameterGroup> ParameterGroups
        {
            get { return _ParameterGroups; }
        }
    }
}

using System;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.Frame;
using uFdiUIP.Core;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Service;

namespace TTx300SELTEZO_PrintUIP
{
    /// <summary>
    /// View model of the print UIP
    /// </summary>
    public class FDIUIControlViewModel : IDisposable
    {
        #region Members
        /// <summary>
        /// Stores device model
        /// </summary>
        IDeviceModel _DeviceModel;

        #endregion Members

        #region Constructor

        /// <summary>
        /// FDIUIControlViewModel constructor, called from FDIUIControl.Init
        /// </summary>
        public FDIUIControlViewModel(Context context, IFrame frame, AssemblyPackageInformation assemblyInfo, ILogger log, TypeLoader typeLoader, IDeviceAccess deviceAccess, FdiDeviceModel fdiDeviceModel, IDeviceModel deviceModel)
        {
            this._DeviceModel = deviceModel;
        }

        #endregion Constructor

        #region IDisposable members

        /// <summary>
        /// Releases the device model that FDIUIControl disposes.
        /// </summary>
        public void Dispose()
        {
            this._DeviceModel = null;
        }

        #endregion IDisposable members
    }
}

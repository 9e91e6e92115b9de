// Stand-in for the FDI host's interface assemblies (Fdi, Fdi.Frame, Fdi.DeviceAccess, Fdi.Dtm.Ui)
// and for the device behind them. Only the members that the UIPs, the host stand-in and the other
// stand-ins use; the device is a set of values in memory that one user at a time holds.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fdi
{
    /// <summary>
    /// The context in which the host uses a UIP.
    /// </summary>
    public class Context
    {
    }

    public enum TraceEventTypes
    {
    }
}

namespace Fdi.Frame
{
    /// <summary>
    /// The FDI host as a UIP sees it.
    /// </summary>
    public interface IFrame
    {
        IFrameUi FrameUi { get; }
    }

    public interface IFrameUi
    {
        void ShowMessageBox(string message);
    }
}

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// One user's access to the device.
    /// </summary>
    public interface IDeviceAccess
    {
        /// <summary>
        /// Reads the parameter at the path and holds the device for this user; returns null while
        /// another user holds the device or when the device has no such parameter.
        /// </summary>
        object Read(string path);

        /// <summary>
        /// Ends this user's hold on the device.
        /// </summary>
        void Release();
    }

    /// <summary>
    /// The field device: its parameter values by path, held by one user at a time.
    /// </summary>
    public class Device
    {
        private readonly object _Lock = new object();
        private object _Holder;

        public Device()
        {
            this.Values = new Dictionary<string, object>();
        }

        public IDictionary<string, object> Values { get; private set; }

        /// <summary>
        /// Opens an access for a new user of the device.
        /// </summary>
        public IDeviceAccess Open()
        {
            return new Access(this);
        }

        private class Access : IDeviceAccess
        {
            private readonly Device _Device;

            public Access(Device device)
            {
                this._Device = device;
            }

            public object Read(string path)
            {
                lock (this._Device._Lock)
                {
                    if (this._Device._Holder != null && this._Device._Holder != this)
                    {
                        return null;
                    }

                    this._Device._Holder = this;
                    object value;
                    return this._Device.Values.TryGetValue(path, out value) ? value : null;
                }
            }

            public void Release()
            {
                lock (this._Device._Lock)
                {
                    if (this._Device._Holder == this)
                    {
                        this._Device._Holder = null;
                    }
                }
            }
        }
    }
}

namespace Fdi.Dtm.Ui
{
    using Fdi.DeviceAccess;
    using Fdi.Frame;

    public delegate void ProgressCallback(object progressInfo);

    public delegate void CloseMeRequestHandler();

    /// <summary>
    /// Marks the class that an FDI host creates to start a UIP.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIPActivationClassAttribute : Attribute
    {
    }

    public interface IStandardActions
    {
    }

    public interface IApplicationSpecificActions
    {
    }

    /// <summary>
    /// A UIP as the FDI host starts and closes it.
    /// </summary>
    public interface IDtmUiFunction : IDisposable
    {
        void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, RegionInfo currentCountry, CultureInfo currentCulture);

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndClose(IAsyncResult asyncResult);
    }
}
